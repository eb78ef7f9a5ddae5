/*
 * Stand-in of the Unity engine (not Unity itself): the player loop, time, input and coroutines.
 * The host (the example, a test) builds a scene's objects, holds keys and runs frames here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Object> toDestroy = new List<Object>();
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();
        internal static int? sceneToLoad;
        internal static int frameCount;

        public static float deltaTime = 0.02f;
        public static Vector2 mouseDelta;
        public static Vector3 mousePosition;

        // Forgets every object and all state, as a fresh start of the game in scene 0.
        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            held.Clear();
            heldBefore.Clear();
            sceneToLoad = null;
            mouseDelta = default;
            Time.time = 0;
            Random.generator = new System.Random(1);
            Physics.Reset();
            SceneManager.Reset();
            RenderSettings.fog = false;
            RenderSettings.fogDensity = 0.01f;
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }

        // Runs frames with the given keys held in each; a key held in the frame before is not down again.
        public static void Run(int frames, params KeyCode[] keys)
        {
            for (int i = 0; i < frames; i++) Frame(keys);
        }

        // Runs frames for the given time in seconds.
        public static void RunFor(float seconds, params KeyCode[] keys) => Run((int)Math.Round(seconds / deltaTime), keys);

        static void Frame(KeyCode[] keys)
        {
            heldBefore = held;
            held = new HashSet<KeyCode>(keys);
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            frameCount++;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken))
                if (b.gameObject.activeInHierarchy)
                {
                    b.awoken = true;
                    b.Receive("Awake");
                }
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
                if (b.isActiveAndEnabled)
                {
                    b.started = true;
                    b.Receive("Start");
                }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
                if (b.isActiveAndEnabled && b) b.Receive("Update");
            foreach (Coroutine c in coroutines.ToList()) Step(c);
            Physics.Simulate();
            Physics.SendMessages();
            EndOfFrame();
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        // Resumes a coroutine when what it waits for is over, and runs it to its next yield.
        internal static void Step(Coroutine c)
        {
            object waiting = c.waiting;
            if (c.started && (c.frame == frameCount || waiting is WaitForSeconds wait && Time.time + 1e-4f < wait.until
                || waiting is WaitWhile whileWait && whileWait.predicate()
                || waiting is Coroutine inner && !inner.done)) return;
            c.started = true;
            c.frame = frameCount;
            while (c.stack.Count > 0 && c.owner && c.owner.gameObject.activeInHierarchy)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    // As in the engine, a coroutine that throws is logged and ends.
                    Debug.Log(e);
                    break;
                }
                if (!more)
                {
                    c.stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                if (top.Current is WaitForSeconds next) next.until = Time.time + next.seconds;
                c.waiting = top.Current;
                return;
            }
            c.done = true;
            coroutines.Remove(c);
        }

        internal static void StopInactiveCoroutines()
        {
            foreach (Coroutine c in coroutines.ToList())
                if (!c.owner || !c.owner.gameObject.activeInHierarchy)
                {
                    c.done = true;
                    coroutines.Remove(c);
                }
        }

        static void EndOfFrame()
        {
            foreach (Object o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
            StopInactiveCoroutines();
            if (sceneToLoad is int index)
            {
                sceneToLoad = null;
                foreach (GameObject o in objects.ToList()) DestroyNow(o);
                coroutines.Clear();
                SceneManager.Load(index);
            }
        }

        static void DestroyNow(Object o)
        {
            if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var go = (GameObject)o;
            foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            go.destroyed = true;
            go.components.ForEach(component => component.destroyed = true);
            go.transform.parent?.children.Remove(go.transform);
            objects.Remove(go);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float fixedTime => time;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        internal float until;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitWhile : YieldInstruction
    {
        internal readonly Func<bool> predicate;

        public WaitWhile(Func<bool> predicate) => this.predicate = predicate;
    }

    public enum KeyCode
    {
        None, Space, Escape, LeftControl, LeftShift, A, D, E, F, I, S, W,
        Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Mouse0
    }

    public static class Input
    {
        public static Vector3 mousePosition => EngineLoop.mousePosition;

        public static bool GetKey(KeyCode key) => EngineLoop.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => GetKey(key) && !EngineLoop.heldBefore.Contains(key);
        public static bool GetKeyDown(string name) => GetKeyDown(Enum.Parse<KeyCode>(name, true));
        public static bool GetButtonDown(string buttonName) => buttonName == "Jump" && GetKeyDown(KeyCode.Space);
        public static bool GetMouseButtonDown(int button) => button == 0 && GetKeyDown(KeyCode.Mouse0);

        public static float GetAxis(string axisName) => axisName switch
        {
            "Horizontal" => (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.A) ? 1 : 0),
            "Vertical" => (GetKey(KeyCode.W) ? 1 : 0) - (GetKey(KeyCode.S) ? 1 : 0),
            "Mouse X" => EngineLoop.mouseDelta.x,
            "Mouse Y" => EngineLoop.mouseDelta.y,
            _ => 0
        };

        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }
}
