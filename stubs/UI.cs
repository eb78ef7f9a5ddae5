/*
 * Stand-in of the Unity engine (not Unity itself): UI, events, scenes and navigation agents.
 */
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => new List<UnityAction>(listeners).ForEach(l => l());
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }

        public Image image;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static int active;

        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static void Reset()
        {
            active = 0;
            sceneLoaded = null;
        }

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        // The scene's objects go at the end of the frame; then sceneLoaded builds the new one.
        public static void LoadScene(int sceneBuildIndex) => EngineLoop.sceneToLoad = sceneBuildIndex;

        internal static void Load(int index)
        {
            active = index;
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination { get; private set; }
        internal bool hasPath;

        /// <summary>
        /// Always returns true and marks a path at once, after which Physics.Simulate moves the
        /// object in a straight line to the target; Unity's agent plans a route on the NavMesh and
        /// can fail.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }
    }
}
