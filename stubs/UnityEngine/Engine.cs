// Stand-in for the Unity engine, which these machines lack and which is not rebuilt: the scene's
// objects, their components and the frame loop, with only the members that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Destroys a GameObject and its children once t seconds of game time have passed.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            // The cast lets only a GameObject be destroyed here; a component throws
            // InvalidCastException, whereas Unity removes just that component.
            GameObject target = (GameObject)obj;
            Engine.Later(t, target, target.Remove);
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool destroyed;
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = Add(new Transform());
            all.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public static GameObject Find(string name)
        {
            return all.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            // Unity also calls OnEnable and OnDisable on each change. Here only Awake runs, and
            // only on the first activation.
            Wake();
        }

        // Awake runs once, when the object first becomes active in the hierarchy.
        void Wake()
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component component in components.ToList())
            {
                component.Wake();
            }
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Wake();
            }
        }

        T Add<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            if (typeof(T) == typeof(Rigidbody) && GetComponent<Rigidbody>() != null)
            {
                return null;
            }
            T component = Add(new T());
            if (activeInHierarchy)
            {
                component.Wake();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Calls the method on each component of an active object; the value is passed to a method
        /// that takes one.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            // With no receiver this does nothing, whereas Unity by default logs an error when no
            // component has the method.
            if (activeInHierarchy)
            {
                foreach (Component component in components.ToList())
                {
                    component.Call(methodName, value);
                }
            }
        }

        internal void Remove()
        {
            destroyed = true;
            all.Remove(this);
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Remove();
            }
            transform.parent = null;
        }
    }

    public class Component : Object
    {
        bool awake;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            return own != null ? own : transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        internal void Wake()
        {
            if (!awake)
            {
                awake = true;
                Call("Awake");
            }
        }

        internal void Call(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
                // Exceptions from a script escape to the host and end the run, whereas Unity logs
                // them and goes on with the frame.
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.Later(time, gameObject, () => Call(methodName), (this, methodName));
        }

        public void CancelInvoke(string methodName)
        {
            Engine.pending.RemoveAll(p => Equals(p.call, (this, methodName)));
        }

        public bool IsInvoking(string methodName)
        {
            return Engine.pending.Any(p => Equals(p.call, (this, methodName)));
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    /// <summary>
    /// Keeps world positions and rotations; moving or turning a transform carries its children with
    /// it, and a new parent keeps the child where it is.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        Vector3 worldPosition;
        Quaternion worldRotation = Quaternion.identity;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get { return worldPosition; }
            set { Place(Quaternion.identity, worldPosition, value - worldPosition); }
        }

        public Quaternion rotation
        {
            get { return worldRotation; }
            set { Place(value * Quaternion.Inverse(worldRotation), worldPosition, Vector3.zero); }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 forward { get { return worldRotation * Vector3.forward; } }
        public Vector3 right { get { return worldRotation * Vector3.right; } }
        public Vector3 up { get { return worldRotation * Vector3.up; } }

        /// <summary>
        /// Degrees about x, y and z, from 0 to 360, applied z first, then x, then y.
        /// </summary>
        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = forward, r = right, u = up;
                return new Vector3(Degrees(Mathf.Asin(-f.y)), Degrees(Mathf.Atan2(f.x, f.z)), Degrees(Mathf.Atan2(r.y, u.y)));
            }
        }

        static float Degrees(float radians)
        {
            return (radians * Mathf.Rad2Deg + 360f) % 360f;
        }

        void Place(Quaternion turn, Vector3 pivot, Vector3 shift)
        {
            worldPosition = pivot + turn * (worldPosition - pivot) + shift;
            worldRotation = turn * worldRotation;
            foreach (Transform child in children)
            {
                child.Place(turn, pivot, shift);
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            rotation = worldRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return children.GetEnumerator();
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }

        internal static void Advance(float length)
        {
            deltaTime = length * timeScale;
            time += deltaTime;
        }
    }

    public static class Application
    {
        /// <summary>
        /// The scene that a script asked for, for the host to load; -1 while none is asked for.
        /// </summary>
        public static int levelToLoad = -1;

        /// <summary>
        /// Every object is removed at once, with no OnDestroy, and the caller keeps running in an
        /// emptied scene. Unity loads the new scene only after the current frame.
        /// </summary>
        public static void LoadLevel(int index)
        {
            foreach (GameObject obj in GameObject.all.ToList())
            {
                obj.Remove();
            }
            Engine.Clear();
            levelToLoad = index;
        }
    }

    /// <summary>
    /// The engine's frame loop, called by the host.
    /// </summary>
    public static class Engine
    {
        // An Invoke's call is its script and method name; a delayed Destroy has none.
        internal static List<(float due, GameObject owner, Action run, object call)> pending = new List<(float, GameObject, Action, object)>();

        internal static void Later(float seconds, GameObject owner, Action run, object call = null)
        {
            pending.Add((Time.time + seconds, owner, run, call));
        }

        internal static void Clear()
        {
            pending.Clear();
        }

        static bool Live(MonoBehaviour script)
        {
            return script.enabled && script.gameObject.activeInHierarchy;
        }

        static List<MonoBehaviour> Scripts()
        {
            return GameObject.all.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(Live).ToList();
        }

        /// <summary>
        /// Runs one frame of the given length: pending Start calls, Update, the Rigidbody step, then
        /// the Invokes and delayed Destroys that are due, in the order in which they fall due.
        /// </summary>
        public static void Frame(float length)
        {
            Time.Advance(length);
            List<MonoBehaviour> starting;
            do
            {
                starting = Scripts().Where(s => !s.started).ToList();
                foreach (MonoBehaviour script in starting.Where(s => !s.started && Live(s)))
                {
                    script.started = true;
                    script.Call("Start");
                }
            }
            while (starting.Count > 0);
            foreach (MonoBehaviour script in Scripts().Where(s => s.started))
            {
                if (Live(script))
                {
                    script.Call("Update");
                }
            }
            // Unity steps physics before Update, at its own fixed rate and with collisions. Here
            // bodies fall and move once per frame after Update, and nothing collides or triggers.
            foreach (Rigidbody body in GameObject.all.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null && !b.isKinematic).ToList())
            {
                body.velocity = body.velocity + Physics.gravity * Time.deltaTime;
                body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
            }
            while (true)
            {
                int next = -1;
                for (int i = 0; i < pending.Count; i++)
                {
                    if (pending[i].due <= Time.time && (next < 0 || pending[i].due < pending[next].due))
                    {
                        next = i;
                    }
                }
                if (next < 0)
                {
                    break;
                }
                var call = pending[next];
                pending.RemoveAt(next);
                if (!call.owner.destroyed)
                {
                    call.run();
                }
            }
        }
    }
}
