using UnityEngine;


public class sideSwitch : MonoBehaviour {
	
	// Use this for initialization
	public virtual void Start () {

	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Only logs the key press.
		if (Input.GetKeyDown("space")) Debug.Log("Space pressed");
	}
}
