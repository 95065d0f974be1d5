// Stand-in for UnityEngine.SceneManagement (Unity engine): SceneManager, Scene, LoadSceneMode. No scene files
// exist: loading a scene destroys every root that is not DontDestroyOnLoad, names the active scene, lets the
// start's scene table (StandIn.Player.SceneFiller) create the scene's objects, wakes them, sends OnLevelWasLoaded
// and raises sceneLoaded. The host logs each scene it loads ("[host] scene NAME").
// A load happens at the start of the next frame; an async load over the next frames.
using System;
using UnityEngine.Events;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        internal string m_Name;
        internal int m_BuildIndex;

        public string name { get { return m_Name; } }
        public int buildIndex { get { return m_BuildIndex; } }
    }

    public class SceneManager
    {
        sealed class SceneLoad : AsyncOperation
        {
            public string Name;
        }

        static Scene s_Active = new Scene { m_Name = "", m_BuildIndex = -1 };
        static string s_Pending;
        static SceneLoad s_PendingAsync;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return s_Active; }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        public static void LoadScene(int sceneBuildIndex) { LoadScene(NameOf(sceneBuildIndex), LoadSceneMode.Single); }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (Known(sceneName)) s_Pending = sceneName;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(NameOf(sceneBuildIndex), LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (!Known(sceneName)) return null;
            s_PendingAsync = new SceneLoad { Name = sceneName };
            return s_PendingAsync;
        }

        static string NameOf(int index)
        {
            return index >= 0 && index < Player.SceneNames.Length ? Player.SceneNames[index] : "#" + index;
        }

        internal static bool Known(string sceneName)
        {
            if (sceneName != null && Array.IndexOf(Player.SceneNames, sceneName) >= 0) return true;
            Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            return false;
        }

        // At the start of each frame: a load asked for in the last frame, or the next step of an async load.
        internal static void RunPending()
        {
            if (s_Pending != null)
            {
                string n = s_Pending;
                s_Pending = null;
                Load(n);
            }
            SceneLoad op = s_PendingAsync;
            if (op == null) return;
            if (op.m_Progress < 0.9f) op.m_Progress = Math.Min(0.9f, op.m_Progress + 0.3f);
            else if (op.allowSceneActivation)
            {
                s_PendingAsync = null;
                Load(op.Name);
                op.SetDone();
            }
        }

        internal static void Load(string sceneName)
        {
            foreach (GameObject root in Engine.s_Roots.ToArray())
                if (!root.m_DontDestroy) Engine.DestroyNow(root);
            s_Active = new Scene { m_Name = sceneName, m_BuildIndex = Array.IndexOf(Player.SceneNames, sceneName) };
            Debug.Log("[host] scene " + sceneName);
            Time.LevelLoaded();
            Engine.s_Loading = true;
            try
            {
                if (Player.SceneFiller != null) Player.SceneFiller(sceneName);
                Placeholders.FillPending();
            }
            finally
            {
                Engine.s_Loading = false;
            }
            foreach (GameObject root in Engine.s_Roots.ToArray())
                if (Object.IsAlive(root)) Engine.Activate(root);
            foreach (Object o in Engine.FindObjects(typeof(MonoBehaviour), true))
                if (Messages.Find(o.GetType(), "OnLevelWasLoaded") != null) Messages.Invoke((Component)o, "OnLevelWasLoaded", s_Active.m_BuildIndex, true);
            if (sceneLoaded != null) sceneLoaded(s_Active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            s_Active = new Scene { m_Name = "", m_BuildIndex = -1 };
            s_Pending = null;
            s_PendingAsync = null;
            sceneLoaded = null;
        }
    }
}
