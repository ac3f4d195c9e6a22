// Stand-in for the game engine (UnityEngine): the player loop that the engine would run.
// The host (example, tests) builds objects, sets keys and calls Frame.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        static List<Coroutine> routines = new List<Coroutine>();
        static int frame;
        const double Epsilon = 1e-4;

        // Clears every object, saved preference, key and timer, and opens the scene named.
        public static void Reset(string scene)
        {
            Clear();
            PlayerPrefs.DeleteAll();
            Input.held.Clear();
            Time.timeScale = 1f;
            Time.now = 0;
            AudioListener.volume = 1f;
            SceneManager.pending = null;
            SceneManager.LoadScene(scene);
            SceneManager.active = SceneManager.pending.Value;
            SceneManager.pending = null;
        }

        public static void SetKey(KeyCode key, bool held)
        {
            if (held && !Input.held.Contains(key)) Input.down.Add(key);
            if (held) Input.held.Add(key); else Input.held.Remove(key);
        }

        // Runs frames of dt seconds until the given unscaled time has passed.
        public static void Run(float seconds, float dt = 0.02f)
        {
            for (float t = 0f; t < seconds - 1e-5f; t += dt) Frame(dt);
        }

        public static void Frame(float dt = 0.02f)
        {
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            Time.now += Time.deltaTime;
            StartNew();
            // Here FixedUpdate runs exactly once per frame, between Awake/Start and Update, with
            // the frame's own deltaTime. Unity runs it zero or more times per frame at a fixed
            // step.
            Call("FixedUpdate");
            Call("Update");
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.done) continue;
                if (!c.owner.gameObject.activeInHierarchy) c.done = true;
                else if (c.lastFrame != frame && c.wakeAt <= Time.now + Epsilon) Step(c);
            }
            routines.RemoveAll(c => c.done);
            Call("LateUpdate");
            Input.down.Clear();
            if (SceneManager.pending.HasValue)
            {
                Clear();
                SceneManager.active = SceneManager.pending.Value;
                SceneManager.pending = null;
            }
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.lastFrame = frame;
            if (!c.routine.MoveNext()) { c.done = true; return; }
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.wakeAt = wait == null ? 0 : Time.now + wait.seconds;
        }

        static void Clear()
        {
            foreach (GameObject g in GameObject.all) g.destroyed = true;
            GameObject.all.Clear();
            routines.Clear();
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (GameObject g in GameObject.all.ToArray())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour m) yield return m;
        }

        // Awake, then Start, for behaviours of active objects that have not had them.
        static void StartNew()
        {
            bool any = true;
            while (any)
            {
                any = false;
                List<MonoBehaviour> list = new List<MonoBehaviour>(Behaviours());
                foreach (MonoBehaviour m in list)
                    if (!m.awoken && m.gameObject.activeInHierarchy) { m.awoken = true; Invoke(m, "Awake"); any = true; }
                foreach (MonoBehaviour m in list)
                    if (m.awoken && !m.started && m.enabled && m.gameObject.activeInHierarchy) { m.started = true; Invoke(m, "Start"); any = true; }
            }
        }

        static void Call(string method)
        {
            foreach (MonoBehaviour m in Behaviours())
                if (m.started && m.enabled && m.gameObject.activeInHierarchy) Invoke(m, method);
        }

        static void Invoke(MonoBehaviour m, string method)
        {
            MethodInfo info = m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
            // Here an exception thrown by any message escapes Frame and skips the remaining calls
            // of that frame. Unity logs such an exception and goes on calling the other
            // behaviours.
            if (info != null) info.Invoke(m, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
