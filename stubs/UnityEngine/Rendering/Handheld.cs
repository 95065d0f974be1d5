// Stand-in for UnityEngine.Handheld and FullScreenMovieControlMode (Unity's handheld-device calls). There is no
// screen to show a movie on: playing one logs the call and returns at once, as a movie the user skipped.
namespace UnityEngine
{
    public enum FullScreenMovieControlMode
    {
        CancelOnInput = 2,
    }

    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Debug.Log("Handheld.PlayFullScreenMovie: " + path + " (" + controlMode + ")");
            return true;
        }
    }
}
