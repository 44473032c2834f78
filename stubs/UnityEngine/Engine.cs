// Plain stand-in for Unity's player loop, time and log (UnityEngine): it runs the scene's frames in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> fresh = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour script, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Object> doomed = new List<Object>();
        public static RenderTexture screen { get; private set; }  // what the main camera showed last
        private static double clock;  // unscaled seconds, kept whole so that long runs count their frames right

        // Empties the scene and sets time and input back, for a new scene
        public static void Reset()
        {
            objects.Clear();
            fresh.Clear();
            coroutines.Clear();
            invokes.Clear();
            doomed.Clear();
            Physics2D.contacts.Clear();
            clock = Time.time = Time.unscaledTime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
            Application.targetFrameRate = -1;
            Input.Hold();
            Input.Hold();  // nothing held this frame or the one before
        }

        // Runs frames with these keys held until that many unscaled seconds have passed
        public static void Run(float seconds, params KeyCode[] held)
        {
            for (double end = clock + seconds - 1e-6; clock < end;)
            {
                Frame(held);
            }
        }

        // One frame, in Unity's order
        public static void Frame(params KeyCode[] held)
        {
            Input.Hold(held);
            Time.unscaledDeltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
            Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
            clock += Time.unscaledDeltaTime;
            Time.unscaledTime = (float)clock;
            Time.time += Time.deltaTime;
            Time.frameCount++;

            List<MonoBehaviour> started = fresh.ToList();
            fresh.Clear();
            started.ForEach(script => script.Send("Awake"));
            started.ForEach(script => script.Send("Start"));

            Physics2D.Step();
            Send("Update");

            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutine.Due() && !coroutine.Step())
                {
                    coroutines.Remove(coroutine);
                }
            }
            foreach (var invoke in invokes.Where(invoke => invoke.time <= Time.time).ToList())
            {
                invokes.Remove(invoke);
                invoke.script.Send(invoke.method);
            }

            Send("LateUpdate");

            // The main camera's image passes through its scripts' OnRenderImage on its way to the screen
            screen = new RenderTexture();
            Camera.main?.gameObject.Send("OnRenderImage", new RenderTexture(), screen);

            doomed.ForEach(obj => obj.destroyed = true);
            doomed.Clear();
            objects.RemoveAll(obj => obj.destroyed);
            coroutines.RemoveAll(coroutine => coroutine.owner.gameObject.destroyed);
            invokes.RemoveAll(invoke => invoke.script.gameObject.destroyed);
        }

        // Every script's gizmos, as the editor's scene view draws them
        public static List<(Vector3 from, Vector3 to, Color color)> DrawGizmos()
        {
            Gizmos.lines.Clear();
            Send("OnDrawGizmos", false);
            return Gizmos.lines;
        }

        // Sends a message to every script (that has started)
        private static void Send(string message, bool startedOnly = true)
        {
            foreach (MonoBehaviour script in objects.ToList().SelectMany(obj => obj.components.OfType<MonoBehaviour>().ToList()))
            {
                if (!(startedOnly && fresh.Contains(script)))
                {
                    script.Send(message);
                }
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        private int frame;
        private float resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        // yield return null waits for the next frame, WaitForSeconds for that much scaled time
        internal bool Due() => frame < Time.frameCount && Time.time >= resumeTime;

        // Runs to the next yield; false once the routine has ended
        internal bool Step()
        {
            if (!routine.MoveNext())
            {
                return false;
            }
            frame = Time.frameCount;
            resumeTime = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            return true;
        }
    }
}
