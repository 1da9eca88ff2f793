using UnityEngine;

/// <summary>
/// Empty component: constructor, Start and Update hold no logic.
/// </summary>
public class Kalman : MonoBehaviour {
    public Kalman ( ){} 
    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
