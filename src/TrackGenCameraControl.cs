using UnityEngine;

public class TrackGenCameraControl : MonoBehaviour {
    public Camera mainCam;

    public GameObject player;

    public trackGenFollow mainCamScript;

    public int height = 4;
    /// <summary>
    /// Copied to trackGenFollow only in Start; later changes here have no effect.
    /// </summary>
    public int distBehind = -5;
    public int maxLen = 50;

    // Use this for initialization
    void Start()
    {
        // change each script for each camera setting
        mainCamScript.height = height;

        mainCamScript.distBehind = distBehind;

        mainCamScript.maxLen = maxLen;

        mainCam.enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Re-enabled every frame, so disabling it elsewhere lasts until the next Update at most.
        mainCam.enabled = true;

        // hardcode rotation for WebGL Color Bug on video recording
        Vector3 rotation = mainCam.transform.eulerAngles;
        // Pitch is forced to 50 degrees every frame.
        rotation.x = 50;
        mainCam.transform.eulerAngles = rotation;
    }
}
