// Stand-in for the game engine's player loop (UnityEngine). EngineLoop is the host's side, not the
// engine's own API: it steps frames (Start, FixedUpdate, physics, Update, invokes, coroutines,
// destroys, scene switch), presses keys, and resets everything between tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private class PendingInvoke
        {
            public MonoBehaviour owner;
            public string method;
            public float due, rate;
        }

        private static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly HashSet<KeyCode> pressedNext = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        public static bool Quitting { get; internal set; }

        // Runs one frame of the given length (seconds of unscaled time).
        public static void Step(float seconds = 0.02f)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            pressed.Clear();
            pressed.UnionWith(pressedNext);
            pressedNext.Clear();
            foreach (MonoBehaviour b in Live().Where(b => !b.started).ToList())
            {
                if (!Runs(b)) continue;
                b.started = true;
                b.Call("Start");
            }
            // FixedUpdate runs exactly once per stepped frame here, with that frame's time; Unity
            // calls it on a fixed timestep (0.02 s by default), zero or more times per frame.
            foreach (MonoBehaviour b in Live().Where(b => b.started).ToList()) if (Runs(b)) b.Call("FixedUpdate");
            foreach (Rigidbody body in GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Rigidbody>().ToList())
                body.Simulate(Time.deltaTime);
            foreach (MonoBehaviour b in Live().Where(b => b.started).ToList()) if (Runs(b)) b.Call("Update");
            foreach (PendingInvoke i in invokes.Where(i => i.due <= Time.time).ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.rate < 0f) invokes.Remove(i);
                else i.due += Math.Max(i.rate, 1e-4f);
                i.owner.Call(i.method);
            }
            // A coroutine started earlier in this same frame, in Start or Update, that yields null
            // is advanced again here in that frame; Unity resumes it only on the next frame.
            foreach (Coroutine c in coroutines.ToList())
                if (coroutines.Contains(c) && c.resumeAt <= Time.time) Advance(c);
            EndOfFrame();
            SceneManager.Update();
        }

        // Steps 0.02 s frames until the given unscaled time has passed.
        public static void Run(float seconds)
        {
            for (float t = 0f; t < seconds - 1e-4f; t += 0.02f) Step(0.02f);
        }

        public static void PressKey(KeyCode key) => pressedNext.Add(key);

        // Empties the scene, invokes, coroutines, keys, time, preferences and scene state, for tests.
        public static void Reset()
        {
            foreach (GameObject g in GameObject.all.ToList()) g.destroyed = true;
            GameObject.all.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            pressed.Clear();
            pressedNext.Clear();
            Time.time = Time.deltaTime = 0f;
            Time.timeScale = 1f;
            Quitting = false;
            PlayerPrefs.Clear();
            Application.lastUrl = null;
            SceneManager.Reset();
        }

        private static IEnumerable<MonoBehaviour> Live() =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>();

        private static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.awake && b.gameObject.activeInHierarchy;

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate) =>
            invokes.Add(new PendingInvoke { owner = owner, method = method, due = Time.time + delay, rate = rate });

        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        private static void Advance(Coroutine c)
        {
            if (!c.routine.MoveNext()) { coroutines.Remove(c); return; }
            c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
        }

        internal static void StopCoroutines(MonoBehaviour owner) => coroutines.RemoveAll(c => c.owner == owner);

        internal static void Drop(GameObject g)
        {
            invokes.RemoveAll(i => i.owner.gameObject == g);
            coroutines.RemoveAll(c => c.owner.gameObject == g);
        }

        private static void EndOfFrame()
        {
            List<Object> queue = destroyQueue.ToList();
            destroyQueue.Clear();
            foreach (Object o in queue)
            {
                if (o is GameObject g) g.DestroyNow();
                else if (o is Component c && c.gameObject)
                {
                    if (c is MonoBehaviour b && b.enabled && c.gameObject.activeInHierarchy) b.Disable();
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                    invokes.RemoveAll(i => i.owner == c);
                    coroutines.RemoveAll(r => r.owner == c);
                }
            }
        }

        // Destroys every object that DontDestroyOnLoad did not keep, as loading a scene does.
        internal static void UnloadScene()
        {
            foreach (GameObject g in GameObject.all.Where(g => g.transform.parent == null && !g.keptOnLoad).ToList()) g.DestroyNow();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    /// <summary>
    /// Only these two keys exist here; Unity's KeyCode lists every key and button.
    /// </summary>
    public enum KeyCode { None, Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => EngineLoop.pressed.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
