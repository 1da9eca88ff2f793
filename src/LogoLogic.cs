using UnityEngine;

public class LogoLogic : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // Offset 500 from screen centre; a 1920x1080 screen gives x 460 and y 40.
        int x = (Screen.width/2) - 500;
        int y = (Screen.height/2) - 500;
        transform.position = new Vector3( x, transform.position.y, transform.position.z );
        transform.position = new Vector3( transform.position.x, y, transform.position.z );
    }
	
	// Update is called once per frame
	void Update () {

    }
}
