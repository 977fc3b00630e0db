// Stand-in for the Unity engine (UnityEngine.dll): the object model. GameObjects, components,
// transforms, Instantiate and Destroy, Find, and the messages that Unity sends to scripts by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        public static implicit operator bool(Object o) => !IsNull(o);

        static bool IsNull(Object o) => (object)o == null || o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Only the name is returned here. Unity's Object.ToString adds the type in brackets, as in
        /// "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name;

        public static void Destroy(Object obj) => Destroy(obj, 0);

        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj)) Engine.destroyQueue.Add((obj, Time.time + t));
        }

        internal virtual void DestroyNow() => destroyed = true;

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

        public static Object[] FindObjectsOfType(Type type) =>
            Engine.sceneObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.components)
                  .Where(type.IsInstanceOfType).Cast<Object>().ToArray();

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Instantiate(original, t => { t.position = position; t.rotation = rotation; });

        static Object Instantiate(Object original, Action<Transform> place)
        {
            if (original is Component c) return ((GameObject)Instantiate(c.gameObject, place)).GetComponent(c.GetType());
            if (!(original is GameObject source))
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.destroyed = false;
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Value is Component comp && !(comp is Transform)) Remap(comp, map);
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            place?.Invoke(clone.transform);
            if (!Engine.building && clone.activeInHierarchy) clone.Activate();
            return clone;
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var clone = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            map[source] = clone;
            map[source.transform] = clone.transform;
            clone.transform.localScale = source.transform.localScale;
            foreach (Component comp in source.components)
            {
                if (comp is Transform) continue;
                // MemberwiseClone copies every field, including private and non-serialized ones,
                // and Remap then redirects the fields that point into the source tree. Unity's
                // Instantiate copies only serialized fields.
                var copy = (Component)comp.MemberwiseClone();
                copy.ResetForClone(clone);
                clone.components.Add(copy);
                map[comp] = copy;
            }
            foreach (Transform child in source.transform.children.ToList())
            {
                GameObject c = CloneTree(child.gameObject, map);
                c.transform.SetParent(clone.transform);
                c.transform.localPosition = child.localPosition;
                c.transform.localRotation = child.localRotation;
            }
            return clone;
        }

        static void Remap(Component comp, Dictionary<object, object> map)
        {
            for (Type t = comp.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(comp);
                    // A field is redirected only when it holds a mapped object itself or is an
                    // Object[] holding some. Unity also remaps references inside serialized List
                    // fields.
                    if (v != null && map.TryGetValue(v, out object mapped)) f.SetValue(comp, mapped);
                    else if (v is Object[] arr && arr.Any(e => e != null && map.ContainsKey(e)))
                    {
                        var copy = (Object[])arr.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy[i] != null && map.TryGetValue(copy[i], out object m)) copy[i] = (Object)m;
                        f.SetValue(comp, copy);
                    }
                }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool selfActive = true;

        /// <summary>
        /// Any string can be assigned here. Unity throws when the tag is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { owner = this };
            components.Add(transform);
            Engine.sceneObjects.Add(this);
        }

        /// <summary>For Resources.Load: an asset, outside every scene.</summary>
        internal static GameObject Asset(string name)
        {
            var g = new GameObject(name);
            Engine.sceneObjects.Remove(g);
            g.inScene = false;
            return g;
        }

        internal bool inScene = true;

        public bool activeSelf { get => selfActive; internal set => selfActive = value; }

        public bool activeInHierarchy => inScene && !destroyed && selfActive &&
            (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == selfActive) return;
            bool was = activeInHierarchy;
            selfActive = value;
            if (!value && was) Deactivate();
            if (value && activeInHierarchy && !Engine.building) Activate();
        }

        /// <summary>Wakes this object and its active children, as Unity does when they become active.</summary>
        internal void Activate()
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToList())
                if (!c.destroyed) c.WakeUp();
            foreach (Transform child in transform.children.ToList())
                if (child.gameObject.activeSelf) child.gameObject.Activate();
        }

        void Deactivate()
        {
            foreach (Component c in components.ToList())
                if (c is Behaviour b) b.GoToSleep();
            foreach (Transform child in transform.children.ToList())
                if (child.gameObject.activeSelf) child.gameObject.Deactivate();
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));

        public Component GetComponent(string type) => components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);

        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject g, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            list.AddRange(g.GetComponents<T>());
            foreach (Transform child in g.transform.children) Collect(child.gameObject, includeInactive, list);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(string className)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className) ?? a.GetType("UnityEngine." + className))
                                 .FirstOrDefault(t => t != null && typeof(Component).IsAssignableFrom(t));
            if (type == null) { Debug.LogError("AddComponent asking for invalid class name " + className); return null; }
            return AddComponent(type);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            if (!Engine.building && activeInHierarchy) c.WakeUp();
            return c;
        }

        public static GameObject Find(string name)
        {
            // The leading slash is dropped, so "/A" matches an active A at any depth. In Unity a
            // leading slash limits the search to root objects.
            string[] path = name.TrimStart('/').Split('/');
            return Engine.sceneObjects.FirstOrDefault(g => g.activeInHierarchy && Matches(g, path));
        }

        static bool Matches(GameObject g, string[] path)
        {
            Transform t = g.transform;
            for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
                if (t == null || t.gameObject.name != path[i]) return false;
            return true;
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (Component c in components.ToList())
                if (c is MonoBehaviour m && !m.destroyed) received |= Messages.Call(m, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public Camera camera => GetComponent<Camera>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Animation animation => GetComponent<Animation>();
        public Renderer renderer => GetComponent<Renderer>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Collider collider => GetComponent<Collider>();

        internal override void DestroyNow()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyNow();
            if (activeInHierarchy) Deactivate();
            foreach (Component c in components.ToList())
                if (c is MonoBehaviour m && m.awoken) Messages.Call(m, "OnDestroy", null);
            transform.SetParent(null);
            foreach (Component c in components) c.destroyed = true;
            destroyed = true;
            Engine.sceneObjects.Remove(this);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public string tag { get => owner.tag; set => owner.tag = value; }

        public T GetComponent<T>() => owner.GetComponent<T>();
        public Component GetComponent(Type type) => owner.GetComponent(type);
        public Component GetComponent(string type) => owner.GetComponent(type);
        public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
        public void SendMessage(string methodName) => owner.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => owner.SendMessage(methodName, value);

        public Camera camera => owner.camera;
        public AudioSource audio => owner.audio;
        public Animation animation => owner.animation;
        public Renderer renderer => owner.renderer;
        public Rigidbody rigidbody => owner.rigidbody;
        public Collider collider => owner.collider;
        public GUITexture guiTexture => owner.GetComponent<GUITexture>();

        internal virtual void WakeUp() => awoken = true;

        internal virtual void ResetForClone(GameObject newOwner)
        {
            owner = newOwner;
            awoken = false;
            destroyed = false;
        }

        internal override void DestroyNow()
        {
            if (this is Behaviour b) b.GoToSleep();
            if (this is MonoBehaviour m && awoken) Messages.Call(m, "OnDestroy", null);
            destroyed = true;
            owner.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool onEnableSent;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (value == isEnabled) return;
                isEnabled = value;
                if (!value) GoToSleep();
                else if (awoken && gameObject.activeInHierarchy) SendEnable();
            }
        }

        public bool isActiveAndEnabled => isEnabled && !destroyed && owner.activeInHierarchy;

        internal override void WakeUp()
        {
            if (!awoken)
            {
                awoken = true;
                Woken();
            }
            if (isEnabled && owner.activeInHierarchy) SendEnable();
        }

        internal void SendEnable()
        {
            if (onEnableSent) return;
            onEnableSent = true;
            OnEnabled();
        }

        internal void GoToSleep()
        {
            if (!onEnableSent) return;
            onEnableSent = false;
            OnDisabled();
        }

        internal virtual void Woken() { }
        internal virtual void OnEnabled() { }
        internal virtual void OnDisabled() { }

        internal override void ResetForClone(GameObject newOwner)
        {
            base.ResetForClone(newOwner);
            onEnableSent = false;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal List<Engine.Invocation> invokes = new List<Engine.Invocation>();
        internal List<Engine.Routine> routines = new List<Engine.Routine>();

        internal override void Woken()
        {
            Messages.Call(this, "Awake", null);
            Engine.behaviours.Add(this);
        }

        internal override void OnEnabled() => Messages.Call(this, "OnEnable", null);

        internal override void OnDisabled()
        {
            if (!owner.activeInHierarchy || destroyed) routines.Clear();
            Messages.Call(this, "OnDisable", null);
        }

        internal override void ResetForClone(GameObject newOwner)
        {
            base.ResetForClone(newOwner);
            started = false;
            invokes = new List<Engine.Invocation>();
            routines = new List<Engine.Routine>();
        }

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            invokes.Add(new Engine.Invocation { method = methodName, due = Time.time + time, repeat = repeatRate });

        public void CancelInvoke() => invokes.Clear();

        public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.method == methodName);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var r = new Engine.Routine(routine);
            if (!owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return r.handle;
            }
            routines.Add(r);
            r.Advance();
            return r.handle;
        }

        public void StopAllCoroutines() => routines.Clear();
    }

    /// <summary>Finds and calls the scripts' messages by name, private ones included, as Unity does.</summary>
    static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name && x.GetParameters().Length <= 1)
                     .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
            return cache[(type, name)] = m;
        }

        internal static bool Call(MonoBehaviour target, string name, object value)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
            object result;
            try
            {
                result = m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return true;
            }
            catch (ArgumentException)
            {
                Debug.LogError(name + " can't take " + (value ?? "no argument"));
                return true;
            }
            if (result is IEnumerator routine) target.StartCoroutine(routine);
            return true;
        }
    }
}
