// Stand-in for Unity's player loop and small services: frames and messages, timers, scenes, time, screen, resources, sound, log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        static List<MonoBehaviour> unstarted = new List<MonoBehaviour>();
        static List<KeyValuePair<double, Action>> timers = new List<KeyValuePair<double, Action>>();
        static Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
        static double now;
        static bool sceneStart = true;
        internal static string pending;

        internal static IEnumerable<GameObject> Live() { return objects.Where(o => o.active); }

        // plays one frame: Start, one fixed step and physics, Update, LateUpdate, cameras, OnGUI, timers, scene load
        public static void Frame()
        {
            GUI.drawn.Clear();
            List<MonoBehaviour> starting = unstarted;
            unstarted = new List<MonoBehaviour>();
            foreach (MonoBehaviour b in starting)
                if (b.enabled)
                    Send(b, "Start");
            // Exactly one fixed step runs each frame here, and none on a scene's first frame,
            // unlike Unity, which runs as many fixed steps as the elapsed time needs, often zero
            // or several.
            if (!sceneStart)
            {
                Broadcast(Live(), "FixedUpdate");
                now += Time.deltaTime;
                Physics.Step();
            }
            sceneStart = false;
            Broadcast(Live(), "Update");
            Broadcast(Live(), "LateUpdate");
            foreach (Camera cam in Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().Where(c => c.enabled))
                foreach (string message in new[] { "OnPreCull", "OnPreRender", "OnPostRender" })
                    Broadcast(new[] { cam.gameObject }, message);
            Broadcast(Live(), "OnGUI");
            foreach (KeyValuePair<double, Action> t in timers.Where(t => t.Key <= now + 1E-06).ToList())
            {
                timers.Remove(t);
                t.Value();
            }
            if (pending != null)
            {
                string scene = pending;
                pending = null;
                foreach (GameObject o in objects.Where(o => !o.kept).ToList())
                    Remove(o);
                SceneManager.activeScene = scene;
                SceneManager.builders[scene]();
                sceneStart = true;
            }
        }

        internal static void At(float seconds, Action action) { timers.Add(new KeyValuePair<double, Action>(now + seconds, action)); }

        internal static void Remove(Object obj)
        {
            if (obj is GameObject go)
            {
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c)
                c.gameObject.components.Remove(c);
        }

        internal static void Awaken(Component c)
        {
            if (c is MonoBehaviour b)
            {
                Send(b, "Awake");
                unstarted.Add(b);
            }
        }

        // sends a message to every enabled script of the objects, found by name, public or not
        internal static void Broadcast(IEnumerable<GameObject> targets, string message, params object[] args)
        {
            foreach (GameObject o in targets.ToList())
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
                    if (b.enabled)
                        Send(b, message, args);
        }

        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            if (!b)
                return;
            Tuple<Type, string> key = Tuple.Create(b.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo m))
                methods[key] = m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
                m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Always 0.02 seconds in this stub, unlike Unity, where deltaTime is the measured length
        /// of the last frame.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
    }

    public static class Application
    {
        public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
    }

    public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class Screen
    {
        public static int width, height;
        public static ScreenOrientation orientation;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Only prints the clip's name in this stub; Unity plays the clip at that position.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Console.WriteLine("sound " + clip.name); }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Load(path, null); }

        // a file under the output's Resources/, by its path without extension
        public static Object Load(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null)
                return null;
            Type type = systemTypeInstance ?? (file.EndsWith(".mat") ? typeof(Material) : typeof(AudioClip));
            Object o = (Object)Activator.CreateInstance(type);
            o.name = Path.GetFileName(path);
            return o;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        public static string activeScene;

        // at the end of the frame, every object not kept is destroyed and the scene's builder runs
        public static void LoadScene(string sceneName) { Engine.pending = sceneName; }
    }
}
