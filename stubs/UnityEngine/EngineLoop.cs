// Stand-in for Unity's player loop: the scene list, Awake/OnEnable/Start/Update/FixedUpdate/LateUpdate/OnDisable/OnDestroy,
// coroutines, Invoke, SendMessage by reflection, Instantiate, Destroy and LoadLevel. The host calls BeginLoad/EndLoad
// around the scene it builds and Frame(dt) once a frame; time is simulated, never slept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public static readonly List<GameObject> Scene = new List<GameObject>();
        public static Action<string> SceneBuilder;
        public static bool QuitRequested;
        // The app is started again (tests start phones one after another in one process): plug-ins forget their session.
        public static event Action Restarted;
        static readonly List<Behaviour> all = new List<Behaviour>();
        static readonly HashSet<Component> awoken = new HashSet<Component>();
        static readonly HashSet<Behaviour> started = new HashSet<Behaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        static bool loading;
        static int suspended;
        static string pendingLevel;
        static float fixedAccumulator;

        class InvokeEntry { public MonoBehaviour owner; public string method; public float at, rate; }

        // ---- scene building -------------------------------------------------------------------------------------
        public static void BeginLoad() => loading = true;
        public static void EndLoad()
        {
            loading = false;
            foreach (var g in Scene.ToList())
                if (g.activeInHierarchy && !g.destroyed)
                    foreach (var c in g.components.ToList()) Wake(c);
        }
        // Takes a template out of the scene: like a prefab asset it is never awake and only Instantiate copies it.
        public static GameObject MakePrefab(GameObject g)
        {
            foreach (var d in GameObject.Hierarchy(g))
            {
                d.inScene = false;
                Scene.Remove(d);
                all.RemoveAll(b => b.go == d);
            }
            return g;
        }
        public static void LoadLevel(string name) => pendingLevel = name;
        public static void Reset()
        {
            foreach (var g in Scene.ToList())
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
            Scene.Clear(); all.Clear(); awoken.Clear(); started.Clear(); coroutines.Clear(); invokes.Clear();
            doomed.Clear(); kept.Clear(); pendingLevel = null; Debug.ExceptionCount = Debug.ErrorCount = 0; QuitRequested = false; fixedAccumulator = 0; loading = false; suspended = 0;
            Restarted?.Invoke();
        }

        internal static void Register(GameObject g)
        {
            g.inScene = true;
            Scene.Add(g);
        }
        internal static void ComponentAdded(Component c)
        {
            if (!c.go.inScene) return;
            if (c is Behaviour b) all.Add(b);
            if (!loading && suspended == 0 && c.go.activeInHierarchy) Wake(c);
        }
        static void Wake(Component c)
        {
            if (c.destroyed) return;
            if (awoken.Add(c)) CallLifecycle(c, "Awake");
            if (c is Behaviour b && b.enabled && !c.destroyed) CallLifecycle(c, "OnEnable");
        }
        internal static void ActiveChanged(GameObject g, bool before)
        {
            if (!g.inScene || loading || suspended > 0) return;
            bool after = g.activeInHierarchy;
            if (before != after) Flip(g, after);
        }
        static void Flip(GameObject g, bool nowActive)
        {
            foreach (var c in g.components.ToList())
            {
                if (nowActive) Wake(c);
                else
                {
                    if (c is Behaviour b && b.enabled) CallLifecycle(c, "OnDisable");
                    foreach (var co in coroutines.Where(x => x.owner == c)) co.done = true;
                }
            }
            foreach (Transform t in g.transform.Children.ToList())
                if (t.gameObject.activeFlag) Flip(t.gameObject, nowActive);
        }
        internal static void EnabledChanged(Behaviour b)
        {
            if (loading || suspended > 0 || b.go == null || !b.go.inScene || !b.go.activeInHierarchy) return;
            if (b.enabled) { if (awoken.Add(b)) CallLifecycle(b, "Awake"); CallLifecycle(b, "OnEnable"); }
            else CallLifecycle(b, "OnDisable");
        }
        public static void KeepOnLoad(Object o)
        {
            var g = o as GameObject ?? (o as Component)?.gameObject;
            if (g != null) kept.Add(g.transform.root.gameObject);
        }

        // ---- the frame --------------------------------------------------------------------------------------------
        public static void Frame(float dt)
        {
            Time.Advance(dt);
            Input.BeginFrame();
            RunStarts();
            fixedAccumulator += Time.deltaTime;
            // Unlike Unity's maximumDeltaTime, nothing caps this loop, so one long dt runs every
            // fixed step it holds. For example, a dt of 1 second at a fixedDeltaTime of 0.02 runs
            // 50 FixedUpdates in one frame.
            while (Time.timeScale > 0 && fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                CallAll("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                Resume(c => c.wait is WaitForFixedUpdate);
                Time.inFixedStep = false;
            }
            RunStarts();
            CallAll("Update");
            Resume(ReadyInUpdate);
            RunInvokes();
            CallAll("LateUpdate");
            // Only OnBecameVisible is sent, while Unity also sends OnBecameInvisible when a
            // renderer leaves view. Only the first Renderer on each scene object is checked.
            foreach (var r in Scene.Select(g => g.GetComponent<Renderer>()).Where(r => r != null && r.isVisible != r.wasVisible).ToList())
            {
                r.wasVisible = r.isVisible;
                if (r.isVisible) r.gameObject.SendMessage("OnBecameVisible", SendMessageOptions.DontRequireReceiver);   // came into view
            }
            // OnGUI runs once a frame here, while Unity calls it at least twice a frame (layout
            // and repaint) and again for each input event.
            CallAll("OnGUI");
            Resume(c => c.wait is WaitForEndOfFrame);
            foreach (var d in doomed.Where(d => d.Value <= Time.time).ToList())
            {
                doomed.Remove(d);
                DestroyNow(d.Key);
            }
            PlayerPrefs.Flush();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                foreach (var g in Scene.Where(g => g.transform.parent == null && !kept.Contains(g)).ToList()) DestroyNow(g);
                Application.loadedLevelName = level;
                Time.timeSinceLevelLoad = 0;
                SceneBuilder?.Invoke(level);
            }
        }

        static void RunStarts()
        {
            foreach (var b in all.ToList())
                if (!started.Contains(b) && !b.destroyed && awoken.Contains(b) && b.isActiveAndEnabled)
                {
                    started.Add(b);
                    var r = CallLifecycle(b, "Start");
                    if (r is IEnumerator e && b is MonoBehaviour m) StartCoroutine(m, e, null);
                }
        }
        static readonly string[] phases = { "FixedUpdate", "Update", "LateUpdate", "OnGUI" };
        static readonly Dictionary<Type, MethodInfo[]> perFrame = new Dictionary<Type, MethodInfo[]>();
        static void CallAll(string name)
        {
            int phase = Array.IndexOf(phases, name);
            foreach (var b in all.ToList())
            {
                if (!perFrame.TryGetValue(b.GetType(), out var ms))
                    perFrame[b.GetType()] = ms = phases.Select(p => FindMethod(b.GetType(), p, false)).Select(m => m != null && m.GetParameters().Length == 0 ? m : null).ToArray();
                if (ms[phase] != null && started.Contains(b) && !b.destroyed && b.isActiveAndEnabled) Call(b, ms[phase], null, false);
            }
        }
        internal static object CallLifecycle(Component c, string name)
        {
            var m = FindMethod(c.GetType(), name, false);
            if (m == null || m.GetParameters().Length > 0) return null;
            return Call(c, m, null, false);
        }
        // Unity's OnApplicationQuit / OnApplicationPause reach every active behaviour.
        public static void Broadcast(string name, object value)
        {
            foreach (var b in all.ToList())
                if (!b.destroyed && b.go.activeInHierarchy)
                {
                    var m = FindMethod(b.GetType(), name, value != null);
                    if (m != null) Call(b, m, value, value != null);
                }
        }

        // ---- reflection and messages --------------------------------------------------------------------------------
        internal static MethodInfo FindMethod(Type t, string name, bool hasArg)
        {
            var key = (t, name, hasArg);
            if (methods.TryGetValue(key, out var found)) return found;
            MethodInfo best = null;
            for (Type k = t; k != null && k != typeof(MonoBehaviour) && k != typeof(object); k = k.BaseType)
            {
                var ms = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1).ToList();
                best = ms.FirstOrDefault(m => m.GetParameters().Length == (hasArg ? 1 : 0)) ?? ms.FirstOrDefault(m => m.GetParameters().Length == 0);
                if (best != null) break;
            }
            methods[key] = best;
            return best;
        }
        internal static object Call(object target, MethodInfo m, object value, bool hasArg)
        {
            var ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                if (!hasArg)
                {
                    Debug.LogError("Failed to call function " + m.Name + " of class " + target.GetType().Name + "\nCalling function " + m.Name + " with no parameters but the function requires 1.");
                    return null;
                }
                object v = value;
                Type pt = ps[0].ParameterType;
                if (v != null && !pt.IsInstanceOfType(v))
                {
                    try { v = Convert.ChangeType(v, pt, System.Globalization.CultureInfo.InvariantCulture); }
                    catch (Exception) { Debug.LogError("Failed to call function " + m.Name + " of class " + target.GetType().Name + ": the argument is a " + v.GetType().Name); return null; }
                }
                args = new[] { v };
            }
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }
        internal static bool Send(GameObject g, string name, object value, bool hasArg, SendMessageOptions options)
        {
            bool found = false;
            if (g != null && g.activeInHierarchy)
                foreach (var c in g.components.OfType<MonoBehaviour>().ToList())
                {
                    var m = FindMethod(c.GetType(), name, hasArg);
                    if (m == null || c.destroyed) continue;
                    found = true;
                    if (Call(c, m, value, hasArg) is IEnumerator e) StartCoroutine(c, e, null);
                }
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
            return found;
        }
        public static Type FindType(string name) =>
            AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
                .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));

        // ---- coroutines ------------------------------------------------------------------------------------------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (owner.go == null || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, method = method };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }
        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.done = true; return; }
                if (c.done) return;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = y is WaitForSeconds w ? (object)(Time.time + w.seconds) : y;
                c.readyFrame = Time.frameCount + 1;
                return;
            }
        }
        static bool ReadyInUpdate(Coroutine c)
        {
            switch (c.wait)
            {
                case float until: return Time.time >= until;
                case WaitForFixedUpdate _: return false;
                case WaitForEndOfFrame _: return false;
                case WWW www: return www.WaitDone();
                case Coroutine other: return other.done;
                default: return Time.frameCount >= c.readyFrame;
            }
        }
        static void Resume(Func<Coroutine, bool> ready)
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
                if (ready(c)) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }
        internal static void StopCoroutines(MonoBehaviour owner, string method)
        {
            foreach (var c in coroutines.Where(c => c.owner == owner && (method == null || c.method == method))) c.done = true;
        }

        // ---- Invoke --------------------------------------------------------------------------------------------
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate) =>
            invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.time + time, rate = rate });
        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        static void RunInvokes()
        {
            foreach (var i in invokes.OrderBy(i => i.at).ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (!i.owner.go.activeInHierarchy || Time.time < i.at) continue;
                if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
                var m = FindMethod(i.owner.GetType(), i.method, false);
                if (m == null || m.GetParameters().Length > 0)
                    Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                else Call(i.owner, m, null, false);
            }
        }

        // ---- destroy and instantiate -------------------------------------------------------------------------------
        internal static void Destroy(Object o, float t)
        {
            if (o != null) doomed.Add(new KeyValuePair<Object, float>(o, Time.time + t));
        }
        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            if (o is Transform tr) o = tr.gameObject;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.Children.ToList()) DestroyNow(child.gameObject);
                bool active = g.activeInHierarchy && g.inScene;
                foreach (var c in g.components.ToList()) Unhook(c, active);
                g.destroyed = true;
                g.transform.parent?.Children.Remove(g.transform);
                Scene.Remove(g);
                kept.Remove(g);
            }
            else if (o is Component c)
            {
                Unhook(c, c.go.activeInHierarchy && c.go.inScene);
                c.go.components.Remove(c);
            }
            else o.destroyed = true;
        }
        static void Unhook(Component c, bool active)
        {
            if (c.destroyed) return;
            if (active && c is Behaviour b && b.enabled && awoken.Contains(c)) CallLifecycle(c, "OnDisable");
            if (awoken.Contains(c)) CallLifecycle(c, "OnDestroy");
            c.destroyed = true;
            if (c is Behaviour bh) { all.Remove(bh); started.Remove(bh); }
            awoken.Remove(c);
            foreach (var co in coroutines.Where(x => x.owner == c)) co.done = true;
            invokes.RemoveAll(i => i.owner == c);
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return original.Copy();
            var map = new Dictionary<Object, Object>();
            suspended++;
            GameObject copy;
            try
            {
                copy = CopyTree(source, null, map);
                foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                    Remap(pair.Value, map);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            }
            finally { suspended--; }
            copy.name = source.name + "(Clone)";
            foreach (var g in GameObject.Hierarchy(copy).ToList())
                foreach (var c in g.components.ToList()) ComponentAdded(c);
            return map[original];
        }
        static GameObject CopyTree(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var n = new GameObject(g.name) { tag = g.tag, layer = g.layer };
            n.activeFlag = g.activeFlag;
            if (parent != null) n.transform.SetParent(parent, false);
            n.transform.localPosition = g.transform.localPosition;
            n.transform.localRotation = g.transform.localRotation;
            n.transform.localScale = g.transform.localScale;
            map[g] = n;
            map[g.transform] = n.transform;
            foreach (var c in g.components.Where(c => !(c is Transform)))
            {
                var cc = (Component)c.Copy();
                n.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform t in g.transform.Children) CopyTree(t.gameObject, n.transform, map);
            return n;
        }
        /// <summary>
        /// Only fields that hold an Object directly, and arrays, are pointed at the copies. A List
        /// or a nested class still refers into the original tree, while Unity's Instantiate
        /// redirects every serialized reference inside the copied hierarchy.
        /// </summary>
        static void Remap(Object copy, Dictionary<Object, Object> map)
        {
            for (Type t = copy.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(copy);
                    if (v is Object o && map.TryGetValue(o, out var r)) f.SetValue(copy, r);
                    else if (v is Array a && !f.IsInitOnly)
                    {
                        var na = (Array)a.Clone();
                        for (int i = 0; i < na.Length; i++)
                            if (na.GetValue(i) is Object e && map.TryGetValue(e, out var re)) na.SetValue(re, i);
                        f.SetValue(copy, na);
                    }
                }
        }
    }
}
