// The engine's frame loop (not a Unity type): keeps the scene's objects, finds the scripts'
// messages by reflection (any access modifier), and runs one frame at a time for EngineHost:
// pending level load, Start, Update, coroutines, Invoke, animations, LateUpdate, queued
// UnitySendMessage calls, then the destroys due at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Loop
    {
        internal sealed class Call { public MonoBehaviour owner; public string method; public float due, rate; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Component> ticked = new List<Component>();   // Animation, BoxCollider
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Call> invokes = new List<Call>();
        static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static readonly Queue<(string obj, string method, string arg)> posted = new Queue<(string, string, string)>();
        internal static int defer;            // > 0 while a scene or a copy is built: Awake/OnEnable wait
        internal static string pendingLevel;
        internal static AsyncOperation pendingOp;
        internal static string loadedLevel = "";

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            else if (c is Animation || c is BoxCollider || c is ParticleSystem) ticked.Add(c);
        }

        // Brings a behaviour's Awake/OnEnable/OnDisable in line with its object's active state.
        internal static void Sync(MonoBehaviour mb)
        {
            if (mb.destroyed || defer > 0) return;
            bool active = mb.gameObject.activeInHierarchy;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                Message(mb, "Awake");
                if (mb.destroyed) return;
                active = mb.gameObject.activeInHierarchy;
            }
            bool want = active && mb.enabled;
            if (want && !mb.live) { mb.live = true; Message(mb, "OnEnable"); }
            else if (!want && mb.live) { mb.live = false; Message(mb, "OnDisable"); }
            if (!active) StopRoutines(mb);
        }
        internal static void SyncTree(GameObject go)
        {
            if (defer > 0) return;
            foreach (var g in go.Tree(true).ToArray())
                foreach (var mb in g.comps.OfType<MonoBehaviour>().ToArray()) Sync(mb);
        }

        // ---- reflection ----
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        static MethodInfo[] Methods(Type t, string name)
        {
            if (!methods.TryGetValue((t, name), out var r))
            {
                var list = new List<MethodInfo>();
                for (var b = t; b != null && b != typeof(MonoBehaviour); b = b.BaseType)
                    list.AddRange(b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod && !list.Any(o => Same(o, m))));
                methods[(t, name)] = r = list.ToArray();
            }
            return r;
        }
        static bool Same(MethodInfo a, MethodInfo b) =>
            a.GetParameters().Select(p => p.ParameterType).SequenceEqual(b.GetParameters().Select(p => p.ParameterType));
        internal static object Invoke(MonoBehaviour mb, string name, object value, out bool found)
        {
            var ms = Methods(mb.GetType(), name);
            var m = ms.FirstOrDefault(x => x.GetParameters().Length == (value == null ? 0 : 1) && Fits(x, value))
                    ?? ms.FirstOrDefault(x => Fits(x, value));
            found = m != null;
            if (m == null) return null;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return null;
        }
        static bool Fits(MethodInfo m, object value)
        {
            var ps = m.GetParameters();
            return ps.Length == 0 || value == null || ps[0].ParameterType.IsInstanceOfType(value);
        }
        // Calls a message; a message written as a coroutine (IEnumerator Start) is started as one.
        internal static bool Message(MonoBehaviour mb, string name, object value = null)
        {
            var r = Invoke(mb, name, value, out bool found);
            // In this stub any message that returns an IEnumerator runs as a coroutine, Awake and
            // Update included. Unity does this for Start and some event messages, but not for
            // Awake or Update.
            if (r is IEnumerator e && !mb.destroyed) Start(mb, e, null);
            return found;
        }
        internal static bool Send(GameObject go, string name, object value)
        {
            if (!go.activeInHierarchy) return false;
            bool any = false;
            foreach (var mb in go.comps.OfType<MonoBehaviour>().ToArray())
                if (!mb.destroyed) any |= Message(mb, name, value);
            return any;
        }
        internal static Type FindType(string name)
        {
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] ts;
                try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(t => t != null).ToArray(); }
                var t = ts.FirstOrDefault(x => (x.Name == name || x.FullName == name) && typeof(Component).IsAssignableFrom(x));
                if (t != null) return t;
            }
            return null;
        }
        internal static bool IsNamed(Type t, string name)
        {
            for (; t != null; t = t.BaseType) if (t.Name == name || t.FullName == name) return true;
            return false;
        }

        // ---- coroutines ----
        internal static Coroutine Start(MonoBehaviour mb, IEnumerator routine, string method)
        {
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb, method = method };
            co.stack.Push(routine);
            Step(co);
            if (!co.done) routines.Add(co);
            return co;
        }
        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                var e = co.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); co.done = true; return; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                if (e.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = e.Current;
                co.frame = Time.frameCount;
                if (co.wait is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                return;
            }
        }
        static bool Ready(Coroutine co)
        {
            switch (co.wait)
            {
                case WaitForSeconds _: return Time.time >= co.resumeAt;
                case WWW w: return w.Wait();
                case AsyncOperation a: return a.isDone;
                case Coroutine c: return c.done;
                default: return co.frame < Time.frameCount;
            }
        }
        internal static void StopRoutines(MonoBehaviour mb)
        {
            foreach (var c in routines) if (c.owner == mb) c.done = true;
        }

        // ---- destroy ----
        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            doomed.Add((obj, Time.time + Math.Max(0, t)));
        }
        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (var k in go.transform.kids.ToArray()) DestroyNow(k.gameObject);
                foreach (var c in go.comps.ToArray()) Gone(c);
                go.destroyed = true;
                go.transform.p?.kids.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
                c.gameObject.comps.Remove(c);
                Gone(c);
            }
            else obj.destroyed = true;
        }
        static void Gone(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.live) { mb.live = false; Message(mb, "OnDisable"); }
                if (mb.awoken) Message(mb, "OnDestroy");
                StopRoutines(mb);
                invokes.RemoveAll(i => i.owner == mb);
                behaviours.Remove(mb);
            }
            else ticked.Remove(c);
            c.destroyed = true;
        }

        // ---- levels and messages from outside ----
        internal static void LoadLevel(string name)
        {
            foreach (var go in objects.Where(g => g.transform.parent == null && !g.keep && !g.prefab).ToArray()) DestroyNow(go);
            loadedLevel = name;
            if (!EngineHost.Scenes.TryGetValue(name, out var build))
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            defer++;
            try { build(); }
            finally { defer--; }
            foreach (var go in objects.Where(g => g.transform.parent == null).ToArray()) SyncTree(go);
        }
        internal static void Post(string obj, string method, string arg) => posted.Enqueue((obj, method, arg));
        internal static void Deliver(string obj, string method, string arg)
        {
            var go = GameObject.Find(obj);
            if (go == null) Debug.LogError("UnitySendMessage: object " + obj + " not found");
            else go.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
        }

        internal static void Frame()
        {
            Time.Advance(EngineHost.FrameTime);
            if (pendingLevel != null)
            {
                var name = pendingLevel; var op = pendingOp;
                pendingLevel = null; pendingOp = null;
                LoadLevel(name);
                if (op != null) op.isDone = true;
            }
            foreach (var mb in behaviours.ToArray())
                if (mb.live && !mb.started && !mb.destroyed) { mb.started = true; Message(mb, "Start"); }
            // Frame sends no FixedUpdate in this stub; Unity sends FixedUpdate at its fixed time
            // step, zero or more times per frame.
            foreach (var mb in behaviours.ToArray())
                if (mb.live && mb.started && !mb.destroyed) Message(mb, "Update");
            foreach (var co in routines.ToArray())
            {
                if (!co.done && co.owner.destroyed) co.done = true;
                if (!co.done && Ready(co)) Step(co);
            }
            routines.RemoveAll(c => c.done);
            foreach (var call in invokes.ToArray())
            {
                // Unity keeps calling invokes of inactive objects; only destroying or CancelInvoke stop them.
                if (Time.time < call.due || !invokes.Contains(call)) continue;
                if (call.rate > 0) call.due += call.rate; else invokes.Remove(call);
                // A method that is not found is skipped silently in this stub; Unity logs an error
                // that the invoked method couldn't be called.
                if (!call.owner.destroyed) Invoke(call.owner, call.method, null, out _);
            }
            foreach (var a in ticked.OfType<Animation>().ToArray()) a.Tick(Time.deltaTime);
            foreach (var p in ticked.OfType<ParticleSystem>().ToArray()) p.Tick();
            foreach (var mb in behaviours.ToArray())
                if (mb.live && mb.started && !mb.destroyed) Message(mb, "LateUpdate");
            while (posted.Count > 0) { var p = posted.Dequeue(); Deliver(p.obj, p.method, p.arg); }
            foreach (var d in doomed.ToArray())
                if (d.at <= Time.time) { doomed.Remove(d); DestroyNow(d.obj); }
            if (Application.quitRequested && !EngineHost.HasQuit) EngineHost.Quit();
            Input.EndFrame();
        }

        internal static void Reset()
        {
            defer = 0;
            foreach (var go in objects.Where(g => g.transform.parent == null).ToArray()) DestroyNow(go);
            objects.Clear(); behaviours.Clear(); ticked.Clear(); routines.Clear(); invokes.Clear(); doomed.Clear(); posted.Clear();
            pendingLevel = null; pendingOp = null; loadedLevel = "";
        }
    }
}
