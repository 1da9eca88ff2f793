/*
 * Lays out a track by moving this object forward and dropping a tile and a persistent collider
 * about every 0.1 s, steered by the device gyro. It then stitches the tiles into one mesh and
 * loads the race scene with it. recording drives the sequence across FixedUpdate calls: -2 is a
 * short wait, -1 a straight run-in with countdown, 0 gyro-steered drawing with periodic pickups, 1
 * the mesh build, and 2 and 3 take one step each before the hand-off. OnGUI reads recording and
 * initLoopCount to show the countdown or the end prompt.
 */
using UnityEngine;
using UnityScript.Lang;

public class TrackGeneration : MonoBehaviour {
    public GameObject prefab, trackCollider, powerup, weapon;
    public GUISkin guiSkin;
    /* private client variables */
    private float time = -0.5f;
    private Array list;
    private int recording = -1;
    public float dropInterval = 50;
    private GameObject generatedTrack;
    private Quaternion orientationOrigin;
    public int initLoopCount;
    public GameObject tile;
    // Use this for initialization
    void Start ()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Input.gyro.enabled = true;
        list = new Array();
    }

    void OnGUI()
    {
        GUI.skin = guiSkin;
        if (recording <= -1)
        {
            // The countdown follows the run-in tiles dropped: 0–9 show 3, 10–19 show 2, and 20–29
            // show 1.
            if (initLoopCount < 10)
            {
                GUI.Label(new Rect((Screen.width / 2) - 500, Screen.height / 6, 1000, 300), "   3...");
            }
            else if (initLoopCount < 20)
            {
                GUI.Label(new Rect((Screen.width / 2) - 500, Screen.height / 6, 1000, 300), "   2...");
            }
            else if (initLoopCount < 30)
            {
                GUI.Label(new Rect((Screen.width / 2) - 500, Screen.height / 6, 1000, 300), "   1...");
            }
        }
        else
        {
            GUI.Label(new Rect((Screen.width / 2) - 500, Screen.height / 6, 1000, 300), "Tap to End Track");
        }
    }

    // Update is called once per frame
    void FixedUpdate ()
    {
        // Waits until time passes 0.1, then enters the run-in with time reset to -1, so its first
        // tile waits about 1.1 s.
        if (recording == -2)
        {
            time += Time.deltaTime;
            if(time > 0.1f)
            {
                recording = -1;
                time = -1;
            }
        }else if(recording == -1)
        {
            // Moves dropInterval units per second. With a 0.02 s fixed step a drop happens every
            // sixth step (0.12 s), so at the default 50 the tiles land about 6 units apart.
            transform.position = transform.position + transform.rotation * Vector3.forward * Time.deltaTime * dropInterval;
            time += Time.deltaTime;
            if (time > 0.1f)
            {
                tile = (GameObject)Instantiate(prefab, transform.position, transform.rotation);
                // The collider copy is turned 90° about its x axis and kept across the scene load;
                // the visual tile is not kept.
                GameObject newGameObj = (GameObject)Instantiate(trackCollider, transform.position, transform.rotation * Quaternion.Euler(90, 0, 0));
                DontDestroyOnLoad(newGameObj);
                time = 0;
                list.Add(tile);
                initLoopCount++;
            }
            // After 31 tiles the run-in ends, and the current gyro attitude is stored as the
            // neutral orientation.
            if (initLoopCount > 30)
            {
                recording = 0;
                initLoopCount = 0;
                orientationOrigin = Input.gyro.attitude;
            }
        }else if(recording == 0)
        {
            // Heading is the device attitude relative to that stored origin, so holding the device
            // as it was at calibration draws straight ahead.
            transform.rotation = Input.gyro.attitude * Quaternion.Inverse(orientationOrigin);
            transform.position = transform.position + transform.rotation * Vector3.forward * Time.deltaTime * dropInterval;
            time += Time.deltaTime;
            if (time > 0.1f)
            {
                tile = (GameObject)Instantiate(prefab, transform.position, transform.rotation);
                GameObject newGameObj = (GameObject)Instantiate(trackCollider, transform.position, transform.rotation * Quaternion.Euler(90, 0, 0));
                DontDestroyOnLoad(newGameObj);
                if (initLoopCount >= 75)
                {
                    // Integer Random.Range(0, 2) yields 0 or 1. Mapping 0 to -1 picks which side
                    // along up gets the powerups, and the weapons go on the opposite side.
                    int offset = Random.Range(0, 2);
                    if (offset == 0)
                        offset = -1;

                    GameObject power1 = (GameObject)Instantiate(powerup, transform.position - transform.right * transform.localScale.x / 4 + offset * transform.up * transform.localScale.y*5, transform.rotation);
                    GameObject power2 = (GameObject)Instantiate(powerup, transform.position + transform.right * transform.localScale.x / 4 + offset * transform.up * transform.localScale.y * 5, transform.rotation);

                    GameObject weapon1 = (GameObject)Instantiate(weapon, transform.position - transform.right * transform.localScale.x / 4 - offset * transform.up * transform.localScale.y * 5, transform.rotation);
                    GameObject weapon2 = (GameObject)Instantiate(weapon, transform.position + transform.right * transform.localScale.x / 4 - offset * transform.up * transform.localScale.y * 5, transform.rotation);

                    DontDestroyOnLoad(power1);
                    DontDestroyOnLoad(power2);
                    DontDestroyOnLoad(weapon1);
                    DontDestroyOnLoad(weapon2);
                    initLoopCount = 0;
                }
                time = 0;
                list.Add(tile);
                initLoopCount++;
            }
            if (Input.GetKeyDown("space") || Input.GetMouseButton(0))
            {
                recording = 1;
            }
        }else if (recording == 1)
        { //create new obj and copy all tiles to new mesh
            // Each tile gives two vertices, at its left and right edges half its x scale from the
            // centre, and every UV is (0.5, 0.5).
            Vector3[] Vs = new Vector3[2 * list.length];

            Vector2[] Vts = new Vector2[2 * list.length];

            Vector3[] Ns = new Vector3[2 * list.length];

            // Each gap between consecutive tiles is a quad of two triangles, stored once per
            // winding so both faces exist. That makes 12 indices per gap, or 24 for three tiles.
            // State 1 follows the 31-tile run-in, so this count is positive.
            int vertCount = 6 * 2 * (list.length - 1);
            int[] Ts = new int[vertCount];

            for (int i = 0; i < list.length; i++)
            {
                GameObject current = (GameObject)list[i];
                // ----              
                // |  --> x,z direction, to go forward assign to x,z
                // y
                // create two vertice per tile

                Vs[2 * i] = current.transform.position + (-1) * current.transform.right * current.transform.localScale.x / 2;
                Vs[2 * i + 1] = current.transform.position + current.transform.right * current.transform.localScale.x / 2;

                Ns[2 * i] = current.transform.right;
                Ns[2 * i + 1] = current.transform.right;

                Vts[2 * i] = new Vector2(0.5f, 0.5f);
                Vts[2 * i + 1] = new Vector2(0.5f, 0.5f);
            }

            int nextVert = 0;
            int flip = 1;
            // Walks the strip forward: 0,1,2 then 3,2,1, then 2,3,4 and 5,4,3. flip reverses
            // direction every three indices, and a jump of 2 after a reversed triangle moves to
            // the next quad.
            for (int i = 0; i < vertCount / 2; i++)
            {
                if((i != 0) && (i % 3 == 0))
                {
                    if(flip == -1)
                        nextVert += 2;
                    flip *= -1;
                }
                Ts[i] = nextVert;
                nextVert += flip;
            }

            nextVert = 2;
            flip = -1;
            // Builds the same triangles with reversed winding: 2,1,0 then 1,2,3, then 4,3,2 and
            // 3,4,5.
            for (int i = vertCount / 2; i < vertCount; i++)
            {
                if((i != vertCount/2) && (i % 3 == 0))
                {
                    if(flip == -1)
                        nextVert += 2;
                    flip *= -1;
                }
                Ts[i] = nextVert;
                nextVert += flip;
            }

            for (int i = 0; i < list.length; i++)
            {
                Destroy((Object)list[i]);
            }

            Mesh mesh = new Mesh();
            mesh.vertices = Vs;
            mesh.uv = Vts;
            mesh.normals = Ns;
            mesh.triangles = Ts;
            mesh.RecalculateBounds();
            generatedTrack = new GameObject("Generated_Track", typeof(MeshRenderer), typeof(MeshFilter), typeof(MeshCollider));
            ((MeshFilter)generatedTrack.GetComponent(typeof(MeshFilter))).mesh = mesh;
            generatedTrack.GetComponent<MeshCollider>().sharedMesh = mesh;
            generatedTrack.GetComponent<Renderer>().material = Resources.Load("BothSides") as Material;
            generatedTrack.layer = LayerMask.NameToLayer("level");
            // States 2 and 3 each wait one fixed step before the generator removes itself, keeps
            // the track alive and loads raceGen.
            recording = 2;
        }
        else if (recording == 2)
        {
            recording = 3;
        }
        else if (recording == 3)
        {
            Destroy(gameObject);
            DontDestroyOnLoad(generatedTrack);
            Application.LoadLevel("raceGen");
        }
    }
}
