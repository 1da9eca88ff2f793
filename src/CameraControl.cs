using UnityEngine;

public class CameraControl : MonoBehaviour {
    public Camera mainCam;
    public Camera rearCam;

    public GameObject player;

    public followPlayer mainCamScript;
    public followPlayer rearCamScript;

    public int height = 4;
    public int distBehind = -5;
    public int maxLen = 50;

	// Use this for initialization
	void Start ()
    {
        // change each script for each camera setting
        mainCamScript.height = height;
        rearCamScript.height = height;

        mainCamScript.distBehind = distBehind;
        // Negated so the rear camera sits on the opposite side: distBehind -5 gives the main
        // camera -5 and the rear camera 5.
        rearCamScript.distBehind = -distBehind;

        mainCamScript.maxLen = maxLen;
        rearCamScript.maxLen = maxLen;

        mainCam.enabled = true;
        rearCam.enabled = false;
    }

    /// <summary>
    /// Both follow scripts get the same target; tar must be a GameObject or the cast throws.
    /// </summary>
    public void getPlayer(object tar) {
        player = (GameObject)tar;

        mainCamScript.setPlayer(tar);
        rearCamScript.setPlayer(tar);
    }
    
	// Update is called once per frame
	void Update ()
    {
        // Reset every frame so the rear view lasts only while K is held.
        mainCam.enabled = true;
        rearCam.enabled = false;

        if(Input.GetKey(KeyCode.K))
        {
            mainCam.enabled = false;
            rearCam.enabled = true;
        }


        // hardcode rotation for WebGL Color Bug on video recording
        Vector3 rotation = mainCam.transform.eulerAngles;
        // Pitch is forced to 50 degrees every frame, whatever the camera had before.
        rotation.x = 50;
        mainCam.transform.eulerAngles = rotation;
	}
}
