// Stand-in for Unity's player loop and Time: the host's entry to load scenes and run frames (Start, Update, coroutines, LateUpdate, destroys, invokes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_Done;
        public bool isDone => m_Done;
        /// <summary>
        /// Only 0 or 1 here; Unity reports values in between while the load runs.
        /// </summary>
        public float progress => m_Done ? 1f : 0f;
    }

    public static class PlayerLoop
    {
        // The host's scene map: what the scene of a name holds, or null for a scene the host doesn't know. Set by the host.
        public static Func<string, SceneContent> Scenes;
        // The host's input, sent at the start of each frame once the frame's Start calls are done. Set by the host.
        public static Action HostInput;

        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float due)> s_Destroys = new List<(Object, float)>();
        static readonly List<Invocation> s_Invokes = new List<Invocation>();
        static readonly List<(string name, bool additive, AsyncOperation op, int frame)> s_Loads = new List<(string, bool, AsyncOperation, int)>();
        static bool s_InFrame;
        internal static string s_LoadedScene = "";

        class Invocation { public MonoBehaviour owner; public string name; public float due; }

        // ---- scenes ----
        public static GameObject LoadScene(string sceneName) => Load(sceneName, false);

        static GameObject Load(string sceneName, bool additive)
        {
            var content = Scenes?.Invoke(sceneName);
            if (!additive)
            {
                foreach (var go in GameObject.s_All.ToArray())
                    if (go.transform.m_Parent == null && !go.m_DontDestroyOnLoad) go.DestroyTree();
                s_LoadedScene = content?.Names.FirstOrDefault() ?? sceneName;
            }
            if (content == null)
            {
                Debug.LogWarning("Scene '" + sceneName + "' couldn't be loaded: the host's scene map doesn't hold it.");
                return null;
            }
            return content.Build();
        }

        internal static bool CanLoad(string sceneName) => Scenes?.Invoke(sceneName) != null;

        // Level loads from the game: at the end of this frame (sync) or of a later frame (async).
        internal static void RequestLoad(string sceneName, bool additive, AsyncOperation op)
        {
            if (op == null && !s_InFrame) { Load(sceneName, additive); return; }
            // Here a sync load finishes at the end of the current frame and an async one at the
            // end of the next. In Unity a sync load completes in the next frame and an async one
            // whenever its loading is done.
            s_Loads.Add((sceneName, additive, op, Time.frameCount + (op != null ? 1 : 0)));
        }

        // ---- frames ----
        public static void Frame(float deltaTime)
        {
            s_InFrame = true;
            try
            {
                Time.frameCount++;
                Time.deltaTime = deltaTime * Time.timeScale;
                Time.time += Time.deltaTime;

                for (int pass = 0; pass < 10; pass++)
                {
                    var toStart = s_Behaviours.Where(b => !b.m_Started && b.isActiveAndEnabled && !b.m_Destroyed).ToList();
                    if (toStart.Count == 0) break;
                    foreach (var b in toStart)
                        if (!b.m_Started && b.isActiveAndEnabled && !b.m_Destroyed) { b.m_Started = true; LifeCycle.Send(b, "Start"); }
                }
                HostInput?.Invoke();
                // Physics steps once per frame with the frame's scaled deltaTime, and no
                // FixedUpdate is sent. Unity steps physics at a fixed interval, zero or more times
                // a frame, and calls FixedUpdate before each step.
                Physics.Simulate(Time.deltaTime);
                EachBehaviour("Update");
                RunInvokes();
                RunCoroutines(false);
                EachBehaviour("LateUpdate");
                RunCoroutines(true);
                RunDestroys();
                RunLoads();
            }
            finally { s_InFrame = false; }
        }

        // The application going to the background (true) and back (false): OnApplicationPause on every behaviour.
        public static void Pause(bool paused) => SendAll("OnApplicationPause", paused);

        public static void Run(float seconds)
        {
            var clock = Stopwatch.StartNew();
            const double step = 1.0 / 30.0;
            double last = -step;
            while (clock.Elapsed.TotalSeconds < seconds && !Application.s_Quitting)
            {
                double now = clock.Elapsed.TotalSeconds;
                Frame((float)Math.Max(now - last, 1e-4));
                last = now;
                double wait = last + step - clock.Elapsed.TotalSeconds;
                if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
            }
        }

        static void EachBehaviour(string message)
        {
            foreach (var b in s_Behaviours.ToArray())
                if (b.m_Started && !b.m_Destroyed && b.isActiveAndEnabled) LifeCycle.Send(b, message);
        }

        internal static void SendAll(string message, params object[] args)
        {
            foreach (var b in s_Behaviours.ToArray())
                if (!b.m_Destroyed) LifeCycle.Send(b, message, args);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var co = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            bool more;
            try { more = co.m_Routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (co.m_Done) return;
            if (!more) { Finish(co); return; }
            object y = co.m_Routine.Current;
            co.m_WaitFrame = Time.frameCount;
            if (y is WaitForSeconds w) co.m_WaitUntil = Time.time + w.m_Seconds;
            if (y is IEnumerator nested) y = StartCoroutine(co.m_Owner, nested, null);
            co.m_Wait = y;
        }

        static void Finish(Coroutine co)
        {
            co.m_Done = true;
            s_Coroutines.Remove(co);
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            switch (co.m_Wait)
            {
                // Resumed after LateUpdate here; Unity resumes it once the frame has been
                // rendered.
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds _: return !endOfFrame && Time.time >= co.m_WaitUntil;
                case Coroutine c: return !endOfFrame && c.m_Done;
                case AsyncOperation a: return !endOfFrame && a.isDone;
                case WWW www: return !endOfFrame && www.isDone;
                default: return !endOfFrame && Time.frameCount > co.m_WaitFrame;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in s_Coroutines.ToArray())
                if (!co.m_Done && Ready(co, endOfFrame)) Step(co);
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var co in s_Coroutines.ToArray())
                if (co.m_Owner == (object)owner && (which == null || which(co))) Finish(co);
        }

        // ---- invokes ----
        internal static void AddInvoke(MonoBehaviour owner, string name, float delay) =>
            s_Invokes.Add(new Invocation { owner = owner, name = name, due = Time.time + delay });

        internal static void CancelInvokes(MonoBehaviour owner, string name) =>
            s_Invokes.RemoveAll(i => i.owner == (object)owner && (name == null || i.name == name));

        internal static bool IsInvoking(MonoBehaviour owner, string name) =>
            s_Invokes.Any(i => i.owner == (object)owner && (name == null || i.name == name));

        static void RunInvokes()
        {
            foreach (var i in s_Invokes.ToArray())
            {
                if (i.owner.m_Destroyed) { s_Invokes.Remove(i); continue; }
                if (Time.time < i.due || !s_Invokes.Contains(i)) continue;
                s_Invokes.Remove(i);
                var m = LifeCycle.Find(i.owner.GetType(), i.name);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.name + " couldn't be called.");
                else LifeCycle.Call(i.owner, m, null);
            }
        }

        // ---- destroys and loads at the frame's end ----
        internal static void QueueDestroy(Object obj, float due) => s_Destroys.Add((obj, due));

        static void RunDestroys()
        {
            foreach (var d in s_Destroys.ToArray())
                if (Time.time >= d.due)
                {
                    s_Destroys.Remove(d);
                    Object.DestroyNow(d.obj);
                }
        }

        static void RunLoads()
        {
            foreach (var l in s_Loads.ToArray())
            {
                if (l.frame > Time.frameCount) continue;
                s_Loads.Remove(l);
                s_InFrame = false;
                Load(l.name, l.additive);
                s_InFrame = true;
                if (l.op != null) l.op.m_Done = true;
            }
        }
    }
}
