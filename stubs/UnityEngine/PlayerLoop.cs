// Stand-in for the Unity engine (not Unity's code): time, input, scenes and the player loop that runs each frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's time, input, quitting, scene loading and frame loop, so that a host can run
    /// the game's behaviours for a set number of frames.
    /// </summary>
    public enum KeyCode { LeftArrow, RightArrow, D, W, A, S, Space, Escape }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Input
    {
        internal static KeyCode[] held = { }, pressed = { };

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
    }

    public static class Application
    {
        /// <summary>Recorded for the host, which ends the game.</summary>
        public static bool quitCalled { get; private set; }

        /// <summary>
        /// Only records the call, unlike a built Unity player, which closes.
        /// </summary>
        public static void Quit() => quitCalled = true;
    }

    /// <summary>The host's side of the engine: the scene builders, the live objects and the frames.</summary>
    public static class PlayerLoop
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> Live = new List<GameObject>();
        public static string Scene { get; private set; }
        internal static string loading;
        internal static readonly HashSet<GameObject> doomed = new HashSet<GameObject>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>Runs frames of 1/60 s with the keys held, pressed on the first. A scene loaded between
        /// frames, as by a button, is in place before the first.</summary>
        public static void Run(int frames, params KeyCode[] keys)
        {
            Load();
            for (int i = 0; i < frames; i++)
            {
                Input.held = keys;
                Input.pressed = i == 0 ? keys : new KeyCode[0];
                Frame();
            }
        }

        static void Frame()
        {
            // Each frame lasts a fixed sixtieth of a second scaled by timeScale, unlike Unity,
            // whose deltaTime follows the real frame time.
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            var live = Live.Where(o => o.activeSelf).ToList();
            foreach (var behaviour in live.SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled && !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var o in live)
                if (o.GetComponent<Rigidbody2D>() is Rigidbody2D body) o.transform.position += body.velocity * Time.deltaTime;

            var colliders = live.Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();
            var overlapping = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (Overlap(colliders[i].transform, colliders[j].transform)) overlapping.Add((colliders[i], colliders[j]));
            foreach (var pair in overlapping) Tell(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var pair in touching.Except(overlapping)) Tell(pair, "OnTriggerExit2D");
            touching = overlapping;

            foreach (var behaviour in live.SelectMany(o => o.GetComponents<MonoBehaviour>()))
                if (behaviour.enabled) Call(behaviour, "Update");
            Live.RemoveAll(doomed.Contains);
            doomed.Clear();
            Load();
        }

        static void Load()
        {
            if (loading == null) return;
            Live.Clear();
            touching.Clear();
            Scene = loading;
            loading = null;
            Scenes[Scene]();
        }

        /// <summary>
        /// Every collider counts as a circle whose diameter is the transform's larger scale, unlike
        /// Unity, which tests the collider's own shape and size.
        /// </summary>
        static bool Overlap(Transform a, Transform b)
        {
            float dx = a.position.x - b.position.x, dy = a.position.y - b.position.y;
            return MathF.Sqrt(dx * dx + dy * dy) < Radius(a) + Radius(b);
        }

        static float Radius(Transform t) => Math.Max(Math.Abs(t.localScale.x), Math.Abs(t.localScale.y)) / 2f;

        /// <summary>Each side still live hears of the other's collider; a destroyed one parts from all.</summary>
        static void Tell((Collider2D a, Collider2D b) pair, string message)
        {
            foreach (var (me, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
                if (Live.Contains(me.gameObject))
                    foreach (var behaviour in me.gameObject.GetComponents<MonoBehaviour>()) Call(behaviour, message, other);
        }

        static void Call(MonoBehaviour behaviour, string method, params object[] args) =>
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene replaces the current one's objects after the frame.</summary>
        public static void LoadScene(string sceneName) => PlayerLoop.loading = sceneName;
    }
}
