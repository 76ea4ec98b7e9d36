// Stand-in for the game engine's object model, components and frame loop (UnityEngine), which
// can't be had here: the members the scripts call, plus what the example needs to build a scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal bool destroyed;

        /// <summary>False for null and once destroyed.</summary>
        public static implicit operator bool(Object o)
        {
            return (object)o != null && !o.destroyed;
        }

        /// <summary>Gone at the end of the frame.</summary>
        public static void Destroy(Object o)
        {
            World.doomed.Add(o);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public readonly Transform transform = new Transform();

        public GameObject(string name)
        {
            this.name = name;
            this.transform.gameObject = this;
            World.objects.Add(this);
        }

        public Renderer renderer
        {
            get { return (Renderer)this.GetComponent(typeof(Renderer)); }
        }

        /// <summary>Adds first what the type's [RequireComponent] asks for and is missing.</summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!this.GetComponent(need.type))
                {
                    this.AddComponent(need.type);
                }
            }
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            this.components.Add(c);
            if (c is MonoBehaviour)
            {
                // Scripts are only queued for Start in the next World.Step, and Awake and OnEnable
                // are never sent here; Unity calls Awake inside AddComponent.
                World.unstarted.Add((MonoBehaviour)c);
            }
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)this.AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return this.components.Find(type.IsInstanceOfType);
        }

        /// <summary>Itself first, then its children.</summary>
        public Component GetComponentInChildren(Type type)
        {
            Component[] found = this.GetComponentsInChildren(type);
            return found.Length > 0 ? found[0] : null;
        }

        public Component[] GetComponentsInChildren(Type type)
        {
            List<Component> found = this.components.FindAll(type.IsInstanceOfType);
            foreach (Transform child in this.transform.children)
            {
                found.AddRange(child.gameObject.GetComponentsInChildren(type));
            }
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return this.gameObject.transform; }
        }

        public Component GetComponent(Type type)
        {
            return this.gameObject.GetComponent(type);
        }

        public Component GetComponentInChildren(Type type)
        {
            return this.gameObject.GetComponentInChildren(type);
        }

        public Component[] GetComponentsInChildren(Type type)
        {
            return this.gameObject.GetComponentsInChildren(type);
        }
    }

    /// <summary>Position and rotation are kept relative to the parent, so a child follows it.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        private Transform parentTransform;

        private Vector3 localPosition;

        private Quaternion localRotation = Quaternion.identity;

        /// <summary>The child keeps its place in the world when it is set.</summary>
        public Transform parent
        {
            get { return this.parentTransform; }
            set
            {
                Vector3 p = this.position;
                Quaternion r = this.rotation;
                if (this.parentTransform != null)
                {
                    this.parentTransform.children.Remove(this);
                }
                this.parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                this.position = p;
                this.rotation = r;
            }
        }

        public Vector3 position
        {
            get { return this.parentTransform == null ? this.localPosition : this.parentTransform.position + this.parentTransform.rotation * this.localPosition; }
            set { this.localPosition = this.parentTransform == null ? value : this.parentTransform.rotation.inverse * (value - this.parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return this.parentTransform == null ? this.localRotation : this.parentTransform.rotation * this.localRotation; }
            set { this.localRotation = this.parentTransform == null ? value : this.parentTransform.rotation.inverse * value; }
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return this.rotation * direction;
        }

        /// <summary>Degrees, about the object's own axes.</summary>
        public void Rotate(Vector3 eulers)
        {
            this.localRotation = this.localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine_Auto(IEnumerator routine)
        {
            World.StartCoroutine(this, routine);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    public static class Time
    {
        internal static double now;

        public static float time
        {
            get { return (float)now; }
        }

        public static float deltaTime { get; internal set; }
    }

    /// <summary>Buttons and axes are set from outside; a button is down only in the step it goes down.</summary>
    public static class Input
    {
        private static HashSet<string> held = new HashSet<string>();

        private static HashSet<string> heldBefore = new HashSet<string>();

        private static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static void SetButton(string name, bool pressed)
        {
            if (pressed)
            {
                held.Add(name);
            }
            else
            {
                held.Remove(name);
            }
        }

        public static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }

        public static bool GetButton(string name)
        {
            // A button name that was never set reads as not held here; Unity throws an
            // ArgumentException for a button not set up in its input settings.
            return held.Contains(name);
        }

        public static bool GetButtonDown(string name)
        {
            return held.Contains(name) && !heldBefore.Contains(name);
        }

        public static float GetAxisRaw(string name)
        {
            float value;
            // An axis that was never set gives 0 here; Unity throws an ArgumentException for an
            // axis not set up in its input settings.
            return axes.TryGetValue(name, out value) ? value : 0;
        }

        internal static void EndStep(bool clear)
        {
            if (clear)
            {
                held.Clear();
                axes.Clear();
            }
            heldBefore = new HashSet<string>(held);
        }
    }

    public static class Application
    {
        public static bool quitRequested { get; internal set; }

        public static void Quit()
        {
            // This only raises the flag that the caller's loop reads, and the frames keep running
            // until it checks; Unity's Quit shuts down a built player.
            quitRequested = true;
        }
    }

    /// <summary>The stand-in's own scene and frame loop.</summary>
    public static class World
    {
        internal static List<GameObject> objects = new List<GameObject>();

        internal static List<MonoBehaviour> unstarted = new List<MonoBehaviour>();

        internal static List<Object> doomed = new List<Object>();

        private static List<Routine> routines = new List<Routine>();

        private static int step;

        /// <summary>Empties the scene and resets time, input and the quit flag.</summary>
        public static void Clear()
        {
            objects.Clear();
            unstarted.Clear();
            doomed.Clear();
            routines.Clear();
            Physics.touching.Clear();
            AudioSource.played.Clear();
            Input.EndStep(true);
            Time.now = 0;
            Application.quitRequested = false;
        }

        /// <summary>
        /// One frame of dt: time advances, Start for new scripts, FixedUpdate, physics messages,
        /// Update, coroutines, then destroyed objects are removed.
        /// </summary>
        public static void Step(float dt)
        {
            step++;
            Time.deltaTime = dt;
            Time.now += dt;
            List<MonoBehaviour> starting = unstarted;
            unstarted = new List<MonoBehaviour>();
            foreach (MonoBehaviour script in starting)
            {
                Call(script, "Start", null, null);
            }
            // FixedUpdate runs exactly once per step with the same deltaTime as Update; Unity runs
            // it on its own fixed timestep, zero or more times per frame, with the fixed delta.
            Broadcast("FixedUpdate");
            Physics.Step();
            Broadcast("Update");
            foreach (Routine r in routines.ToArray())
            {
                if (!r.owner || (r.step < step && Time.now >= r.wakeAt - 1e-6 && !Advance(r)))
                {
                    routines.Remove(r);
                }
            }
            foreach (Object o in doomed)
            {
                Kill(o);
            }
            doomed.Clear();
            Input.EndStep(false);
        }

        /// <summary>Sends the message to every script of the object that declares it.</summary>
        internal static void Send(GameObject target, string message, Type argType, object arg)
        {
            foreach (Component c in target.components.ToArray())
            {
                if (c is MonoBehaviour)
                {
                    Call((MonoBehaviour)c, message, argType, arg);
                }
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine();
            r.owner = owner;
            r.body = body;
            if (Advance(r))
            {
                routines.Add(r);
            }
        }

        private static void Broadcast(string message)
        {
            foreach (GameObject g in objects.ToArray())
            {
                Send(g, message, null, null);
            }
        }

        private static void Call(MonoBehaviour script, string message, Type argType, object arg)
        {
            // GetMethod without binding flags finds only public methods, so a Start, Update or
            // trigger handler declared private is never called here, while Unity calls such
            // messages whatever their access.
            MethodInfo m = script.GetType().GetMethod(message, argType == null ? Type.EmptyTypes : new Type[] { argType });
            if (script && m != null)
            {
                m.Invoke(script, arg == null ? null : new object[] { arg });
            }
        }

        /// <summary>Runs to the next yield; false once the routine has ended.</summary>
        private static bool Advance(Routine r)
        {
            if (!r.body.MoveNext())
            {
                return false;
            }
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.step = step;
            r.wakeAt = Time.now + (wait == null ? 0 : wait.seconds);
            return true;
        }

        private static void Kill(Object o)
        {
            o.destroyed = true;
            GameObject g = o as GameObject;
            if (g != null)
            {
                objects.Remove(g);
                g.components.ForEach(c => c.destroyed = true);
                if (g.transform.parent != null)
                {
                    g.transform.parent.children.Remove(g.transform);
                }
                foreach (Transform child in g.transform.children.ToArray())
                {
                    Kill(child.gameObject);
                }
            }
            else if (o is Component)
            {
                ((Component)o).gameObject.components.Remove((Component)o);
            }
        }

        private class Routine
        {
            public MonoBehaviour owner;

            public IEnumerator body;

            public int step;

            public double wakeAt;
        }
    }
}
