using UnityEngine;

public class LogoLogic : MonoBehaviour {

    // Use this for initialization
    void Start () {
        int width = (Screen.width/2) - 500;
        int height = (Screen.height/2) - 500;
        transform.position = new Vector3( width, transform.position.y, transform.position.z );
        transform.position = new Vector3( transform.position.x, height, transform.position.z );
    }
	
	// Update is called once per frame
	void Update () {

    }
}
