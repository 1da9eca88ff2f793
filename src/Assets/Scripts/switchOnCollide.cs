/*
 * A projectile that, on hitting an object in layer 8, plays a random one of four collision clips
 * at its own position, swaps the hit object's rigidbody position with the shooter's position, and
 * then destroys itself. setShooter must be called before such a hit, because the swap reads the
 * shooter's rigidbody.
 */
using UnityEngine;


[RequireComponent (typeof (AudioSource))]
public class switchOnCollide : MonoBehaviour {
	public GameObject Shooter;
	public int Soundnum;
	public AudioClip[] soundArray = new AudioClip[4];
	public Rigidbody rb;

	// Use this for initialization
	public virtual void Start () {
		soundArray [0] = (AudioClip)Resources.Load ("Sounds/SLINGcol1", typeof(AudioClip));
		soundArray [1] = (AudioClip)Resources.Load ("Sounds/SLINGcol2", typeof(AudioClip));
		soundArray [2] = (AudioClip)Resources.Load ("Sounds/SLINGcol3", typeof(AudioClip));
		soundArray [3] = (AudioClip)Resources.Load ("Sounds/SLINGcol4", typeof(AudioClip));
	}

	public virtual void setShooter(GameObject shooter){
		Shooter = shooter;
	}

	public virtual void OnCollisionEnter (Collision col) {
		if (col.gameObject.layer == 8) {
			// The int overload of Random.Range excludes its maximum, so the result is 0 to 3 and
			// covers all four clips.
			Soundnum = Random.Range(0, 4);
			AudioSource.PlayClipAtPoint (soundArray[Soundnum], this.gameObject.transform.position);
			rb = (Rigidbody)col.gameObject.GetComponent ("Rigidbody");
			Vector3 oldPos = rb.position;
			rb.position = ((Rigidbody)Shooter.GetComponent (typeof(Rigidbody))).position;
			Shooter.transform.position = oldPos;
			Destroy (this.gameObject);
		}
	}
}
