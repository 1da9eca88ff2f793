/*
 * Hands this object to the camera rig and the canvas velocity pointer once its NavMeshAgent speed
 * is exactly 1. Start tries first, and Update retries each frame until the hand-off happens;
 * didUpdate then makes every later Update return at once.
 */
using UnityEngine;

public class CameraGrabber : MonoBehaviour {
    public NavMeshAgent agent;
    public bool didUpdate = false;
	// Use this for initialization
	void Start ()
    {
        agent = ((NavMeshAgent)GetComponent(typeof(NavMeshAgent)));
        // This is an exact float comparison, so a speed of 1 marks the object to bind, while 0 or
        // 1.5 leave it unbound for now.
        if(agent.speed == 1)
        {
            GameObject camHolder = GameObject.Find("CameraHolder");
            ((CameraControl)camHolder.GetComponent(typeof(CameraControl))).getPlayer(gameObject);
            GameObject canvas = GameObject.Find("Canvas");
            ((velocityPointer)canvas.GetComponentInChildren(typeof(velocityPointer))).player = gameObject.GetComponent<Rigidbody>();
            didUpdate = true;
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
	    if (didUpdate)
        {
            return;
        }
        if (agent.speed == 1)
        {
            GameObject camHolder = GameObject.Find("CameraHolder");
            ((CameraControl)camHolder.GetComponent(typeof(CameraControl))).getPlayer(gameObject);
            GameObject canvas = GameObject.Find("Canvas");
            ((velocityPointer)canvas.GetComponentInChildren(typeof(velocityPointer))).player = gameObject.GetComponent<Rigidbody>();
            didUpdate = true;
        }
    }
}
