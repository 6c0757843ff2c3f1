// Stand-in for the Unity engine's player loop: MonoBehaviour callbacks, coroutines, Invoke,
// SendMessage dispatch, Instantiate's clone, end-of-frame destroys and level loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<StandIn.Invocation> invokes = new List<StandIn.Invocation>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            coroutines.Add(co);
            co.Step(StandIn.Phase.Start);
            return co;
        }
        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = StandIn.Messages.Method(GetType(), methodName, value == null ? 0 : 1);
            if (m == null) return null;
            var r = (IEnumerator)m.Invoke(this, StandIn.Messages.Args(m, value));
            return StartCoroutine(r);
        }
        public void StopCoroutine(string methodName) { foreach (var c in coroutines) if (c.name == methodName) c.done = true; }
        public void StopAllCoroutines() { foreach (var c in coroutines) c.done = true; }

        public void Invoke(string methodName, float time) { invokes.Add(new StandIn.Invocation(methodName, Time.time + time, -1)); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new StandIn.Invocation(methodName, Time.time + time, repeatRate));
        }
        public void CancelInvoke() { invokes.Clear(); }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
        public bool IsInvoking(string methodName) { return invokes.Any(i => i.method == methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForFixedUpdate : YieldInstruction { }
    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal string name;
        object waitingFor;
        float resumeAt;
        bool endOfFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            name = routine == null ? "" : routine.GetType().Name;
            if (routine == null) done = true; else stack.Push(routine);
        }

        bool Ready(StandIn.Phase phase)
        {
            if (endOfFrame) return phase == StandIn.Phase.EndOfFrame;
            if (phase == StandIn.Phase.EndOfFrame) return false;
            if (waitingFor is Coroutine c) return c.done;
            if (waitingFor is WWW w) return w.isDone;
            if (waitingFor is AsyncOperation op) return op.isDone;
            return Time.time >= resumeAt - 1e-5f;
        }

        internal void Step(StandIn.Phase phase)
        {
            if (done) return;
            if (phase != StandIn.Phase.Start && !Ready(phase)) return;
            waitingFor = null; endOfFrame = false; resumeAt = 0;
            while (stack.Count > 0)
            {
                if (!owner || !owner.gameObject.active) { done = true; return; }
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { done = true; StandIn.Engine.Error(e); return; }
                if (!more) { stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                // Unity resumes a coroutine after WaitForFixedUpdate once the next FixedUpdate has
                // run; this stub has no case for it, so it falls to the last branch and resumes at
                // the next frame's Update step like a yielded null.
                if (y is WaitForSeconds ws) resumeAt = Time.time + ws.seconds;
                else if (y is WaitForEndOfFrame) endOfFrame = true;
                else if (y is Coroutine || y is WWW || y is AsyncOperation) waitingFor = y;
                else resumeAt = Time.time + Time.deltaTime / 2;
                return;
            }
            done = true;
        }
    }
}

namespace StandIn
{
    public enum Phase { Start, Update, EndOfFrame }

    public class Invocation
    {
        public string method; public float at; public float repeat;
        public Invocation(string method, float at, float repeat) { this.method = method; this.at = at; this.repeat = repeat; }
    }

    /// What the engine does each frame, and the scene registry.
    public static class Engine
    {
        static readonly List<GameObject> live = new List<GameObject>();
        static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        public static Action<string> Output = Console.WriteLine;
        /// Builds the named level; set by the host.
        public static Action<int> LevelBuilder;
        public static int LevelCount = 2;
        public static int LoadedLevel;
        public static bool QuitRequested;
        public static int PendingLevel = -1;

        /// The scene's objects (prefab assets, StandIn.Prefab, are not in the scene).
        /// The scene's live objects, read as they are: a caller that may create or destroy objects
        /// while it goes through them takes a copy (ToList) first.
        public static IEnumerable<GameObject> Live() { return live.Where(g => !g.destroyed && g.assetActive == null); }
        internal static void Register(GameObject go) { live.Add(go); }

        public static void Reset()
        {
            live.Clear(); doomed.Clear();
            Time.Reset(); Input.Reset(); GUI.Reset(); PlayerPrefs.Reset();
            Network.Reset(); QuitRequested = false; PendingLevel = -1; LoadedLevel = 0;
            QualitySettings.currentLevel = QualityLevel.Good; AudioListener.volume = 1; AudioListener.pause = false;
            UnityEngine.Screen.fullScreen = UnityEngine.Screen.lockCursor = false; Application.runInBackground = false;
        }

