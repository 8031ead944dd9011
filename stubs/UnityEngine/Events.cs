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

    [Serializable]
    public abstract class UnityEventBase { }

    /// <summary>Listeners run in the order added; a listener may add or remove listeners while it runs.</summary>
    [Serializable]
    public class UnityEventOf<TAction> : UnityEventBase where TAction : Delegate
    {
        protected readonly List<TAction> listeners = new List<TAction>();
        public void AddListener(TAction call) => listeners.Add(call);
        public void RemoveListener(TAction call) => listeners.Remove(call);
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
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string activeName = "";
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => new Scene { name = activeName };

        /// <summary>As in the engine, the load happens at the end of the current frame.</summary>
        public static void LoadScene(string sceneName) => EngineHost.QueueLoad(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName) => EngineHost.QueueLoad(sceneName);

        internal static void ClearHandlers() => sceneLoaded = null;
        internal static void RaiseLoaded(string name) => sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single);
    }
}
