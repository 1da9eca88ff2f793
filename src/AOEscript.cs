/*
 * Pushes rigidbodies it touches and plays a random collision clip, as a two-second effect that
 * copies a shooter's position every frame. setShooter must run before the first Update, because
 * Update reads tfm each frame. Start loads the eight clips and schedules the object's destruction.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class AOEscript : MonoBehaviour {
    public float damage;
    public Rigidbody rb;
    public Transform tfm;
    public int Soundnum;
    public AudioClip[] soundArray = new AudioClip[8];

    public void setShooter(GameObject shooter){
        tfm =(Transform)shooter.GetComponent(typeof(Transform));
    }
    // Use this for initialization
    void Start () {
        
        soundArray[0] = (AudioClip)Resources.Load ("Sounds/WEPcol1", typeof (AudioClip));
        soundArray[1] = (AudioClip)Resources.Load ("Sounds/WEPcol2", typeof (AudioClip));
        soundArray[2] = (AudioClip)Resources.Load ("Sounds/WEPcol3", typeof (AudioClip));
        soundArray[3] = (AudioClip)Resources.Load ("Sounds/WEPcol4", typeof (AudioClip));
        soundArray[4] = (AudioClip)Resources.Load ("Sounds/WEPcol5", typeof (AudioClip));
        soundArray[5] = (AudioClip)Resources.Load ("Sounds/WEPcol6", typeof (AudioClip));
        soundArray[6] = (AudioClip)Resources.Load ("Sounds/WEPcol7", typeof (AudioClip));
        soundArray[7] = (AudioClip)Resources.Load ("Sounds/WEPcol8", typeof (AudioClip));
		Destroy (gameObject, 2);
	}
	
	// Update is called once per frame
	void Update () {
        ((Transform)gameObject.GetComponent(typeof(Transform))).position = tfm.position;
	}

    // on hit, send hitted obj massive force to simulate explosion   
    void OnTriggerEnter(Collider col) {
        if (col.gameObject.layer == 8 && (object)col.gameObject != typeof (GameObject)) {
            // Random.Range with int bounds excludes the upper bound, so Soundnum is 0 to 7, one
            // index per loaded clip.
            Soundnum = Random.Range(0,8);
            AudioSource.PlayClipAtPoint(soundArray[Soundnum], transform.gameObject.transform.position);
            rb = col.gameObject.GetComponent<Rigidbody>();
            // Subtracts damage along world forward, not away from the shooter: with damage 10 the
            // struck body's velocity z drops by 10.
            rb.velocity -= damage * Vector3.forward;
        }
    } 
}
