// Stand-in for the Unity player loop: scenes registered by the host, frames of a fixed step,
// the messages a behaviour gets, coroutines, Invoke timers, tweens and input. The host (example/)
// calls its public members to play frames and deliver a player's taps and keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 0.02f;
        public static bool quit;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        internal static readonly List<Func<bool>> tweens = new List<Func<bool>>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysBefore = new HashSet<KeyCode>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(int index, string name, Action build)> scenes = new List<(int, string, Action)>();
        internal static (int index, string name, Action build) activeScene;
        static (int index, string name, Action build) pendingScene;
        static bool building, loadPending;
        static int frame;
        static double time, unscaledTime;

        internal class Timer
        {
            public readonly MonoBehaviour owner;
            public readonly string method;
            public readonly double due;
            public Timer(MonoBehaviour owner, string method, float delay) { this.owner = owner; this.method = method; due = time + delay; }
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public double until, untilRealtime;
        }

        /// <summary>A new launch: engine settings back to their defaults and no scenes registered.</summary>
        public static void Reset()
        {
            Time.timeScale = 1;
            AudioListener.pause = false;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Social.localUser.authenticated = false;
            quit = loadPending = false;
            keys.Clear();
            keysBefore.Clear();
            scenes.Clear();
        }

        public static void AddScene(int buildIndex, string name, Action build) => scenes.Add((buildIndex, name, build));

        internal static void RequestLoad(Func<(int index, string name, Action build), bool> match)
        {
            pendingScene = scenes.First(match);
            loadPending = true;
        }

        static void Load()
        {
            loadPending = false;
            foreach (var go in objects)
            {
                go.destroyed = true;
                foreach (var c in go.components) c.destroyed = true;
            }
            objects.Clear(); behaviours.Clear(); routines.Clear(); invokes.Clear(); tweens.Clear();
            activeScene = pendingScene;
            building = true;
            try { activeScene.build(); }
            finally { building = false; }
            foreach (var b in behaviours.ToArray()) Sync(b);
        }

        /// <summary>One frame: Start, FixedUpdate, Update, coroutines, Invoke timers, tweens, then a pending scene load.</summary>
        public static void Frame()
        {
            frame++;
            time += Step * Time.timeScale;
            unscaledTime += Step;
            foreach (var b in behaviours.ToArray())
                if (b.enabledNow && !b.started) { b.started = true; Send(b, "Start"); }
            if (Time.timeScale > 0) Broadcast("FixedUpdate");
            Broadcast("Update");
            foreach (var r in routines.ToArray())
                if (routines.Contains(r) && r.frame < frame && time + 1e-6 >= r.until && unscaledTime + 1e-6 >= r.untilRealtime)
                    Resume(r);
            foreach (var t in invokes.ToArray())
                if (time + 1e-6 >= t.due && invokes.Remove(t) && t.owner) Send(t.owner, t.method);
            foreach (var tween in tweens.ToArray())
                if (Guard(tween)) tweens.Remove(tween);
            keysBefore.Clear();
            keysBefore.UnionWith(keys);
            keys.Clear();
            if (loadPending) Load();
        }

        /// <summary>Frames for the given number of seconds, at least one.</summary>
        public static void Play(float seconds)
        {
            for (int i = 0, n = Math.Max(1, (int)Math.Round(seconds / Step)); i < n; i++) Frame();
        }

        /// <summary>The player holds a key during the next frame.</summary>
        public static void Hold(KeyCode key) => keys.Add(key);

        /// <summary>The player taps a button; it answers only if interactable and active in the hierarchy.</summary>
        public static bool Click(Button button)
        {
            EventSystem.current.currentSelectedGameObject = button.gameObject;
            if (!button.interactable || !button.gameObject.activeInHierarchy) return false;
            Guard(() => { button.onClick.Invoke(); return true; });
            return true;
        }

        public static IEnumerable<KeyValuePair<string, object>> Prefs => PlayerPrefs.values;

        /// <summary>Runs host or script code the way Unity does: an exception is logged, and play goes on.</summary>
        internal static bool Guard(Func<bool> action)
        {
            try { return action(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException { InnerException: not null }) e = e.InnerException;
                Debug.Log($"{e.GetType().Name}: {e.Message}");
                return true;
            }
        }

        static void Broadcast(string message)
        {
            foreach (var b in behaviours.ToArray())
                if (b.enabledNow) Send(b, message);
        }

        static void Send(MonoBehaviour b, string message)
        {
            var method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null) Guard(() => { method.Invoke(b, null); return true; });
        }

        /// <summary>Awake the first time a behaviour is active in the hierarchy, then OnEnable or OnDisable as that changes.</summary>
        internal static void Sync(MonoBehaviour b)
        {
            if (building) return;
            bool on = !b.destroyed && b.gameObject.activeInHierarchy;
            if (on == b.enabledNow) return;
            if (on)
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                    if (!b.gameObject.activeInHierarchy || b.enabledNow) return;
                }
                b.enabledNow = true;
                Send(b, "OnEnable");
            }
            else
            {
                b.enabledNow = false;
                routines.RemoveAll(r => r.owner == b);
                Send(b, "OnDisable");
            }
        }

        internal static void SyncTree(Transform root)
        {
            foreach (var b in behaviours.ToArray())
                for (var t = b.transform; t != null; t = t.parent)
                    if (t == root) { Sync(b); break; }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Resume(r);
        }

        /// <summary>Runs a coroutine to its next yield: null waits a frame, the waits scaled or real time.</summary>
        static void Resume(Routine r)
        {
            bool more = false;
            Guard(() => more = r.steps.MoveNext());
            if (!more) { routines.Remove(r); return; }
            r.frame = frame;
            r.until = time + (r.steps.Current is WaitForSeconds w ? w.seconds : 0);
            r.untilRealtime = unscaledTime + (r.steps.Current is WaitForSecondsRealtime rt ? rt.seconds : 0);
        }
    }
}
