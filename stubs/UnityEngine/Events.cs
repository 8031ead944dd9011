// Stand-in for the Unity engine's UnityEngine.Events (UnityEvent and its generic forms) and
// UnityEngine.SceneManagement (SceneManager keeps the active scene's name; a load unloads the objects not
// kept by DontDestroyOnLoad, runs the builder the host registered for that name and raises sceneLoaded).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    [Serializable]
    public abstract class UnityEventBase
    {
        public abstract void RemoveAllListeners();
        public int GetPersistentEventCount() => 0;
    }

    /// <summary>Listeners run in the order added; a listener may add or remove listeners while it runs.</summary>
    [Serializable]
    public class UnityEventOf<TAction> : UnityEventBase where TAction : Delegate
    {
        protected readonly List<TAction> listeners = new List<TAction>();
        public void AddListener(TAction call) => listeners.Add(call);
        public void RemoveListener(TAction call) => listeners.Remove(call);
        public override void RemoveAllListeners() => listeners.Clear();
        public int listenerCount => listeners.Count;
    }

    [Serializable]
    public class UnityEvent : UnityEventOf<UnityAction>
    {
        public void Invoke()
        {
            foreach (var l in listeners.ToArray()) l();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventOf<UnityAction<T0>>
    {
        public void Invoke(T0 arg0)
        {
            foreach (var l in listeners.ToArray()) l(arg0);
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventOf<UnityAction<T0, T1>>
    {
        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (var l in listeners.ToArray()) l(arg0, arg1);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public bool isLoaded => true;
        public int buildIndex => -1;
    }

    public static class SceneManager
    {
        internal static string activeName = "";
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => new Scene { name = activeName };
        public static int sceneCount => 1;

        /// <summary>As in the engine, the load happens at the end of the current frame.</summary>
        public static void LoadScene(string sceneName) => EngineHost.QueueLoad(sceneName);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => EngineHost.QueueLoad(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName) => EngineHost.QueueLoad(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => EngineHost.QueueLoad(sceneName);

        internal static void ClearHandlers() => sceneLoaded = null;
        internal static void RaiseLoaded(string name) => sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single);
    }
}
