/*
 * Makes its object a one-shot hazard. On colliding with an object on layer 8, it plays one of the
 * eight clips loaded in Start, cuts that object's Rigidbody velocity along world forward by
 * damage, and destroys itself. Collisions with other layers are ignored.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(AudioSource))]
public class dieOnCollide : MonoBehaviour
{
	public float damage;

	public Rigidbody rb;

	public int Soundnum;

	public AudioClip[] soundArray;

	public dieOnCollide()
	{
		soundArray = new AudioClip[8];
	}

	public virtual void Start()
	{
		soundArray[0] = (AudioClip)Resources.Load("Sounds/WEPcol1", typeof(AudioClip));
		soundArray[1] = (AudioClip)Resources.Load("Sounds/WEPcol2", typeof(AudioClip));
		soundArray[2] = (AudioClip)Resources.Load("Sounds/WEPcol3", typeof(AudioClip));
		soundArray[3] = (AudioClip)Resources.Load("Sounds/WEPcol4", typeof(AudioClip));
		soundArray[4] = (AudioClip)Resources.Load("Sounds/WEPcol5", typeof(AudioClip));
		soundArray[5] = (AudioClip)Resources.Load("Sounds/WEPcol6", typeof(AudioClip));
		soundArray[6] = (AudioClip)Resources.Load("Sounds/WEPcol7", typeof(AudioClip));
		soundArray[7] = (AudioClip)Resources.Load("Sounds/WEPcol8", typeof(AudioClip));
	}

	public virtual void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.layer == 8)
		{
			// Integer Random.Range excludes 8, so every loaded clip from 0 to 7 can be chosen.
			Soundnum = UnityEngine.Random.Range(0, 8);
			AudioSource.PlayClipAtPoint(soundArray[Soundnum], gameObject.transform.position);
			rb = col.gameObject.GetComponent<Rigidbody>();
			// Subtracts along world Vector3.forward rather than the hit object's facing. With
			// damage 10 and velocity (0,0,30), the result is (0,0,20).
			rb.velocity -= damage * Vector3.forward;
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
