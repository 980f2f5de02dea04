// Stand-in for Unity: the player loop (life cycle, frames, coroutines, Invoke, tweens, simulated time), plus
// UnityEngine.Time, Debug and Application. Engine itself is not Unity: it is the driver the console and tests use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        internal const float DeltaTime = 0.02f;
        const double Eps = 1e-5;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<DG.Tweening.Tween> tweens = new List<DG.Tweening.Tween>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int frameCount;
        internal static double time;

        /// <summary>Every Debug line since the last Reset (errors start with "error: ", warnings with "warning: ").</summary>
        public static List<string> Log { get; } = new List<string>();
        static List<string> capture;   // output of the running console command

        /// <summary>One frame: pending Starts, Updates, then due coroutines, due invokes, tweens.</summary>
        public static void Frame()
        {
            frameCount++;
            time = frameCount * (double)DeltaTime;
            RunStarts();
            foreach (var mb in behaviours.ToArray())
                if (mb.on && mb.started && !mb.destroyed) Call(mb, "Update");
            foreach (var co in coroutines.ToArray())
            {
                if (co.done || co.owner.destroyed) { co.done = true; continue; }
                if (co.steppedFrame == frameCount) continue;   // already went on this frame
                bool due = co.mode == 2 ? co.waitFor.done : co.mode == 1 ? time >= co.resumeTime - Eps : frameCount >= co.resumeFrame;
                if (due) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var iv in invokes.ToArray())
            {
                if (time < iv.due - Eps || !invokes.Remove(iv) || !iv.target) continue;
                if (FindMethod(iv.target.GetType(), iv.method) == null)
                    Debug.LogError("Trying to Invoke method: " + iv.target.GetType().Name + "." + iv.method + " couldn't be called.");
                else Call(iv.target, iv.method);
            }
            foreach (var tw in tweens.ToArray())
            {
                if (!tweens.Contains(tw) || tw.createdFrame == frameCount) continue;   // new tweens start next frame
                if (!tw.target) { tweens.Remove(tw); continue; }
                bool finished;
                try { finished = tw.Advance(DeltaTime); }
                catch (Exception e) { LogException(e); finished = true; }
                if (!finished) continue;
                tweens.Remove(tw);
                if (tw.onComplete != null)
                {
                    try { tw.onComplete(); } catch (Exception e) { LogException(e); }
                }
            }
        }

        /// <summary>Runs frames until this much simulated time has passed.</summary>
        public static void Wait(float seconds)
        {
            double end = time + seconds;
            while (time < end - Eps) Frame();
        }

        /// <summary>Destroys every scene object (OnDisable/OnDestroy), clears coroutines, invokes, tweens, pending Starts,
        /// the Log, and resets time and frame count. Prefabs and other Resources stay cached.</summary>
        public static void Reset()
        {
            foreach (var g in roots.ToArray()) Destroy(g);
            roots.Clear(); pendingStart.Clear(); behaviours.Clear(); coroutines.Clear();
            invokes.Clear(); tweens.Clear(); Log.Clear();
            shown = 0; time = 0; frameCount = 0;
        }

        static void RunStarts()
        {
            bool progress = true;
            while (progress)
            {
                progress = false;
                foreach (var mb in pendingStart.ToArray())
                {
                    if (mb.destroyed) { pendingStart.Remove(mb); continue; }
                    if (!mb.on) continue;   // waits while inactive
                    pendingStart.Remove(mb);
                    mb.started = true;
                    progress = true;
                    Call(mb, "Start");
                }
            }
        }

        // ---- activation -------------------------------------------------------------------------------------------

        static void PostOrder(GameObject g, List<GameObject> list)
        {
            foreach (var ch in g.rt.children.ToArray()) PostOrder(ch.go, list);
            list.Add(g);
        }

        // recomputes "active in the scene" for a subtree and runs Awake/OnEnable/OnDisable, children before parents
        internal static void Refresh(GameObject g)
        {
            var list = new List<GameObject>();
            PostOrder(g, list);
            bool inScene = g.InScene;
            foreach (var x in list) x.live = inScene && !x.destroyed && x.ChainActive;
            foreach (var x in list)
                foreach (var c in x.comps.ToArray())
                    if (c is MonoBehaviour mb) Sync(mb);
        }

        // brings one behaviour in line with its object's state
        internal static void Sync(MonoBehaviour mb)
        {
            var g = mb.go;
            if (mb.destroyed || g == null) return;
            if (g.live && !mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            bool want = g.live && mb.enabled && !mb.destroyed;
            if (want && !mb.on)
            {
                mb.on = true;
                if (!mb.registered) { mb.registered = true; behaviours.Add(mb); }
                if (!mb.started && !mb.queued) { mb.queued = true; pendingStart.Add(mb); }
                Call(mb, "OnEnable");
            }
            else if (!want && mb.on)
            {
                mb.on = false;
                if (!g.live) StopCoroutines(mb, null);
                Call(mb, "OnDisable");
            }
        }

        internal static void Place(GameObject g, Transform parent)
        {
            if (parent != null) { g.rt.parentT = parent; parent.children.Add(g.rt); }
            else roots.Add(g);
            Refresh(g);
        }

        internal static void Reparent(Transform t, Transform p)
        {
            if (p == t.parentT) return;
            for (var x = p; x != null; x = x.parentT)
                if (x == t) { Debug.LogError("Cannot make " + t.name + " a child of its own child " + p.name); return; }
            if (t.parentT != null) t.parentT.children.Remove(t); else roots.Remove(t.go);
            t.parentT = p;
            if (p != null) p.children.Add(t); else if (!t.go.asset) roots.Add(t.go);
            Refresh(t.go);
        }

        internal static void Destroy(Object o)
        {
            if (!o) return;
            if (o is GameObject g) { if (!g.asset) DestroyObject(g); return; }
            if (o is Transform) { Debug.LogError("Can't destroy Transform component of '" + o.name + "'. Destroy the GameObject instead."); return; }
            if (o is Component c)
            {
                if (c.go.asset) return;
                if (c is MonoBehaviour mb) Kill(mb);
                c.go.comps.Remove(c);
                c.destroyed = true;
                return;
            }
            o.destroyed = true;
        }

        static void DestroyObject(GameObject g)
        {
            if (g.dying) return;
            var list = new List<GameObject>();
            PostOrder(g, list);
            foreach (var x in list) x.dying = true;
            foreach (var x in list)
                foreach (var c in x.comps.ToArray())
                    if (c is MonoBehaviour mb && mb.on) { mb.on = false; StopCoroutines(mb, null); Call(mb, "OnDisable"); }
            foreach (var x in list)
                foreach (var c in x.comps.ToArray())
                    if (c is MonoBehaviour mb) Kill(mb);
            if (g.rt.parentT != null) g.rt.parentT.children.Remove(g.rt); else roots.Remove(g);
            g.rt.parentT = null;
            foreach (var x in list)
            {
                x.destroyed = true; x.live = false;
                foreach (var c in x.comps) c.destroyed = true;
            }
        }

        // OnDisable (if enabled), OnDestroy (if it was ever awake), then forgotten
        static void Kill(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (mb.on) { mb.on = false; Call(mb, "OnDisable"); }
            StopCoroutines(mb, null);
            if (mb.awoken) Call(mb, "OnDestroy");
            mb.destroyed = true;
            pendingStart.Remove(mb);
            behaviours.Remove(mb);
        }

        // ---- calls by name ----------------------------------------------------------------------------------------

        // the most-derived parameterless instance method of that name, public or not
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                                null, Type.EmptyTypes, null);
                if (m != null && m.ContainsGenericParameters) m = null;
            }
            methods[(type, name)] = m;
            return m;
        }

        // engine-dispatched call: exceptions are logged like Unity and the game goes on
        internal static void Call(MonoBehaviour mb, string name)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null) return;
            try { m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null); }
            catch (Exception e) { LogException(e); }
        }

        internal static void LogException(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static void Write(string line)
        {
            Log.Add(line);
            capture?.Add(line);
        }

        // ---- coroutines and invokes -------------------------------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
            if (!mb.go.live)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb, routine = routine, method = name };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            bool more;
            co.steppedFrame = frameCount;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            if (!more || co.done)
            {
                co.done = true;
                // a coroutine waiting for this one goes on at once, in the same frame
                foreach (var w in coroutines.ToArray())
                    if (!w.done && w.mode == 2 && w.waitFor == co && !w.owner.destroyed) Step(w);
                return;
            }
            switch (co.routine.Current)
            {
                case WaitForSeconds w: co.mode = 1; co.resumeTime = time + w.seconds; break;
                case Coroutine c: co.mode = 2; co.waitFor = c; break;
                case IEnumerator e:
                    var sub = StartCoroutine(co.owner, e, null);
                    if (sub != null) { co.mode = 2; co.waitFor = sub; }
                    else { co.mode = 0; co.resumeFrame = frameCount + 1; }
                    break;
                default: co.mode = 0; co.resumeFrame = frameCount + 1; break;
            }
        }

        internal static void StopCoroutines(MonoBehaviour mb, string name)
        {
            foreach (var co in coroutines)
                if (co.owner == (object)mb && (name == null || co.method == name)) co.done = true;
        }

        internal static void AddInvoke(MonoBehaviour mb, string name, float delay)
        {
            invokes.Add(new Invocation { target = mb, method = name, due = time + delay });
        }

        class Invocation
        {
            internal MonoBehaviour target;
            internal string method;
            internal double due;
        }
    }

    public static class Time
    {
        /// <summary>
        /// This is always a fixed 0.02 here, whereas in Unity deltaTime is the measured length of
        /// the last frame.
        /// </summary>
        public static float deltaTime { get { return Engine.DeltaTime; } }
        public static int frameCount { get { return Engine.frameCount; } }
    }

    public static class Debug
    {
        /// <summary>
        /// Messages only go to Engine.Log and the running command's capture, not to a console or
        /// player log as in Unity.
        /// </summary>
        public static void Log(object message) { Engine.Write(Text(message)); }
        public static void LogWarning(object message) { Engine.Write("warning: " + Text(message)); }
        public static void LogError(object message) { Engine.Write("error: " + Text(message)); }
        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }

    public static class Application
    {
        // $PERSISTENT_DATA_PATH (read each time) or ~/.local/share/Program; created when missing
        public static string persistentDataPath
        {
            get
            {
                // Unity builds this path from the platform and the company and product names; the
                // stub uses PERSISTENT_DATA_PATH or a fixed folder under the user's home instead.
                var p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p))
                    p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "Program");
                Directory.CreateDirectory(p);
                return p;
            }
        }

        /// <summary>
        /// This is always the StreamingAssets folder beside the program's binaries, not Unity's
        /// per-platform location.
        /// </summary>
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
    }
}
