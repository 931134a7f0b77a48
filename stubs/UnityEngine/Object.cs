// Stand-in for the Unity engine (UnityEngine.dll): Object, Component, Behaviour, MonoBehaviour and
// GameObject, as far as the game's scripts use them. Not Unity's code; written from the scripts' calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName = "";

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = (object)x == null || x.destroyed;
            bool yNull = (object)y == null || y.destroyed;
            if (xNull || yNull)
                return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if ((object)obj != null)
                Host.DestroyLater(obj, t);
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void DestroyImmediate(Object obj)
        {
            if ((object)obj == null || obj.destroyed)
                return;
            // Any component, a Transform included, is simply removed from its owner here, whereas
            // Unity refuses to destroy a Transform component.
            if (obj is GameObject go)
                go.DestroyNow();
            else if (obj is Component c)
                c.gameObject.RemoveComponent(c);
            else
                obj.destroyed = true;
        }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject go)
                return go.Clone(null);
            if (original is Component c)
            {
                GameObject copy = c.gameObject.Clone(null);
                return copy.components[c.gameObject.components.IndexOf(c)];
            }
            // Any other kind of object comes back as the same instance here, whereas Unity's
            // Instantiate returns a new copy of it.
            return original;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original);
            Transform t = copy is GameObject go ? go.transform : copy is Component c ? c.transform : null;
            if (t != null)
            {
                t.position = position;
                t.rotation = rotation;
            }
            return copy;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in GameObject.SceneObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c))
                        found.Add(c);
            }
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public Component GetComponent(string type) { return owner.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return owner.GetComponentsInChildren<T>(); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            owner.SendMessage(methodName, value, options);
        }

        // What an engine component does after Instantiate copied its state: a copy owns its own.
        internal virtual void Copied() { }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so changing it calls no OnEnable or OnDisable, unlike Unity's
        /// enabled property, which does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.StartCoroutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            object result = Host.CallByName(this, methodName, null);
            return result is IEnumerator routine ? StartCoroutine(routine) : null;
        }

        public void Invoke(string methodName, float time)
        {
            Host.Invoke(this, methodName, time);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public sealed class GameObject : Object
    {
        private static List<GameObject> scene = new List<GameObject>();

        internal List<Component> components = new List<Component>();
        internal bool inScene;
        // Made by the stand-in where a scene or prefab would hold the object.
        internal bool blank;
        private bool activeSelf = true;
        private string objectTag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            if (inScene)
                scene.Add(this);
            AddComponent<Transform>();
        }

        internal static List<GameObject> SceneObjects()
        {
            scene.RemoveAll(go => go.destroyed);
            return new List<GameObject>(scene);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public int layer { get; set; }

        public string tag
        {
            get { return objectTag; }
            set { objectTag = value; }
        }

        public bool active
        {
            get { return activeSelf; }
            set { activeSelf = value; }
        }

        internal bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.gameObject.activeSelf)
                        return false;
                return true;
            }
        }

        public void SetActiveRecursively(bool state)
        {
            activeSelf = state;
            foreach (Transform child in transform.children)
                child.gameObject.SetActiveRecursively(state);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.requiredComponent) == null)
                    AddComponent(required.requiredComponent);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            Host.Added(c);
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            c.destroyed = true;
            components.Remove(c);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c))
                    return c;
            // Where no component matches, Unity returns null; here the result is whatever
            // Host.BlankComponent gives back.
            return Host.BlankComponent(this, type);
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                    if (t.Name == type)
                        return c;
            Type engineType = Host.EngineType(type);
            return engineType != null ? Host.BlankComponent(this, engineType) : null;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            // Inactive children are searched here too, whereas Unity's GetComponentsInChildren and
            // GetComponentInChildren without arguments skip inactive objects.
            Collect(this, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, List<T> found) where T : Component
        {
            foreach (Component c in go.components)
                if (c is T t)
                    found.Add(t);
            foreach (Transform child in go.transform.children)
                Collect(child.gameObject, found);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && Host.HasMethod(mb, methodName))
                {
                    // A method that is a coroutine is started as one, as Unity does.
                    if (Host.CallByName(mb, methodName, value) is IEnumerator routine)
                        mb.StartCoroutine(routine);
                    received = true;
                }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                GameObject root = Find(parts[0]);
                Transform t = root != null ? root.transform.FindExisting(parts[1]) : null;
                return t != null ? t.gameObject : null;
            }
            foreach (GameObject go in SceneObjects())
                if (go.name == name && go.activeInHierarchy)
                    return go;
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array here, and null from FindWithTag,
            // whereas Unity throws for such a tag.
            return SceneObjects().FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }

        internal void DestroyNow()
        {
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.DestroyNow();
            if (transform.parent != null)
            {
                transform.parent.children.Remove(transform);
                transform.parent.removed.Add(name);
            }
            foreach (Component c in components)
                c.destroyed = true;
            destroyed = true;
            scene.Remove(this);
        }

        // A copy of this object and everything below it, in the scene; references inside the copied
        // tree point at the copies, as Instantiate does in Unity.
        internal GameObject Clone(Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(parent, map);
            foreach (Object made in map.Values)
                if (made is Component c)
                    RemapFields(c, map);
            foreach (Object made in new List<Object>(map.Values))
                if (made is Component c && !(c is Transform))
                    Host.Added(c);
            return copy;
        }

        private GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
        {
            // The copy keeps the original's name, whereas Unity's Instantiate appends (Clone) to
            // the name of the root copy.
            GameObject copy = new GameObject(name, true);
            copy.components.Clear();
            copy.objectTag = objectTag;
            copy.layer = layer;
            copy.activeSelf = activeSelf;
            copy.blank = blank;
            map[this] = copy;
            foreach (Component c in components)
            {
                Component cc = Host.Copy(c);
                cc.owner = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            Transform t = copy.transform;
            t.parentTransform = null;
            if (parent != null)
            {
                t.parentTransform = parent;
                parent.children.Add(t);
            }
            foreach (Transform child in transform.children)
                child.gameObject.CloneTree(t, map);
            return copy;
        }

        private static void RemapFields(Component c, Dictionary<Object, Object> map)
        {
            for (Type type = c.GetType(); type != null && type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "children" || f.Name == "parentTransform")
                        continue;
                    object value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out Object mapped))
                        f.SetValue(c, mapped);
                    else if (value is Array array && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object me))
                                copy.SetValue(me, i);
                        f.SetValue(c, copy);
                    }
                }
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type requiredComponent;

        public RequireComponent(Type requiredComponent)
        {
            this.requiredComponent = requiredComponent;
        }
    }

    public sealed class ExecuteInEditMode : Attribute { }

    public sealed class ContextMenu : Attribute
    {
        /// <summary>
        /// The name is ignored here, while Unity keeps it as the label of the menu item.
        /// </summary>
        public ContextMenu(string name) { }
    }
}
