/*
 * Drives an object along a surface on layer 9 on each physics step. It casts four downward rays
 * from points half a unit in front, behind, right and left, tilts the object by the pitch and roll
 * that the hit distances imply, and keeps it near a hover height of 1.5. If any ray misses, it
 * pulls the object down instead. It then holds its speed near maxSpeed along its own forward axis.
 * Awake schedules the object's destruction five seconds after it appears.
 */
using System;
using UnityEngine;

[Serializable]
public class accelerate : MonoBehaviour
{
	public Rigidbody rb;
	public int maxSpeed;

	public accelerate()
	{
		maxSpeed = 50;
	}

	public virtual void Start()
	{
		rb = (Rigidbody)GetComponent(typeof(Rigidbody));
	}

	public virtual void Awake()
	{
		UnityEngine.Object.Destroy(gameObject, 5f);
	}

	public virtual void FixedUpdate()
	{
		// Only bit 9 is set, so the raycasts hit colliders on layer 9 alone.
		int trackMask = 1 << 9;
		RaycastHit frontHit = default(RaycastHit);
		RaycastHit backHit = default(RaycastHit);
		RaycastHit rightHit = default(RaycastHit);
		RaycastHit leftHit = default(RaycastHit);
		bool frontGrounded = Physics.Raycast(transform.position + transform.forward * 0.5f, -transform.up, out frontHit, 10f, trackMask);
		bool backGrounded = Physics.Raycast(transform.position - transform.forward * 0.5f, -transform.up, out backHit, 10f, trackMask);
		bool rightGrounded = Physics.Raycast(transform.position + transform.right * 0.5f, -transform.up, out rightHit, 10f, trackMask);
		bool leftGrounded = Physics.Raycast(transform.position - transform.right * 0.5f, -transform.up, out leftHit, 10f, trackMask);
		if (frontGrounded && backGrounded && rightGrounded && leftGrounded)
		{
			float height = (backHit.distance + frontHit.distance) / 2f;
			// The probes are one unit apart, so the distance difference is the slope. For example,
			// back 1.6 and front 1.4 gives atan(0.2), about 11.3 degrees, which is truncated to
			// 11.
			int pitch = (int)(Mathf.Atan(backHit.distance - frontHit.distance) * 180f / (float)Math.PI);
			int roll = (int)(Mathf.Atan(rightHit.distance - leftHit.distance) * 180f / (float)Math.PI);
			transform.Rotate(new Vector3(-pitch, 0f, -roll));
			// There are three bands: at or below 1.4 a small upward push (height 1 gives 0.25),
			// above 1.6 a strong downward push, and in between a direct snap to 1.5.
			if (height <= 1.4f)
			{
				rb.AddForce(transform.up * (1f / (height + 1f) / 2f));
			}
			else if (!(height <= 1.6f))
			{
				rb.AddForce(-transform.up * 100f);
			}
			else
			{
				transform.position = transform.position + transform.up * (1.5f - height);
			}
		}
		else
		{
			rb.AddForce(-transform.up * 100f);
		}
		// Within 0.1 of maxSpeed the velocity is set exactly. Otherwise half the gap becomes a
		// forward force, so speed 40 against 50 pushes with 5.
		if (!(rb.velocity.magnitude >= maxSpeed + 0.1f) && !(rb.velocity.magnitude <= maxSpeed - 0.1f))
		{
			rb.velocity = transform.forward * maxSpeed;
		}
		else
		{
			Vector3 correction = transform.forward * (maxSpeed - rb.velocity.magnitude) * 0.5f;
			rb.AddForce(correction);
		}
		// Re-aims the resulting speed along forward, which drops any sideways drift each step.
		rb.velocity = transform.forward * rb.velocity.magnitude;
	}
}
