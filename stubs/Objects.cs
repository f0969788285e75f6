// Stand-in for the engine's API: the object model (objects, game objects, components,
// messages, Instantiate and Destroy). It is not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static List<Object> live = new List<Object>();
        internal static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        internal bool destroyed;

        public string name = string.Empty;

        public Object()
        {
            live.Add(this);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && this == null;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>Member-wise copy, registered as a live object.</summary>
        internal virtual Object Copy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.destroyed = false;
            live.Add(copy);
            return copy;
        }

        public static Object Instantiate(Object original)
        {
            GameObject source = original is Component c ? c.gameObject : original as GameObject;
            if (source == null)
            {
                return original.Copy();
            }
            GameObject copy = GameObject.CopyTree(source);
            // The clone is always made active, unlike Unity, where a clone of an inactive original
            // stays inactive.
            copy.active = true;
            // Awake is called on every component of the clone and its children, active or not,
            // unlike Unity, which holds it back for inactive objects until they are activated.
            copy.BroadcastAwake();
            if (original is Component component)
            {
                return copy.components[source.components.IndexOf(component)];
            }
            return copy;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original);
            Transform t = copy is Component c ? c.transform : ((GameObject)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            // Destruction happens at once, so the object compares equal to null right away, unlike
            // Unity, which destroys at the end of the frame.
            obj.destroyed = true;
            live.Remove(obj);
            if (obj is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToArray())
                {
                    Destroy(child.gameObject);
                }
                g.transform.parent = null;
                foreach (Component c in g.components.ToArray())
                {
                    c.destroyed = true;
                    live.Remove(c);
                }
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
            }
        }

        public static void Destroy(Object obj, float t)
        {
            doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        /// <summary>The live objects of that type; components and game objects that are not active are left out.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            return live.FindAll(o => type.IsInstanceOfType(o)
                && (o is GameObject g ? g.activeInHierarchy : !(o is Component c) || c.gameObject.activeInHierarchy)).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;

        public string tag = "Untagged";

        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        internal bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes: no Awake, OnEnable or OnDisable is called, unlike Unity.
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            // Awake runs at once even on an inactive object, unlike Unity, which waits until the
            // object is first active.
            Engine.Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.Find(c => type.IsInstanceOfType(c));
        }

        public Component GetComponent(string typeName)
        {
            return components.Find(c => c.GetType().Name == typeName);
        }

        public Component GetComponentInChildren(Type type)
        {
            Component found = GetComponent(type);
            foreach (Transform child in transform.children)
            {
                // Inactive children are searched too, unlike Unity's GetComponentInChildren
                // without includeInactive.
                found = found ?? child.gameObject.GetComponentInChildren(type);
            }
            return found;
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
            {
                Console.WriteLine("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Broadcast(methodName, value) && options == SendMessageOptions.RequireReceiver)
            {
                Console.WriteLine("BroadcastMessage " + methodName + " has no receiver!");
            }
        }

        bool Broadcast(string methodName, object value)
        {
            bool received = Deliver(methodName, value);
            foreach (Transform child in transform.children.ToArray())
            {
                received |= child.gameObject.Broadcast(methodName, value);
            }
            return received;
        }

        /// <summary>Calls each method of that name on every behaviour whose one parameter accepts the value, or that takes none.</summary>
        bool Deliver(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour b))
                {
                    continue;
                }
                foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    ParameterInfo[] p = m.GetParameters();
                    if (m.Name != methodName || p.Length > 1)
                    {
                        continue;
                    }
                    if (p.Length == 1 && !(value == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(value)))
                    {
                        continue;
                    }
                    received = true;
                    Engine.Invoke(b, m, p.Length == 0 ? null : new object[] { value });
                }
            }
            return received;
        }

        internal static GameObject CopyTree(GameObject source)
        {
            // Every copied object, children included, gets "(Clone)" appended, unlike Unity, where
            // only the root is renamed.
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.tag = source.tag;
            copy.active = source.active;
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                // A member-wise copy keeps references to objects of the original tree, unlike
                // Unity, which points references inside the copied hierarchy at the new copies.
                Component clone = (Component)c.Copy();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject).transform.parent = copy.transform;
            }
            return copy;
        }

        internal void BroadcastAwake()
        {
            foreach (Component c in components.ToArray())
            {
                Engine.Call(c, "Awake");
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.BroadcastAwake();
            }
        }

        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public Component GetComponent(string typeName)
        {
            return gameObject.GetComponent(typeName);
        }

        public void SendMessage(string methodName)
        {
            gameObject.SendMessage(methodName);
        }

        public void SendMessage(string methodName, object value)
        {
            gameObject.SendMessage(methodName, value);
        }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: changing it calls no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override Object Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.started = false;
            return copy;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver,
    }

    public enum Space
    {
        World,
        Self,
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
