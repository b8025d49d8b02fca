// Stand-in for the Unity engine's player loop: messages, coroutines, Invoke, Destroy, time and scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine, owner = this };
            Engine.coroutines.Add(c);
            c.Advance();
            return c;
        }

        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName));

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in Engine.coroutines.Where(c => c.routine == routine))
                c.done = true;
        }

        public void StopCoroutine(Coroutine routine) { routine.done = true; }

        public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Time.now + time)); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal object wait;
        internal double until;
        internal int frame;
        internal bool done;

        // Runs to the next yield; ends with its object's deactivation or destruction.
        internal void Advance()
        {
            if (done || owner.destroyed || !owner.gameObject.activeInHierarchy || !routine.MoveNext())
            {
                done = true;
                return;
            }
            wait = routine.Current;
            frame = Engine.frame;
            if (wait is WaitForSeconds w)
                until = Time.now + w.seconds;
        }

        internal bool Due(bool fixedStep)
        {
            if (done || frame >= Engine.frame)
                return false;
            if (wait is WaitForFixedUpdate)
                return fixedStep;
            if (fixedStep)
                return false;
            if (wait is WaitForSeconds)
                return Time.now >= until - 1e-6;
            if (wait is WaitUntil u)
                return u.predicate();
            // Any other yielded value resumes on the next frame here, including a Coroutine,
            // unlike Unity, where yielding a Coroutine waits until that coroutine finishes.
            return true;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class WaitUntil : YieldInstruction
    {
        internal Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public static class Time
    {
        internal static double now;
        public static float time => (float)now;
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
    }

    /// <summary>
    /// The host's side of the engine: the start program calls Step once a frame.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static bool loading;
        internal static int frame;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Seconds of the frame clock, which runs on while the time scale is 0.
        internal static float realTime => frame * 0.02f;

        // One frame: FixedUpdate, physics and the fixed-step coroutines while time runs; then Update,
        // the due coroutines and Invokes, and the frame's Destroys.
        public static void Step()
        {
            frame++;
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.now += Time.deltaTime;
            RunStarts();
            // FixedUpdate and physics run exactly once each frame whenever the time scale is above
            // 0, unlike Unity, which runs as many fixed steps as the scaled time has accumulated.
            if (Time.timeScale > 0)
            {
                Broadcast("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
                Resume(true);
            }
            RunStarts();
            Broadcast("Update");
            Resume(false);
            foreach (var invoke in invokes.Where(i => Time.now >= i.due - 1e-6).ToList())
            {
                invokes.Remove(invoke);
                if (!invoke.owner.destroyed)
                    Call(invoke.owner, invoke.method);
            }
            foreach (Object obj in toDestroy.ToList())
                DestroyNow(obj);
            toDestroy.Clear();
            Input.EndFrame();
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToList()).OfType<MonoBehaviour>();
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour b in Live().Where(b => !b.started && b.enabled).ToList())
            {
                if (b.destroyed || !b.isActiveAndEnabled)
                    continue;
                b.started = true;
                Call(b, "Start");
            }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Live().ToList())
                if (b.started && !b.destroyed && b.isActiveAndEnabled)
                    Call(b, message);
        }

        static void Resume(bool fixedStep)
        {
            foreach (Coroutine c in coroutines.ToList())
                if (c.Due(fixedStep))
                    c.Advance();
            coroutines.RemoveAll(c => c.done);
        }

        // The message method by name, on the class or else its bases, whatever its access.
        internal static object Call(object target, string name, params object[] args)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                methods[(type, name)] = method;
            }
            if (method == null)
                return null;
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // A script's exception leaves Step and stops the frame here, unlike Unity, which
                // logs it and carries on with the other scripts.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static void Send(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                if (!b.destroyed && b.isActiveAndEnabled)
                    Call(b, message, arg);
        }

        // Awake for the components of an active object and its children that have not had it.
        internal static void Awaken(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (Transform child in go.transform)
                Awaken(child.gameObject);
        }

        internal static void StopAll(GameObject go)
        {
            foreach (Coroutine c in coroutines.Where(c => IsUnder(c.owner.transform, go.transform)))
                c.done = true;
        }

        static bool IsUnder(Transform t, Transform ancestor)
        {
            for (; t != null; t = t.parent)
                if (t == ancestor)
                    return true;
            return false;
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform)
                    DestroyNow(child.gameObject);
                StopAll(go);
                go.transform.SetParent(null);
                foreach (Component c in go.components)
                    c.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                foreach (Coroutine r in coroutines.Where(r => r.owner == (object)c))
                    r.done = true;
            }
            obj.destroyed = true;
            invokes.RemoveAll(i => i.owner.destroyed);
        }

        // Every object but the DontDestroyOnLoad ones, for a scene load.
        internal static void Clear()
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keep).ToList())
                DestroyNow(go);
            toDestroy.RemoveAll(o => o.destroyed);
            Physics2D.contacts.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly List<Action> scenes = new List<Action>();
        public static int activeSceneIndex { get; private set; } = -1;

        // The start program registers each scene's builder, in build order.
        public static void AddScene(Action build) { scenes.Add(build); }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.Clear();
            activeSceneIndex = sceneBuildIndex;
            Engine.loading = true;
            try { scenes[sceneBuildIndex](); }
            finally { Engine.loading = false; }
            // The scene is built and awakened within the LoadScene call, unlike Unity, where
            // LoadScene completes on the next frame.
            foreach (GameObject go in Engine.objects.Where(g => g.transform.parent == null).ToList())
                Engine.Awaken(go);
        }
    }
}
