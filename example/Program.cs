/*
 * Runs the game without the Unity editor. Start registers a builder for each scene name, sets the
 * screen size and layer names, and requests the menu. It then runs one frame, and the engine
 * builds the menu at that frame's end. Each input line goes to Play, which turns its tokens into
 * the static Input state and runs the frames, adding a mouse-up frame after a tap or swipe. Play
 * then clears the input and prints the scene, the last frame's GUI text and every rigidbody. The
 * builders wire inactive templates, made by Make, into the game's scripts.
 */
using System;
using Object = UnityEngine.Object;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// The host: builds the game's four scenes in code and plays them frame by frame from typed input lines.
public static class Host
{
    static readonly Vector3 one = new Vector3(1, 1, 1);

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            Play(line);
    }

    // the project settings, the scene builders, then "menu"; anything left from an earlier start is removed
    public static void Start()
    {
        // The height flips y: Play's point and GUI.Button both count y from the top, while
        // Input.mousePosition counts it from the bottom.
        Screen.width = 1920;
        Screen.height = 1080;
        // Indexes 8, 9 and 10 are the layers the builders pass to Make: cars on 8, the track and
        // trackCollider on 9, and the walls on 10, so NameToLayer("level") gives 9.
        LayerMask.names[8] = "player";
        LayerMask.names[9] = "level";
        LayerMask.names[10] = "walls";
        SceneManager.builders["menu"] = Menu;
        SceneManager.builders["trackCreation"] = TrackCreation;
        // Both race scenes share one builder: "race" gets the fixed Track box and "raceGen" a
        // buildLevel object in its place.
        SceneManager.builders["race"] = () => Race(true);
        SceneManager.builders["raceGen"] = () => Race(false);
        // Play sets the gyro only on a gyro token and never resets it, so each new start levels it
        // again.
        Input.gyro.attitude = Quaternion.identity;
        foreach (Transform t in Object.FindObjectsOfType(typeof(Transform)))
            Object.Destroy(t.gameObject);
        // LoadScene only marks the scene as pending. This frame's end destroys the objects that
        // aren't kept and runs the menu builder, so the menu scripts get Start on the first played
        // frame.
        SceneManager.LoadScene("menu");
        Engine.Frame();
    }

    // a line is "[N] token...": N frames with these inputs, then what they show
    public static void Play(string line)
    {
        string[] t = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        int n = 1, i = 0;
        // TryParse leaves n at 0 on failure, hence the reset: "30 w" gives 30 frames holding w,
        // and "w" gives one. A leading 0 or a negative count runs no frames.
        if (t.Length > 0 && int.TryParse(t[0], out n))
            i = 1;
        else
            n = 1;
        HashSet<string> keys = new HashSet<string>();
        Vector3? down = null, up = null;
        // Advances i before reading, so the numbers after tap, swipe, tilt or gyro are consumed
        // and the loop skips them. A missing number throws IndexOutOfRangeException, and a
        // non-number throws FormatException.
        Func<float> next = () => float.Parse(t[++i], CultureInfo.InvariantCulture);
        // Reads x, then y from the top-left: "tap 100 200" at height 1080 gives mouse position
        // (100, 880, 0).
        Func<Vector3> point = () => { float x = next(); return new Vector3(x, Screen.height - next(), 0); };
        for (; i < t.Length; i++)
        {
            switch (t[i])
            {
                case "tap": down = up = point(); break;
                case "swipe": down = point(); up = point(); break;
                // Only the accelerometer's x is set, and it goes back to zero after this line's
                // frames.
                case "tilt": Input.acceleration = new Vector3(next(), 0, 0); break;
                // Takes degrees about x, y and z; unlike tilt, this stays in force for later
                // lines.
                case "gyro": Input.gyro.attitude = Quaternion.Euler(next(), next(), next()); break;
                default: keys.Add(t[i]); break;
            }
        }
        if (down != null)
            Input.mousePosition = down.Value;
        Input.mouseHeld = down != null;
        Input.held = keys;
        for (int f = 0; f < n; f++)
        {
            // Keys count as pressed on the first frame only and as held on all n, so GetKeyDown
            // fires once however many frames the line runs.
            Input.pressed = f == 0 ? keys : new HashSet<string>();
            Input.mouseDown = f == 0 && down != null;
            Engine.Frame();
        }
        Input.held = Input.pressed = new HashSet<string>();
        Input.mouseHeld = Input.mouseDown = false;
        // A tap or swipe adds one frame: "5 tap 10 10" plays six, the last with the button up at
        // the release point, which for a swipe is its second point.
        if (up != null)
        {
            // the mouse goes up on one more frame
            Input.mousePosition = up.Value;
            Input.mouseUp = true;
            Engine.Frame();
            Input.mouseUp = false;
        }
        Input.acceleration = new Vector3(0, 0, 0);
        Console.WriteLine("scene: " + SceneManager.activeScene);
        // GUI.drawn is cleared at the start of every frame, so this shows only the last frame's
        // labels and captions.
        Console.WriteLine("drawn: " + string.Join(" | ", GUI.drawn.Select(s => "\"" + s + "\"")));
        foreach (Rigidbody b in Object.FindObjectsOfType(typeof(Rigidbody)))
            Console.WriteLine("body " + b.name + " " + b.position + " speed " + b.velocity.magnitude.ToString("F2"));
    }

    static GameObject Make(string name, Vector3 position, Vector3 scale, string tag = "Untagged", int layer = 0, bool prefab = false)
    {
        GameObject o = new GameObject(name);
        // A prefab starts inactive, so Engine.Live leaves it out of FixedUpdate, Update and OnGUI
        // broadcasts.
        o.SetActive(!prefab);
        o.transform.position = position;
        o.transform.localScale = scale;
        o.tag = tag;
        o.layer = layer;
        return o;
    }

    static GameObject Pickup(string tag, Vector3 position, bool prefab)
    {
        // The object is named after its tag. The trigger box of scale 2 reaches 1 unit each way,
        // and as a trigger it gets OnTriggerEnter instead of OnCollisionEnter.
        GameObject o = Make(tag, position, new Vector3(2, 2, 2), tag, 0, prefab);
        MysticGlyph glyph = o.AddComponent<MysticGlyph>();
        glyph.col = o.AddComponent<BoxCollider>();
        glyph.col.isTrigger = true;
        glyph.rend = o.AddComponent<MeshRenderer>();
        glyph.delay = 3;
        o.AddComponent<bobRotate>();
        return o;
    }

    static void Menu()
    {
        menu m = new GameObject("Menu").AddComponent<menu>();
        m.mainMenuTexture = new Texture();
        new GameObject("Logo").AddComponent<LogoLogic>();
        new GameObject("Orientation").AddComponent<lockOrentation>();
    }

    static void TrackCreation()
    {
        GameObject cursor = Make("Cursor", new Vector3(0, 0, 0), new Vector3(10, 1, 1));
        TrackGeneration generation = cursor.AddComponent<TrackGeneration>();
        generation.prefab = Make("tile", cursor.transform.position, new Vector3(10, 0.2f, 1), prefab: true);
        generation.prefab.AddComponent<MeshRenderer>();
        generation.trackCollider = Make("trackCollider", cursor.transform.position, one, "TrackCollider", 9, true);
        generation.powerup = Pickup("powerup", cursor.transform.position, true);
        generation.weapon = Pickup("weaponPickUp", cursor.transform.position, true);
        GameObject view = new GameObject("Main Camera");
        TrackGenCameraControl control = view.AddComponent<TrackGenCameraControl>();
        control.mainCam = view.AddComponent<Camera>();
        control.mainCamScript = view.AddComponent<trackGenFollow>();
        control.mainCamScript.player = cursor;
        trackSpawn spawn = new GameObject("TrackSpawner").AddComponent<trackSpawn>();
        spawn.stright = Make("straight", spawn.transform.position, one, prefab: true).transform;
        spawn.left = Make("left", spawn.transform.position, one, prefab: true).transform;
        spawn.right = Make("right", spawn.transform.position, one, prefab: true).transform;
    }

    static GameObject Car(string name, Vector3 position)
    {
        // Tag "Player" on the "player" layer; the box reaches 0.5, 0.25 and 1 units from the
        // centre.
        GameObject car = Make(name, position, new Vector3(1, 0.5f, 2), "Player", 8);
        car.AddComponent<Rigidbody>();
        car.AddComponent<BoxCollider>();
        return car;
    }

    static void Race(bool track)
    {
        if (track)
            Make("Track", new Vector3(0, -0.1f, 500), new Vector3(20, 0.2f, 1000), layer: 9).AddComponent<BoxCollider>();
        else
            new GameObject("Level").AddComponent<buildLevel>();
        // Each wall is 2 wide at x ±11, so its inner face at ±10 is flush with the track's edge.
        Make("Left Wall", new Vector3(-11, 1, 500), new Vector3(2, 4, 1000), layer: 10).AddComponent<BoxCollider>();
        Make("Right Wall", new Vector3(11, 1, 500), new Vector3(2, 4, 1000), layer: 10).AddComponent<BoxCollider>();
        // The player starts at z 40 in this lane and overlaps this pickup while their centres are
        // under 2 apart in z, from z 53 to 57 at x 0.
        Pickup("weaponPickUp", new Vector3(0, 1.5f, 55), false);
        Pickup("powerup", new Vector3(0, 1.5f, 65), false);

        CameraControl holder = new GameObject("CameraHolder").AddComponent<CameraControl>();
        foreach (bool main in new[] { true, false })
        {
            GameObject view = new GameObject(main ? "Main Camera" : "Rear Camera");
            view.transform.parent = holder.transform;
            Camera cam = view.AddComponent<Camera>();
            followPlayer follow = view.AddComponent<followPlayer>();
            if (main) { holder.mainCam = cam; holder.mainCamScript = follow; }
            else { holder.rearCam = cam; holder.rearCamScript = follow; }
        }
        GameObject canvas = new GameObject("Canvas");
        GameObject dial = new GameObject("Pointer");
        RectTransform pointer = dial.AddComponent<RectTransform>();
        pointer.parent = canvas.transform;
        dial.AddComponent<velocityPointer>().pointer = pointer;

        // These templates start inactive and go to the player's controls. The mine has no
        // Rigidbody, so its contacts are reported only with bodies such as the cars.
        GameObject fireball = Make("Fireball", one, one, prefab: true);
        fireball.AddComponent<Rigidbody>();
        fireball.AddComponent<BoxCollider>();
        fireball.AddComponent<accelerate>();
        fireball.AddComponent<seek>();
        fireball.AddComponent<dieOnCollide>().damage = 10;
        GameObject mine = Make("Mine", one, one, prefab: true);
        mine.AddComponent<BoxCollider>();
        mine.AddComponent<dieOnCollide>().damage = 10;
        GameObject slingshot = Make("Slingshot", one, one, prefab: true);
        slingshot.AddComponent<Rigidbody>();
        slingshot.AddComponent<BoxCollider>();
        slingshot.AddComponent<switchOnCollide>();
        GameObject aoe = Make("Energy Field", one, new Vector3(6, 6, 6), prefab: true);
        aoe.AddComponent<BoxCollider>().isTrigger = true;
        aoe.AddComponent<AOEscript>().damage = 10;

        GameObject player = Car("Player", new Vector3(0, 1.5f, 40));
        player.AddComponent<NavMeshAgent>().speed = 1;
        player.AddComponent<Move>();
        controls items = player.AddComponent<controls>();
        items.fireball = fireball;
        items.mine = mine;
        items.slingshot = slingshot;
        items.aoe = aoe;
        items.boostAmount = 2;
        player.AddComponent<CameraGrabber>();
        player.AddComponent<sideSwitch>();
        Car("Rival", new Vector3(4, 1.5f, 60));
        new GameObject("Return").AddComponent<returnToMenu>();
    }
}
