// Stand-in for UnityEngine.GUI (Unity's immediate-mode GUI) and UnityEngine.GL (low-level graphics). The stand-in
// never calls OnGUI and draws nothing: a GUI button is never pressed, a label shows nowhere.
namespace UnityEngine
{
    public static class GUI
    {
        public static bool Button(Rect position, string text) { return false; }

        public static void Label(Rect position, string text) { }
    }

    public static class GL
    {
        // The projection matrix as the graphics device uses it: the stand-in's device takes Unity's own convention.
        public static Matrix4x4 GetGPUProjectionMatrix(Matrix4x4 proj, bool renderIntoTexture) { return proj; }
    }
}
