/*
 * Lets the player lay track: each press of up, left or right spawns the matching section prefab,
 * unrotated, at this object's position, then moves this cursor 70.20042 along +z, -x or +x, until
 * numberSections runs out.
 */
using UnityEngine;

public class trackSpawn : MonoBehaviour {
	public Transform stright, left, right, up, down;
	public int numberSections= 30;

	// Use this for initialization
	public virtual void Start () {

	}
	
	// Update is called once per frame
	public virtual void Update () {
		Vector3 where = transform.position;

		// Keys are checked in order and where is refreshed after each move, so keys pressed in the
		// same frame place consecutive sections.
		if (Input.GetKeyDown("up") && numberSections > 0) {
			Debug.Log("Creating forward track section");
			Instantiate(stright, where, Quaternion.identity);
			Vector3 newPos = transform.position;
			newPos.z = transform.position.z + 70.20042f;
			transform.position = newPos;
			where = transform.position;
			numberSections--;
		}

		if (Input.GetKeyDown("left") && numberSections > 0) {
			Debug.Log("Creating left turn track section");
			Instantiate(left, where, Quaternion.identity);
			Vector3 newPos = transform.position;
			newPos.x = transform.position.x - 70.20042f;
			transform.position = newPos;
			where = transform.position;
			numberSections--;
		}
		
		if (Input.GetKeyDown("right") && numberSections > 0) {
			Debug.Log("Creating right turn track section");
			Instantiate(right, where, Quaternion.identity);
			Vector3 newPos = transform.position;
			newPos.x = transform.position.x + 70.20042f;
			transform.position = newPos;
			where = transform.position;
			numberSections--;
		}
	}
}
