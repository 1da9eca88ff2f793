/*
 * Moves a UI pointer's y with player speed: speed/40, capped at 1, maps onto 9 to 195, e.g. speed
 * 20 gives 102.
 */
using UnityEngine;

public class velocityPointer : MonoBehaviour {
	public Rigidbody player;
	public RectTransform pointer;

	public virtual void Start () {
	
	}
	
	public virtual void Update () {

		if (player != null) {
			float velocity = player.velocity.magnitude / 40;
			if (velocity > 1) velocity = 1;
			float angle =  velocity*186 + 9;


			Vector3 objectPos = pointer.position;
			objectPos.y = angle;
			pointer.position = objectPos;
		}
	}
}
