// Stand-in for UnityEngine.Font and UnityEngine.GUISkin (Unity engine): assets that are only referenced.
namespace UnityEngine
{
    public class Font : Object { }

    public class GUISkin : Object { }
}
