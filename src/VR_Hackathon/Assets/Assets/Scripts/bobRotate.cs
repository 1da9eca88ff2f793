/*
 * Spins the object each frame at a fixed per-second rate on all three axes.
 */
using System;
using UnityEngine;

[Serializable]
public class bobRotate : MonoBehaviour
{
	public float spinSpeed;

	public bobRotate()
	{
		spinSpeed = 10f;
	}

	public virtual void Update()
	{
		transform.Rotate(new Vector3(15f, 30f, 45f) * Time.deltaTime);
		transform.Rotate(new Vector3(15f, 30f, 45f) * Time.deltaTime);
	}
}
