// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal virtual bool alive { get { return !destroyed; } }

        public static implicit operator bool(Object o) { return o != null && o.alive; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0); }

        public static void Destroy(Object obj, float t) { Engine.At(t, () => Engine.Remove(obj)); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.kept = true;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            // only components are searched, so asking for typeof(GameObject) finds nothing here,
            // unlike Unity, which returns active GameObjects
            return Engine.Live().SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();
        }

        // a clone of the GameObject and its components; references to the original point at the clone
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // children are not copied here, unlike Unity, which clones the whole hierarchy under
            // the original
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = new GameObject(source.name + "(Clone)", source.tag, source.layer);
            Dictionary<Object, Object> map = new Dictionary<Object, Object> { { source, copy } };
            foreach (Component c in source.components)
            {
                // all fields are copied shallowly here, private non-serialized ones too; Unity
                // copies only serialized fields
                Component clone = (Component)c.MemberwiseClone();
                map[c] = clone;
                copy.components.Add(clone);
            }
            foreach (Component clone in copy.components)
                for (Type t = clone.GetType(); t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(clone);
                        if (v is Object o && map.ContainsKey(o))
                            f.SetValue(clone, map[o]);
                        else if (v is Array a)
                            f.SetValue(clone, a.Clone());
                    }
            copy.transform = (Transform)map[source.transform];
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component c in copy.components)
                Engine.Awaken(c);
            return map[original];
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, kept;

        public Transform transform;
        public int layer;
        public string tag = "Untagged";

        internal GameObject(string name, string tag, int layer)
        {
            this.name = name;
            this.tag = tag;
            this.layer = layer;
            Engine.objects.Add(this);
        }

        public GameObject(string name, params Type[] components) : this(name, "Untagged", 0)
        {
            AddComponent(typeof(Transform));
            foreach (Type t in components)
                AddComponent(t);
        }

        /// <summary>
        /// only a flag here: no OnEnable or OnDisable is sent and children are not deactivated,
        /// unlike Unity
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            if (c is Transform t)
            {
                if (transform != null)
                    components.Remove(transform);
                transform = t;
            }
            components.Add(c);
            if (active)
                Engine.Awaken(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public Component GetComponentInChildren(Type type)
        {
            return GetComponent(type) ?? Engine.Live().Where(o => o.transform.parent == transform)
                .Select(child => child.GetComponentInChildren(type)).FirstOrDefault(c => c != null);
        }

        public static GameObject Find(string name) { return Engine.Live().FirstOrDefault(o => o.name == name); }

        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Live().Where(o => o.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        internal override bool alive { get { return gameObject && gameObject.components.Contains(this); } }

        public Transform transform { get { return gameObject.transform; } }

        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

        public Component GetComponent(string type) { return gameObject.GetComponent(type); }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { Engine.At(time, () => Engine.Send(this, methodName)); }
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        /// <summary>
        /// a plain field here, so moving the parent never changes this transform's position, unlike
        /// Unity, where children follow their parent
        /// </summary>
        public Transform parent;

        public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
        public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }
        public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }

        // degrees in 0..360, the inverse of Quaternion.Euler
        public Vector3 eulerAngles
        {
            get
            {
                Quaternion q = rotation;
                double x = Math.Asin(Math.Clamp(2 * (q.w * q.x - q.y * q.z), -1, 1));
                double y = Math.Atan2(2 * (q.x * q.z + q.w * q.y), 1 - 2 * (q.x * q.x + q.y * q.y));
                double z = Math.Atan2(2 * (q.x * q.y + q.w * q.z), 1 - 2 * (q.x * q.x + q.z * q.z));
                return new Vector3(Degrees(x), Degrees(y), Degrees(z));
            }
            set { rotation = Quaternion.Euler(value); }
        }

        static float Degrees(double radians) { return (float)((radians * 180 / Math.PI + 360) % 360); }

        public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers); }

        // forward at the target, up near world up
        public void LookAt(Transform target)
        {
            Vector3 f = (target.position - position).normalized;
            double pitch = Math.Asin(Math.Clamp(-f.y, -1, 1)) * 180 / Math.PI;
            double yaw = Math.Atan2(f.x, f.z) * 180 / Math.PI;
            rotation = Quaternion.Euler((float)pitch, (float)yaw, 0);
        }
    }

    public class RectTransform : Transform
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponentAttribute : Attribute
    {
        /// <summary>
        /// the type is ignored, so AddComponent adds no required component here, unlike Unity,
        /// which adds it automatically
        /// </summary>
        public RequireComponentAttribute(Type requiredComponent) { }
    }
}
