// Stand-in for Unity's input and immediate-mode GUI: keys, mouse, accelerometer, gyro; buttons and labels, recorded for the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { K, S }

    public class Gyroscope
    {
        public bool enabled;
        public Quaternion attitude = Quaternion.identity;
    }

    public static class Input
    {
        // set by the host each frame: keys held and keys pressed this frame, by Unity's names
        public static HashSet<string> held = new HashSet<string>(), pressed = new HashSet<string>();
        public static bool mouseHeld, mouseDown, mouseUp;
        public static Vector3 mousePosition, acceleration;
        public static Gyroscope gyro = new Gyroscope();

        public static bool GetKey(string name) { return held.Contains(name); }

        public static bool GetKey(KeyCode key) { return held.Contains(key.ToString().ToLower()); }

        public static bool GetKeyDown(string name) { return pressed.Contains(name); }

        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
    }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public class GUISkin : Object
    {
    }

    public class Texture : Object
    {
    }

    public static class GUI
    {
        // what OnGUI drew in the last frame: labels and non-empty button captions
        public static List<string> drawn = new List<string>();

        public static GUISkin skin;

        // true on the frame the mouse goes down inside it; rects are from the top-left
        public static bool Button(Rect position, string text)
        {
            if (text != "")
                drawn.Add(text);
            return Input.mouseDown && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
        }

        public static void Label(Rect position, string text) { drawn.Add(text); }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
    }
}
