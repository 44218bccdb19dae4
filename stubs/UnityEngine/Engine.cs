// Stand-in for the Unity engine (UnityEngine): the player loop. The host calls Engine.Step for each
// frame; Engine.Reset clears every object. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double waitLeft;
            public int frame;
        }

        private class Repeat
        {
            public MonoBehaviour owner;
            public string method;
            public float left;
            public float rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<Repeat> repeats = new List<Repeat>();
        private static int frame;

        /// <summary>
        /// One frame: Start for behaviours not yet started, Update, InvokeRepeating, then
        /// coroutines.
        /// </summary>
        public static void Step(float seconds)
        {
            frame++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;

            var live = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour) live.Add((MonoBehaviour)c);
            foreach (MonoBehaviour mb in live)
            {
                if (mb.started || !Running(mb)) continue;
                mb.started = true;
                Call(mb, "Start", null);
            }
            foreach (MonoBehaviour mb in live)
                if (mb.started && Running(mb)) Call(mb, "Update", null);

            foreach (Repeat r in repeats.ToArray())
            {
                if (r.owner.destroyed) { repeats.Remove(r); continue; }
                if (!Running(r.owner)) continue;
                for (r.left -= Time.deltaTime; r.left <= 0 && Running(r.owner); r.left += r.rate) Call(r.owner, r.method, null);
            }

            foreach (Routine r in routines.ToArray())
            {
                if (r.frame == frame) continue;
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
                object wait = r.body.Current;
                if (wait is WaitForSeconds)
                {
                    r.waitLeft -= Time.deltaTime;
                    if (r.waitLeft > 1e-5) continue;
                }
                if (wait is WWW && !((WWW)wait).isDone) continue;
                Resume(r);
            }
        }

        /// <summary>
        /// Destroys every object, kept ones too, and sets time running again.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) Object.Destroy(go);
            routines.Clear();
            repeats.Clear();
            Time.timeScale = 1f;
        }

        private static bool Running(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour) Wake((MonoBehaviour)c);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf && go.activeInHierarchy) Activate(child.gameObject);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Resume(r);
            // The returned Coroutine is a new object with no link to the routine, unlike Unity,
            // where it identifies the running coroutine.
            return new Coroutine();
        }

        private static void Resume(Routine r)
        {
            r.frame = frame;
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            if (wait != null) r.waitLeft = wait.seconds;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            repeats.Add(new Repeat { owner = owner, method = method, left = time, rate = rate });
        }

        /// <summary>
        /// Calls the named method of the component or its base classes, private ones too: with the
        /// value when it takes one argument that fits, else with none. Returns null when there is
        /// no such method.
        /// </summary>
        internal static object Call(Component target, string method, object value)
        {
            MethodInfo withValue = null, withNone = null;
            for (Type t = target.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != method) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 && withNone == null) withNone = m;
                    if (ps.Length == 1 && withValue == null && value != null && ps[0].ParameterType.IsInstanceOfType(value)) withValue = m;
                }
            }
            // Exceptions thrown by the called method reach the caller, so a failing Start or
            // Update ends this Step early; Unity logs such an exception and goes on with the other
            // behaviours.
            if (withValue != null) return withValue.Invoke(target, BindingFlags.DoNotWrapExceptions, null, new[] { value }, null);
            if (withNone != null) return withNone.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
            return null;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
    }
}
