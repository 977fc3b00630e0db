// Stand-in for the Unity engine's player loop. The host calls Engine.Step for each frame; the
// engine runs Start, FixedUpdate (moving rigidbodies by their velocity), Update, Invoke, coroutines
// and LateUpdate on scaled time, then the destroys that fell due and a scene load asked for in the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<(Object obj, float due)> destroyQueue = new List<(Object, float)>();
        internal static bool building;
        internal static bool inFrame;
        static float fixedTime;

        /// <summary>Exceptions that the scripts threw; Unity logs them and carries on.</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        internal static int frameCount { get; private set; }

        internal class Invocation
        {
            public string method;
            public float due;
            public float repeat;
        }

        internal class Routine
        {
            readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public readonly Coroutine handle = new Coroutine();
            float resumeAt;
            int resumeFrame;
            Coroutine waitFor;

            public Routine(IEnumerator e) => stack.Push(e);

            public bool Ready => Time.time >= resumeAt && frameCount > resumeFrame && (waitFor == null || waitFor.done);

            /// <summary>Runs to the next yield; false once it has ended.</summary>
            public bool Advance()
            {
                while (stack.Count > 0)
                {
                    bool more;
                    try { more = stack.Peek().MoveNext(); }
                    catch (Exception e) { Debug.LogException(e); stack.Clear(); break; }
                    if (!more) { stack.Pop(); continue; }
                    object y = stack.Peek().Current;
                    resumeFrame = frameCount;
                    resumeAt = 0;
                    waitFor = null;
                    if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                    else if (y is IEnumerator nested) { stack.Push(nested); continue; }
                    else if (y is Coroutine c) waitFor = c;
                    return true;
                }
                handle.done = true;
                return false;
            }
        }

        /// <summary>Clears every object, scene, pref in memory, input and clock: a fresh player.</summary>
        public static void Reset()
        {
            foreach (GameObject g in sceneObjects.ToList()) g.DestroyNow();
            sceneObjects.Clear();
            behaviours.Clear();
            destroyQueue.Clear();
            errors.Clear();
            building = inFrame = false;
            frameCount = 0;
            fixedTime = 0;
            Time.Reset();
            Input.EndFrame();
            SceneManagement.SceneManager.Reset();
        }

        /// <summary>Builds a scene: Awake and OnEnable reach its active objects once it is whole.</summary>
        internal static void Build(Action builder)
        {
            building = true;
            try { builder(); }
            finally { building = false; }
            foreach (GameObject g in sceneObjects.ToList())
                if (g.transform.parent == null && g.activeInHierarchy) g.Activate();
        }

        internal static void Unload()
        {
            foreach (GameObject g in sceneObjects.Where(g => g.transform.parent == null).ToList()) g.DestroyNow();
            behaviours.RemoveAll(b => b.destroyed);
            destroyQueue.Clear();
        }

        public static void Step(float seconds)
        {
            inFrame = true;
            frameCount++;
            Time.Advance(seconds);
            List<MonoBehaviour> live = behaviours.Where(b => !b.destroyed).ToList();
            foreach (MonoBehaviour b in live)
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Messages.Call(b, "Start", null);
                }
            fixedTime += Time.deltaTime;
            while (fixedTime >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedTime -= Time.fixedDeltaTime;
                Send(live, "FixedUpdate");
                // Velocity alone moves a body here: no gravity, drag or collisions, though Unity
                // applies gravity to rigidbodies by default.
                foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
                    if (!body.isKinematic) body.transform.position += body.velocity * Time.fixedDeltaTime;
            }
            Send(live, "Update");
            foreach (MonoBehaviour b in live)
            {
                if (b.destroyed) continue;
                foreach (Invocation i in b.invokes.ToList())
                {
                    if (b.destroyed || Time.time < i.due || !b.invokes.Contains(i)) continue;
                    if (i.repeat > 0) i.due += i.repeat; else b.invokes.Remove(i);
                    Messages.Call(b, i.method, null);
                }
                foreach (Routine r in b.routines.ToList())
                    if (r.Ready && b.routines.Contains(r) && !r.Advance()) b.routines.Remove(r);
            }
            Send(live, "LateUpdate");
            foreach (var d in destroyQueue.Where(d => d.due <= Time.time).ToList())
            {
                destroyQueue.Remove(d);
                d.obj.DestroyNow();
            }
            behaviours.RemoveAll(b => b.destroyed);
            Input.EndFrame();
            inFrame = false;
            SceneManagement.SceneManager.LoadPending();
        }

        static void Send(List<MonoBehaviour> live, string message)
        {
            foreach (MonoBehaviour b in live)
                if (b.started && b.isActiveAndEnabled) Messages.Call(b, message, null);
        }
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void Advance(float seconds)
        {
            // Unity caps deltaTime at Time.maximumDeltaTime; here a long step passes in full, and
            // so runs as many FixedUpdates as fit.
            deltaTime = seconds * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1;
            deltaTime = time = 0;
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal bool done;
    }
}
