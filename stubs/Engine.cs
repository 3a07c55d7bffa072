// Stand-in for the Unity engine (not Unity's code): scene objects, components, coroutines and a
// player loop of its own (load, step, pause, quit). It renders nothing. Only what the game's
// scripts and the console host call is here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static implicit operator bool(Object o) { return Alive(o); }
        public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// The rotation argument is ignored here, unlike Unity, which gives the clone that
        /// rotation.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = Clone((GameObject)original);
            clone.transform.position = position;
            if (clone.activeInHierarchy)
                foreach (MonoBehaviour b in clone.GetComponentsInChildren<MonoBehaviour>())
                    Engine.Send(b, "Awake");
            return clone;
        }

        // Copies the hierarchy; fields and listeners that point into it point at the copy's parts.
        static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var copies = new List<Component>();
            GameObject root = null;
            foreach (GameObject source in original.Hierarchy())
            {
                var copy = new GameObject(root == null ? source.name + "(Clone)" : source.name);
                copy.active = source.active;
                if (root == null) root = copy;
                else copy.transform.SetParent((Transform)map[source.transform.parent], false);
                map[source] = copy;
                map[source.transform] = copy.transform;
                foreach (Component c in source.components.Skip(1))
                {
                    // Every field, private ones included, is copied as it is, so arrays and lists
                    // stay shared with the original. Unity instead copies only serialized fields
                    // and gives the clone its own arrays and lists.
                    var cc = (Component)c.MemberwiseClone();
                    cc.Reset();
                    copy.components.Add(cc);
                    map[c] = cc;
                    copies.Add(cc);
                }
            }
            Func<object, object> remap = o => o is Object u && map.TryGetValue(u, out Object m) ? m : o;
            foreach (Component c in copies)
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(c);
                        if (value is UnityEventBase e) f.SetValue(c, e.Remap(remap));
                        else if (value is Object) f.SetValue(c, remap(value));
                    }
            return root;
        }

        // The object and its children leave the scene at the end of the frame.
        public static void Destroy(Object obj)
        {
            // Only a GameObject can be destroyed here: passing a component throws an
            // InvalidCastException, unlike Unity, which removes just that component.
            Engine.toDestroy.Add((GameObject)obj);
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            Component[] found = Engine.Active().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
            Array result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            var rect = new RectTransform();
            rect.gameObject = this;
            components.Add(rect);
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (ReferenceEquals(transform.parent, null) || transform.parent.gameObject.activeInHierarchy); } }
        /// <summary>
        /// Activating an object sends no Awake here, unlike Unity, which calls Awake on first
        /// activation. Scripts on an object that is inactive at load therefore never get Awake,
        /// though Step still sends them Start.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T[] GetComponentsInChildren<T>() { return Hierarchy().SelectMany(g => g.components.OfType<T>()).ToArray(); }

        internal IEnumerable<GameObject> Hierarchy()
        {
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (GameObject g in child.gameObject.Hierarchy())
                    yield return g;
        }

        public static GameObject Find(string name) { return Engine.Active().FirstOrDefault(g => g.name == name); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        internal virtual void Reset() { }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 euler;

        public Transform parent { get { return parentTransform; } }
        public Vector3 position { get; set; }
        public Vector3 eulerAngles { get { return euler; } set { euler = new Vector3(value.x, value.y, (value.z % 360 + 360) % 360); } }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        /// <summary>
        /// worldPositionStays is ignored and position is never adjusted, unlike Unity, which keeps
        /// the world position when it is true.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public Transform FindChild(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) is null) return null;
            return t;
        }

        public Transform GetChild(int index) { return children[index]; }
        public void Rotate(Vector3 angles) { eulerAngles = eulerAngles + angles; }
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal float resumeAt;
        internal int frame;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        internal override void Reset() { started = false; coroutines = new List<Coroutine>(); }

        // Runs at once up to the first yield, as Unity does.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine };
            if (Advance(c)) coroutines.Add(c);
            return c;
        }

        internal static bool Advance(Coroutine c)
        {
            c.frame = Engine.frame;
            if (!c.routine.MoveNext()) return false;
            // Any yielded value other than WaitForSeconds resumes on the next frame, a yielded
            // coroutine included, unlike Unity, which waits for that coroutine to finish.
            c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>The stand-in's player loop: what the engine does around the scripts.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> toDestroy = new List<GameObject>();
        internal static int frame;

        internal static IEnumerable<GameObject> Active() { return objects.Where(g => g.activeInHierarchy).ToList(); }
        static List<MonoBehaviour> Behaviours() { return Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }

        /// <summary>A new process: an empty scene, time at zero, the prefs read again from their file.</summary>
        public static void Clear()
        {
            objects.Clear();
            toDestroy.Clear();
            frame = 0;
            Time.Set(0, 0);
            PlayerPrefs.Reload();
        }

        /// <summary>Loads the scene built so far: Awake on each active behaviour.</summary>
        public static void Load()
        {
            foreach (MonoBehaviour b in Behaviours()) Send(b, "Awake");
        }

        public static void Step(float deltaTime)
        {
            frame++;
            Time.Set(Time.now + deltaTime, deltaTime);
            List<MonoBehaviour> running = Behaviours().Where(b => b.enabled).ToList();
            foreach (MonoBehaviour b in running.Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in running.Where(b => b))
                Send(b, "Update");
            foreach (MonoBehaviour b in Behaviours())
                foreach (Coroutine c in b.coroutines.ToList())
                    if (c.frame < frame && Time.time >= c.resumeAt && !MonoBehaviour.Advance(c))
                        b.coroutines.Remove(c);
            foreach (GameObject g in toDestroy.Distinct().ToList())
                foreach (GameObject d in g.Hierarchy().ToList())
                {
                    d.destroyed = true;
                    d.components.ForEach(c => c.destroyed = true);
                    objects.Remove(d);
                    if (ReferenceEquals(d, g)) d.transform.SetParent(null, false);
                }
            toDestroy.Clear();
        }

        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in Behaviours()) Send(b, "OnApplicationPause", paused);
        }

        public static void Quit()
        {
            foreach (MonoBehaviour b in Behaviours()) Send(b, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        // Messages are found by name at any access level, with or without their argument; an
        // exception is logged and the loop goes on, as in Unity.
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= args.Length);
            try
            {
                m?.Invoke(b, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }
}