        public static void Log(string line) { Output?.Invoke("[" + Time.frameCount + "] " + line); }
        public static void Error(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            Log("Exception: " + e.GetType().Name + ": " + e.Message + " " + FirstFrame(e));
            if (ThrowErrors) throw new Exception("game code failed", e);
        }
        /// Tests set this so a failure in the game's code fails the test.
        public static bool ThrowErrors;
        static string FirstFrame(Exception e)
        {
            var st = e.StackTrace ?? "";
            var line = st.Split('\n').FirstOrDefault(l => !l.Contains(" StandIn.") && !l.Contains("System.") && !l.Contains("CallSite.")) ?? "";
            return line.Trim();
        }

        internal static bool Runs(MonoBehaviour b) { return b && b.enabledSelf && b.gameObject.activeSelf && !b.gameObject.destroyed; }

        internal static void Attached(Component c)
        {
            if (c is MonoBehaviour b && c.gameObject.activeSelf) Wake(b);
        }
        static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Messages.Call(b, "Awake");
            }
            if (b.enabledSelf && b) Messages.Call(b, "OnEnable");
        }
        internal static void ActiveChanged(GameObject go)
        {
            foreach (var c in go.components.ToList())
            {
                if (!(c is MonoBehaviour b)) continue;
                if (go.activeSelf) Wake(b);
                else
                {
                    foreach (var co in b.coroutines) co.done = true;
                    if (b.enabledSelf && b.awoken) Messages.Call(b, "OnDisable");
                }
            }
        }
        internal static void EnabledChanged(Behaviour beh)
        {
            if (!(beh is MonoBehaviour b) || !b.gameObject.activeSelf || !b.awoken) return;
            Messages.Call(b, b.enabledSelf ? "OnEnable" : "OnDisable");
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in live.ToList())
                if (!go.destroyed && go.activeSelf)
                    foreach (var c in go.components.ToList()) if (c is MonoBehaviour b && !b.destroyed) list.Add(b);
            return list;
        }

        /// Runs one frame of the player loop.
        public static void Frame()
        {
            var all = Behaviours();
            foreach (var b in all) if (Runs(b) && !b.awoken) Wake(b);
            foreach (var b in all)
                if (Runs(b) && !b.started)
                {
                    b.started = true;
                    var r = Messages.Call(b, "Start");
                    if (r is IEnumerator e) b.StartCoroutine(e);
                }
            // Unity runs FixedUpdate on its fixed timestep, zero or more times in a frame; this
            // stub calls it exactly once per frame, followed by one physics step.
            foreach (var b in all) if (Runs(b)) Messages.Call(b, "FixedUpdate");
            Physics.Step();
            foreach (var b in all) if (Runs(b)) Messages.Call(b, "Update");
            foreach (var b in all) if (b && b.gameObject.activeSelf) RunInvokes(b);
            StepCoroutines(all, Phase.Update);
            foreach (var b in all) if (Runs(b)) Messages.Call(b, "LateUpdate");
            GUI.BeginFrame();
            // Unity calls OnGUI several times a frame, for layout, repaint and each input event;
            // this stub calls it once per frame, and only for behaviours that have started.
            foreach (var b in Behaviours()) if (Runs(b) && b.started) Messages.Call(b, "OnGUI");
            GUI.EndFrame();
            StepCoroutines(Behaviours(), Phase.EndOfFrame);
            Input.EndFrame();
            FlushDestroys();
            if (PendingLevel >= 0) { var l = PendingLevel; PendingLevel = -1; BuildLevel(l); }
            Time.Advance();
        }

        static void StepCoroutines(List<MonoBehaviour> all, Phase phase)
        {
            foreach (var b in all)
            {
                if (!b || !b.gameObject.activeSelf) continue;
                foreach (var co in b.coroutines.ToList()) co.Step(phase);
                b.coroutines.RemoveAll(c => c.done);
            }
        }

        static void RunInvokes(MonoBehaviour b)
        {
            foreach (var inv in b.invokes.ToList())
            {
                if (Time.time + 1e-5f < inv.at || !b.enabledSelf) continue;
                if (inv.repeat > 0) inv.at += inv.repeat; else b.invokes.Remove(inv);
                var m = Messages.Method(b.GetType(), inv.method, 0);
                if (m == null) continue;
                var r = Messages.Invoke(b, m, null);
                if (r is IEnumerator e) b.StartCoroutine(e);
            }
        }

        internal static void ScheduleDestroy(Object o, float t) { doomed.Add((o, Time.time + t)); }
        static void FlushDestroys()
        {
            foreach (var d in doomed.ToList())
                if (Time.time + 1e-5f >= d.at) { doomed.Remove(d); if (d.obj) DestroyNow(d.obj); }
        }
        internal static void DestroyNow(Object o)
        {
            if (o is GameObject go)
            {
                go.transform.Walk(t =>
                {
                    foreach (var c in t.gameObject.components)
                    {
                        if (c is MonoBehaviour b && b.awoken && t.gameObject.activeSelf)
                        {
                            if (b.enabledSelf) Messages.Call(b, "OnDisable");
                            Messages.Call(b, "OnDestroy");
                        }
                        c.destroyed = true;
                    }
                    t.gameObject.destroyed = true;
                });
                if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
                live.RemoveAll(g => g.destroyed);
            }
            else if (o is Transform tr) DestroyNow(tr.gameObject);
            else if (o is Component c)
            {
                // Destroying an enabled MonoBehaviour in Unity calls OnDisable before OnDestroy;
                // here a component destroyed on its own gets only OnDestroy.
                if (c is MonoBehaviour b && b.awoken) Messages.Call(b, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        /// Application.LoadLevel: the level is built after this frame.
        internal static void RequestLevel(int level) { PendingLevel = level; }
        public static void BuildLevel(int level)
        {
            foreach (var go in live.ToList())
                if (!go.destroyed && go.transform.parentT == null && !go.keepOnLoad) DestroyNow(go);
            LoadedLevel = level;
            Log("Loading level " + level);
            LevelBuilder?.Invoke(level);
            foreach (var go in live.ToList())
                if (go.activeSelf)
                    foreach (var c in go.components.ToList()) if (c is MonoBehaviour b && !b.destroyed) Messages.Call(b, "OnLevelWasLoaded", level);
        }
    }

    /// Finds classes by name: the game's (global namespace) first, then the stand-in's.
    public static class TypeFinder
    {
        static readonly Dictionary<string, Type> cache = new Dictionary<string, Type>();
        public static Type Find(string name)
        {
            if (cache.TryGetValue(name, out var t)) return t;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                foreach (var ty in types)
                    if (ty.Name == name && typeof(Component).IsAssignableFrom(ty) && !ty.IsNested)
                        if (t == null || ty.Namespace == null) t = ty;
            }
            if (t != null) cache[name] = t;
            return t;
        }
    }

    /// Prefab assets, which the host builds in code: kept out of the scene (inactive, so they get no
    /// callbacks and Find does not see them); Instantiate gives each cloned object the active flag
    /// it was kept with, as a clone of a prefab asset comes out active.
    public static class Prefab
    {
        /// Makes a new object (before its components are added) part of a prefab asset.
        public static GameObject Keep(GameObject go, bool activeInClone = true)
        {
            go.assetActive = activeInClone;
            go.active = false;
            return go;
        }
    }

    /// SendMessage and callbacks by reflection: 0 or 1 argument, numbers converted to the
    /// parameter type, a method returning IEnumerator started as a coroutine.
    public static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new();
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static MethodInfo Method(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (methods.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
            {
                var found = t.GetMethods(All | BindingFlags.DeclaredOnly).Where(x => x.Name == name && !x.IsGenericMethod).ToList();
                m = found.FirstOrDefault(x => x.GetParameters().Length == argCount)
                    ?? found.FirstOrDefault(x => x.GetParameters().Length <= 1);
            }
            methods[key] = m;
            return m;
        }

        internal static object[] Args(MethodInfo m, object value)
        {
            var ps = m.GetParameters();
            if (ps.Length == 0) return null;
            var pt = ps[0].ParameterType;
            if (value != null && !pt.IsInstanceOfType(value) && value is IConvertible && (pt.IsPrimitive || pt == typeof(string)))
                value = Convert.ChangeType(value, pt, System.Globalization.CultureInfo.InvariantCulture);
            if (value == null && pt.IsValueType) value = Activator.CreateInstance(pt);
            return new[] { value };
        }

        public static object Invoke(MonoBehaviour b, MethodInfo m, object value)
        {
            try { return m.Invoke(b, Args(m, value)); }
            catch (Exception e) { Engine.Error(e); return null; }
        }

        internal static object Call(MonoBehaviour b, string name, object value = null)
        {
            var m = Method(b.GetType(), name, value == null ? 0 : 1);
            // The engine's own classes get no callbacks; the standard-asset stand-ins (global namespace) do.
            if (m == null || (m.DeclaringType.Assembly == typeof(Engine).Assembly && m.DeclaringType.Namespace != null)) return null;
            return Invoke(b, m, value);
        }

        internal static void Send(IEnumerable<GameObject> targets, string name, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var go in targets.ToList())
            {
                if (!go || !go.activeSelf) continue;
                foreach (var c in go.components.ToList())
                {
                    if (!(c is MonoBehaviour b) || !b) continue;
                    var m = Method(b.GetType(), name, value == null ? 0 : 1);
                    if (m == null) continue;
                    received = true;
                    var r = Invoke(b, m, value);
                    if (r is IEnumerator e) b.StartCoroutine(e);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogWarning("SendMessage " + name + " has no receiver!");
        }
    }

    /// Instantiate: deep-clones a hierarchy with its components and field values; references
    /// inside the clone point into the clone.
    public static class Cloner
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            if (!(original is GameObject) && !(original is Component))
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>());
                copy.objectName = original.objectName + "(Clone)";
                return copy;
            }
            var rootGo = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component src, Component dst)>();
            var newRoot = CloneTree(rootGo.transform, null, map, pairs);
            newRoot.gameObject.objectName = rootGo.objectName + "(Clone)";
            foreach (var (src, dst) in pairs) CopyFields(src, dst, map);
            newRoot.parentT = null;
            newRoot.Walk(t => { var g = t.gameObject; if (g.assetActive.HasValue) g.activeSelf = g.assetActive.Value; g.assetActive = null; });
            if (position.HasValue) newRoot.localPosition = position.Value;
            if (rotation.HasValue) newRoot.localRotation = rotation.Value;
            if (!position.HasValue && rootGo.transform.parentT == null) newRoot.localPosition = rootGo.transform.localPosition;
            newRoot.Walk(t => { foreach (var c in t.gameObject.components.ToList()) if (t.gameObject.activeSelf) Engine.Attached(c); });
            return map[original];
        }

        static Transform CloneTree(Transform src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var sg = src.gameObject;
            var go = (GameObject)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(GameObject));
            InitGameObject(go, sg);
            map[sg] = go;
            foreach (var c in sg.components)
            {
                if (c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(nc, false);
                map[c] = nc;
                pairs.Add((c, nc));
            }
            var t = go.transform;
            t.parentT = parent;
            if (parent != null) parent.children.Add(t);
            foreach (var child in src.children) CloneTree(child, t, map, pairs);
            return t;
        }

        static void InitGameObject(GameObject go, GameObject src)
        {
            foreach (var f in typeof(GameObject).GetFields(All))
            {
                if (f.FieldType == typeof(List<Component>)) f.SetValue(go, new List<Component>());
                else f.SetValue(go, f.GetValue(src));
            }
            foreach (var f in typeof(Object).GetFields(All)) f.SetValue(go, f.GetValue(src));
            go.keepOnLoad = false;
            Engine.Register(go);
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                bool stub = t.Assembly == typeof(Engine).Assembly;
                if (stub && (t == typeof(Component) || t == typeof(MonoBehaviour))) continue;
                foreach (var f in t.GetFields(All))
                {
                    if (f.IsInitOnly && f.FieldType.IsGenericType) continue;
                    if (t == typeof(Transform) && (f.Name == "parentT" || f.Name == "children")) continue;
                    if (!stub && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.IsNotSerialized) continue;
                    var v = Remap(f.GetValue(src), f.FieldType, map, stub);
                    if (v != Keep) f.SetValue(dst, v);
                }
            }
        }

        static readonly object Keep = new object();

        static object Remap(object v, Type declared, Dictionary<Object, Object> map, bool stub)
        {
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is System.Array arr && !declared.IsValueType)
            {
                var copy = System.Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(Remap(arr.GetValue(i), arr.GetType().GetElementType(), map, stub), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in list) copy.Add(Remap(e, typeof(object), map, stub));
                return copy;
            }
            if (v == null || v is string || v.GetType().IsValueType || v is Delegate || stub) return v;
            if (v.GetType().IsSerializable && v.GetType().Assembly != typeof(object).Assembly && !(v is IEnumerable))
            {
                var copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(v.GetType());
                foreach (var f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    var fv = Remap(f.GetValue(v), f.FieldType, map, stub);
                    f.SetValue(copy, fv == Keep ? null : fv);
                }
                return copy;
            }
            return Keep;
        }
    }
}
