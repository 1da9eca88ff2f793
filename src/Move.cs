/*
 * Drives a hovering vehicle over ground on layer 9. FixedUpdate casts four rays to level it and
 * hold its height, adds thrust or braking after a countdown, steers by tilt or A/D, and flips it
 * to the track's other face. Update only turns a mouse drag into the swap flag that FixedUpdate
 * reads, and does nothing while the agent speed is 0. FixedUpdate counts timer down, and OnGUI
 * shows the countdown from it.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;


[RequireComponent (typeof (AudioSource))]
public class Move : MonoBehaviour { 
    // MOVEMENT VARIABLES
    public float acceleration = 100f;
    public float maxSpeed = 25f;
    public float minSpeed = 1f;
    public float deceleration = 3f;
    public float turnSpeed = 1f;

    public AudioClip GOsound;

    public float speed;
    public bool topside;

    public Rigidbody rb;

    public double x_angle,z_angle;

    public Vector2 touchBegin;
    public Vector2 touchEnd;
    public bool swap;

    public double timer = 3;

    public GUISkin guiSkin;

    public NavMeshAgent agent;
    
	// Use this for initialization
	void Start () {
        rb = GetComponent<Rigidbody> ();
        agent = ((NavMeshAgent)GetComponent(typeof(NavMeshAgent)));
        topside = true;
        x_angle = 0;
        z_angle = 0;
        GOsound = (AudioClip)Resources.Load ("Sounds/GO", typeof (AudioClip));
    }

	// Update is called once per frame
	void Update () {


        // using lazy swipe and space to simulate swipe events
        // in mobile version, use swipe instead

        if(agent.speed == 0)
        {
            return;
        }

        swap = false;
        if (Input.GetMouseButtonDown(0))
        {
            touchBegin = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            touchEnd = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            Vector2 direction = new Vector2(touchEnd.x - touchBegin.x, touchEnd.y - touchBegin.y);
            direction.Normalize();

            // A swipe counts only if it is mostly downward: after normalising, y must be negative
            // and x within ±0.5. Dragging from (100,300) to (110,100) gives about (0.05,-1.0), so
            // swap is set.
            if(direction.y >= 0 || direction.x >= 0.5f || direction.x <= -0.5f)
            {
                return;
            }

            swap = true;
        }




        // Control the 4 wheels yaw/pitch as the tilt and the turn
        // with the help of raycast/finding plane
        }

    void FixedUpdate () {
        Vector3 tilt = Input.acceleration;
        bool flag = false;
        int pitch = 0;
        // This bit mask selects only layer 9, so the rays ignore every other layer.
        int groundLayer = 1 << 9;
        RaycastHit hit1;
        RaycastHit hit2;
        RaycastHit hit3;
        RaycastHit hit4;
        bool detectDelta1 = Physics.Raycast( transform.position + transform.forward * 0.5f, -transform.up, out hit1, 10, groundLayer );
        bool detectDelta2 = Physics.Raycast( transform.position - transform.forward * 0.5f, -transform.up, out hit2, 10, groundLayer );
        bool detectDelta3 = Physics.Raycast( transform.position + transform.right * 0.5f, -transform.up, out hit3, 10, groundLayer );
        bool detectDelta4 = Physics.Raycast( transform.position - transform.right * 0.5f, -transform.up, out hit4, 10, groundLayer );
        
        // Levelling and hover run only when all four rays hit; otherwise the vehicle is pulled
        // down along its own -up.
        if ( detectDelta1 && detectDelta2 != false && detectDelta3 != false && detectDelta4 != false ) {
            flag = true;
            float distance = ( hit2.distance + hit1.distance)/2;
            // Pitch is the arctangent of the back-minus-front distance, in whole degrees:
            // distances 1.5 and 1.0 give atan(0.5) ≈ 26.6°, truncated to 26.
            pitch = (int)(Mathf.Atan(hit2.distance - hit1.distance) * 180 / (float)Math.PI);
            z_angle = Mathf.Atan(hit3.distance - hit4.distance) * 180 / (float)Math.PI;

            transform.Rotate ( new Vector3(-pitch, 0, -(float)z_angle));
            // In the hover band, below 1.4 a lift of 1/(d+1)/2 is added (0.25 at d = 1.0). Between
            // 1.4 and 1.6 the position snaps to 1.5, and above that a pull of 100 brings the
            // vehicle down.
            if ( distance <= 1.4f )
            {
                rb.AddForce( transform.up * ( 1 / ( distance + 1 ) )/2 );
            }

            else if ( distance <= 1.6f ) 
            {
                transform.position = transform.position + transform.up * ( 1.5f - distance );
            }

            else 
            {
                rb.AddForce( -transform.up * 100 );
            }

        } else
        {
            rb.AddForce( -transform.up * 100 );
        }


        // Add the forward movement force, or brake while the mouse button or S is held
        if(timer < 0)
        {
            if (!Input.GetMouseButton(0) && !Input.GetKey(KeyCode.S))
            {
                // Within 0.1 of maxSpeed the velocity is set exactly along forward. Otherwise the
                // force is half the speed gap, so speed 15 with maxSpeed 25 adds 5 forward, and
                // any speed above maxSpeed gets a backward force.
                if (rb.velocity.magnitude < maxSpeed + 0.1f && rb.velocity.magnitude > maxSpeed - 0.1f)
                {
                    rb.velocity = transform.forward * maxSpeed;
                }
                else
                {
                    Vector3 forceforward = transform.forward * (maxSpeed - rb.velocity.magnitude) * 0.5f;
                    rb.AddForce(forceforward);
                }
            }
            else
            {
                // Braking pushes backward by deceleration until speed falls under 0.1, then stops
                // the body outright.
                if(rb.velocity.magnitude >= 0.1f)
                {
                    Vector3 forceforward = -deceleration * transform.forward;
                    rb.AddForce(forceforward);
                }
                else
                {
                    rb.velocity = new Vector3(0, 0, 0);
                }
                
            }
        }

        // tilting direction control left and right turns
        if (flag)
        {
            // Tilt within ±0.1 is ignored. The yaw sign flips when upside down, and velocity is
            // realigned to the new forward and trimmed by 1%.
            if (tilt.x < -0.1)
            {
                transform.Rotate(new Vector3(0, topside? tilt.x: -1 * tilt.x, 0));
                rb.velocity = rb.velocity.magnitude * transform.forward * 0.99f;
            }

            else
            {
                if (tilt.x > 0.1)
                {
                    transform.Rotate(new Vector3(0, topside ? tilt.x : -1 * tilt.x, 0));
                    rb.velocity = rb.velocity.magnitude * transform.forward * 0.99f;
                }
            }

            if(Input.GetKeyDown("space") || swap)
            {
                // Flipping drops the vehicle 2 units along its current -up, rolls it 180° and
                // reapplies this step's pitch, then toggles topside so the steering signs invert.
                transform.position = transform.position - transform.up * 2;
                transform.Rotate(new Vector3(pitch, 0, 180));
                topside = !topside;
            }

            // for PC and debug, using wasd to simulate left/right turns.
            // we dont need tilt.x and asdw when implement for mobile version.
            if (Input.GetKey("a"))
            {
                transform.Rotate(new Vector3(0, topside ? -1 : 1, 0));
                rb.velocity = rb.velocity.magnitude * transform.forward * 0.99f;
            }

            else if (Input.GetKey("d"))
            {
                transform.Rotate(new Vector3(0, topside ? 1 : -1, 0));
                rb.velocity = rb.velocity.magnitude * transform.forward * 0.99f;
            }
        }
        // Angular velocity is cleared every step so that orientation comes only from the Rotate
        // calls.
        rb.angularVelocity = new Vector3(0, 0, 0);
        
        // Counting stops once timer is below -0.5, which OnGUI uses to hide the label.
        if (timer >= -0.5f)
        {
            timer -= Time.deltaTime;
        }
    }

    void OnGUI()
    {
        GUI.skin = guiSkin;
        // The start sound plays only while timer still holds its initial 3, before the first
        // FixedUpdate decrements it.
        if (timer == 3)
        {
            AudioSource.PlayClipAtPoint(GOsound, gameObject.transform.position);
        }
        if (timer < -0.5f)
            return;
        if (timer < 0)
        {
            GUI.Label(new Rect((Screen.width / 2) - 500, Screen.height / 8, 1000, 300), "GO!");
        }
        else if (timer < 1)
        {
            GUI.Label(new Rect((Screen.width / 2) - 500, Screen.height / 8, 1000, 300), "   1...");
        }
        else if (timer < 2)
        {
            GUI.Label(new Rect((Screen.width / 2) - 500, Screen.height / 8, 1000, 300), "   2...");
        }
        else if (timer < 3)
        {
            GUI.Label(new Rect((Screen.width / 2) - 500, Screen.height / 8, 1000, 300), "   3...");
        }
    }
}
