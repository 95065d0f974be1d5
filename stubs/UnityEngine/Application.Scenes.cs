// Stand-in for the scene members of UnityEngine.Application (Unity engine; the rest of this partial class is in
// Device/Application.cs): the old LoadLevel calls, which go through SceneManager.


namespace UnityEngine
{
    public sealed partial class Application
    {
        [System.Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(string name) { UnityEngine.SceneManagement.SceneManager.LoadScene(name); }

        [System.Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(int index) { UnityEngine.SceneManagement.SceneManager.LoadScene(index); }

        [System.Obsolete("Use SceneManager.LoadSceneAsync")]
        public static AsyncOperation LoadLevelAsync(string levelName) { return UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(levelName); }

        [System.Obsolete("Use SceneManager.LoadSceneAsync")]
        public static AsyncOperation LoadLevelAsync(int index) { return UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(index); }

        [System.Obsolete("Use SceneManager.GetActiveScene().name")]
        public static string loadedLevelName { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }

        [System.Obsolete("Use SceneManager.GetActiveScene().buildIndex")]
        public static int loadedLevel { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex; } }
    }
}
