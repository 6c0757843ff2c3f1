// Stand-in for the Unity engine's object model: Object (live registry, fake null, deferred
// Destroy, Instantiate as a deep clone), GameObject, Component, Behaviour, Transform, attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal string objectName = "";
        internal bool keepOnLoad;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aliveA = a, aliveB = b;
            if (!aliveA || !aliveB) return aliveA == aliveB;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && !this; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }
        public int GetInstanceID() { return RuntimeHelpers.Id(this); }

        public static void Destroy(Object o) { Destroy(o, 0); }
        public static void Destroy(Object o, float t)
        {
            if (o) StandIn.Engine.ScheduleDestroy(o, t);
        }
        public static void DestroyImmediate(Object o) { if (o) StandIn.Engine.DestroyNow(o); }
        /// <summary>
        /// The allowAssets flag is ignored here and the object is destroyed either way, whereas
        /// Unity refuses to destroy an asset unless that flag is true.
        /// </summary>
        public static void DestroyImmediate(Object o, bool allowAssets) { DestroyImmediate(o); }
        public static void DontDestroyOnLoad(Object o)
        {
            if (o is Component c) c.gameObject.keepOnLoad = true;
            else if (o) o.keepOnLoad = true;
        }

        public static Object Instantiate(Object original) { return StandIn.Cloner.Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return StandIn.Cloner.Clone(original, position, rotation);
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in StandIn.Engine.Live())
            {
                if (!go.active) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (var c in go.components) if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
            }
            return found.ToArray();
        }
        public static Object FindObjectOfType(Type type)
        {
            var all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }
    }

    static class RuntimeHelpers
    {
        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<object, object> ids = new();
        static int next;
        public static int Id(object o) { return (int)ids.GetValue(o, _ => ++next); }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        /// A prefab asset's object (StandIn.Prefab): inactive here, its clone gets this flag.
        internal bool? assetActive;
        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            objectName = name;
            StandIn.Engine.Register(this);
            AddComponent(typeof(Transform));
            foreach (var t in components) AddComponent(t);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)components[0]; } }

        public bool active
        {
            get { return activeSelf; }
            set
            {
                if (activeSelf == value) return;
                activeSelf = value;
                StandIn.Engine.ActiveChanged(this);
            }
        }
        public void SetActiveRecursively(bool state)
        {
            active = state;
            foreach (Transform child in transform.Children()) child.gameObject.SetActiveRecursively(state);
        }
        public bool CompareTag(string t) { return tag == t; }

        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(string type)
        {
            var t = StandIn.TypeFinder.Find(type);
            return t == null ? null : GetComponent(t);
        }
        public Component[] GetComponents(Type type)
        {
            var list = new List<Component>();
            foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) list.Add(c);
            return list.ToArray();
        }
        public Component GetComponentInChildren(Type type) { return transform.GetComponentInChildren(type); }
        public Component[] GetComponentsInChildren(Type type) { return transform.GetComponentsInChildren(type); }

        public Component AddComponent(Type type)
        {
            if (type == null) return null;
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string className)
        {
            var t = StandIn.TypeFinder.Find(className);
            if (t == null) { Debug.LogWarning("AddComponent: no class named " + className); return null; }
            return AddComponent(t);
        }
        internal void Attach(Component c, bool wake = true)
        {
            c.owner = this;
            components.Add(c);
            if (wake) StandIn.Engine.Attached(c);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            StandIn.Messages.Send(new[] { this }, methodName, value, options);
        }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object value) { BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            var all = new List<GameObject>();
            transform.Walk(t => all.Add(t.gameObject));
            StandIn.Messages.Send(all, methodName, value, options);
        }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            var all = new List<GameObject>();
            for (var t = transform; t != null; t = t.parent) all.Add(t.gameObject);
            StandIn.Messages.Send(all, methodName, value, options);
        }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var parts = name.Trim('/').Split('/');
                foreach (var go in StandIn.Engine.Live())
                    if (go.active && go.objectName == parts[0] && go.transform.parent == null)
                    {
                        var t = go.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                        if (t != null && t.gameObject.active) return t.gameObject;
                    }
                return null;
            }
            foreach (var go in StandIn.Engine.Live()) if (go.active && go.objectName == name) return go;
            return null;
        }
        /// <summary>
        /// Any tag string is accepted, and one that matches no object gives null in this stub,
        /// unlike Unity, which throws for a tag that is not defined in its tag list.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (var go in StandIn.Engine.Live()) if (go.active && go.tag == tag) return go;
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
        /// <summary>
        /// As with FindWithTag, an undefined tag gives an empty array here, where Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (var go in StandIn.Engine.Live()) if (go.active && go.tag == tag) list.Add(go);
            return list.ToArray();
        }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public NetworkView networkView { get { return GetComponent<NetworkView>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner == null ? null : owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public bool CompareTag(string t) { return owner.tag == t; }

        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
        public Component GetComponent(string type) { return owner.GetComponent(type); }
        public Component[] GetComponents(Type type) { return owner.GetComponents(type); }
        public Component GetComponentInChildren(Type type) { return owner.GetComponentInChildren(type); }
        public Component[] GetComponentsInChildren(Type type) { return owner.GetComponentsInChildren(type); }

        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName) { owner.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object value) { owner.BroadcastMessage(methodName, value); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { owner.BroadcastMessage(methodName, options); }
        public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { owner.BroadcastMessage(methodName, value, options); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { owner.SendMessageUpwards(methodName, value, options); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { owner.SendMessageUpwards(methodName, options); }

        public Rigidbody rigidbody { get { return owner.rigidbody; } }
        public Animation animation { get { return owner.animation; } }
        public Collider collider { get { return owner.collider; } }
        public Renderer renderer { get { return owner.renderer; } }
        public Camera camera { get { return owner.camera; } }
        public Light light { get { return owner.light; } }
        public AudioSource audio { get { return owner.audio; } }
        public NetworkView networkView { get { return owner.networkView; } }
        public GUIText guiText { get { return owner.guiText; } }
        public ParticleEmitter particleEmitter { get { return owner.particleEmitter; } }
    }

    public class Behaviour : Component
    {
        internal bool enabledSelf = true;
        public bool enabled
        {
            get { return enabledSelf; }
            set
            {
                if (enabledSelf == value) return;
                enabledSelf = value;
                StandIn.Engine.EnabledChanged(this);
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal List<Transform> Children() { return new List<Transform>(children); }
        internal void Walk(Action<Transform> visit)
        {
            visit(this);
            foreach (var c in Children()) c.Walk(visit);
        }
        public IEnumerator GetEnumerator() { return Children().GetEnumerator(); }

        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value, true); }
        }
        public void SetParent(Transform p, bool keepWorld)
        {
            var pos = position; var rot = rotation;
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
            // Only world position and rotation are restored when keepWorld is true; localScale is
            // left as it was, whereas Unity also adjusts the local scale so the world scale stays
            // the same.
            if (keepWorld) { position = pos; rotation = rot; }
        }
        public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public void DetachChildren() { foreach (var c in Children()) c.parent = null; }
        public bool IsChildOf(Transform p)
        {
            for (var t = this; t != null; t = t.parentT) if (t == p) return true;
            return false;
        }
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (var c in t.children) if (c.gameObject.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string path) { return Find(path); }

        public Vector3 lossyScale
        {
            get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); }
        }
        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
            set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var local = Quaternion.Inverse(rotation) * (p - position);
            var s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 TransformDirection(float x, float y, float z) { return rotation * new Vector3(x, y, z); }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

        public void Translate(Vector3 v) { Translate(v, Space.Self); }
        public void Translate(Vector3 v, Space space) { position += space == Space.Self ? TransformDirection(v) : v; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }
        public void Rotate(Vector3 euler, Space space)
        {
            var q = Quaternion.Euler(euler);
            if (space == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void Rotate(float x, float y, float z, Space space) { Rotate(new Vector3(x, y, z), space); }
        public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
        public void Rotate(Vector3 axis, float angle, Space space)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            if (space == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 target)
        {
            var d = target - position;
            if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d);
        }

        internal Component GetComponentInChildren(Type type)
        {
            Component found = null;
            // Only each GameObject's own active flag is tested, so an active child under an
            // inactive parent can still be returned, which Unity does not do for objects that are
            // inactive in the hierarchy.
            Walk(t => { if (found == null && t.gameObject.active) found = t.gameObject.GetComponent(type); });
            return found;
        }
        internal Component[] GetComponentsInChildren(Type type)
        {
            var list = new List<Component>();
            // No active check is made here, so components on inactive GameObjects are included,
            // whereas Unity's GetComponentsInChildren without includeInactive leaves them out.
            Walk(t => list.AddRange(t.gameObject.GetComponents(type)));
            return list.ToArray();
        }
    }

    [AttributeUsage(AttributeTargets.Method)] public class RPC : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
    /// <summary>
    /// The required type is dropped, so AddComponent in this stub never adds the component this
    /// attribute names, which Unity does automatically.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
}
