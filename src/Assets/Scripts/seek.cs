/*
 * Steers a projectile each physics step. Until it commits to a target, it casts two parallel rays
 * forward against the walls layer and turns away from the nearer wall. Any collider on the player
 * layer within 30 units that is not the shooter's makes it commit and aim its velocity straight at
 * that collider's rigidbody, keeping its speed.
 */
using UnityEngine;

public class seek : MonoBehaviour {
	public float detectDistance = 5;
	public GameObject player;
	public Rigidbody rb;
	public bool hit_attempt;

	// Use this for initialization
	public virtual void Start () {
		rb= (Rigidbody)GetComponent ("Rigidbody");
		hit_attempt = false;
	}
	
	// Update is called once per fixed time-step
	public virtual void FixedUpdate () {
		// Once hit_attempt is set, wall steering stays off.
		if(!hit_attempt){
			int layerMask= 1 << LayerMask.NameToLayer("walls");
			RaycastHit hitLeft= new RaycastHit ();
			RaycastHit hitRight= new RaycastHit ();

			bool rightHit = Physics.Raycast(transform.position + transform.right * 0.05f, transform.forward, out hitRight, detectDistance, layerMask);
			bool leftHit = Physics.Raycast(transform.position - transform.right * 0.05f, transform.forward, out hitLeft, detectDistance, layerMask);

			if(leftHit && rightHit){
				Debug.Log("Fireball near a wall, that's a rhyme and this is not");
				// The rays start 0.05 either side of centre; a left hit 0.1 farther than the right
				// gives atan(1) ≈ 0.785, so the body rotates by -1.18 about y.
				float angle = Mathf.Atan(10 * (hitLeft.distance - hitRight.distance));
				transform.Rotate(new Vector3(0, -(angle * 1.5f), 0));
				// Keeps the speed and points the velocity along the new heading.
				rb.velocity = rb.velocity.magnitude * transform.forward;
			}
		} 
		Collider[] hitColliders = Physics.OverlapSphere (transform.position, 30, 1 << LayerMask.NameToLayer("player"));
		for (int i = 0; i < hitColliders.Length; i ++){
			Debug.Log("player nearby");
			Debug.Log(hitColliders[i]);
			Debug.Log(player.GetComponent<Collider>());
			if(hitColliders[i] != player.GetComponent<Collider>()){
				Debug.Log("player not the shooter");
				hit_attempt = true;
				Vector3 dir = hitColliders[i].attachedRigidbody.position - rb.position;
				dir /= dir.magnitude;
				rb.velocity = rb.velocity.magnitude * dir;
			} 
		}
	}
}
