// Stand-in for UnityEngine.AndroidJavaObject and AndroidJavaClass (Unity's bridge to Java on Android) and for the
// Java classes the app reaches through them: com.unity3d.player.UnityPlayer (static field currentActivity, the
// app's activity) and the voice plugin com.priralix.voicetest.MainActivity (static instance(), setContext(context),
// StartActivity1(), which opens the device's speech input). Each call is logged. The plugin answers by
// UnitySendMessage to a scene object, which the start delivers with `send OBJECT METHOD ARG`. A class, field or
// method the Java side does not have throws, as it does on a device.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string m_ClassName;

        internal AndroidJavaObject(string className)
        {
            m_ClassName = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("Android: " + m_ClassName + "." + methodName + "(" + string.Join(", ", Array.ConvertAll(args, Describe)) + ")");
            if (m_ClassName == JavaSide.VoicePlugin && (methodName == "setContext" && args.Length == 1 || methodName == "StartActivity1" && args.Length == 0))
                return;
            throw new Exception("java.lang.NoSuchMethodError: " + m_ClassName + "." + methodName);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            Debug.Log("Android: " + m_ClassName + "." + fieldName);
            if (m_ClassName == JavaSide.UnityPlayer && fieldName == "currentActivity")
                return (FieldType)(object)JavaSide.CurrentActivity;
            throw new Exception("java.lang.NoSuchFieldError: " + m_ClassName + "." + fieldName);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            Debug.Log("Android: " + m_ClassName + "." + methodName + "(" + string.Join(", ", Array.ConvertAll(args, Describe)) + ")");
            if (m_ClassName == JavaSide.VoicePlugin && methodName == "instance" && args.Length == 0)
                return (ReturnType)(object)JavaSide.VoicePluginInstance;
            throw new Exception("java.lang.NoSuchMethodError: " + m_ClassName + "." + methodName);
        }

        public void Dispose()
        {
        }

        private static string Describe(object arg)
        {
            AndroidJavaObject javaObject = arg as AndroidJavaObject;
            return javaObject != null ? javaObject.m_ClassName : Convert.ToString(arg);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
            if (className != JavaSide.UnityPlayer && className != JavaSide.VoicePlugin)
                throw new Exception("java.lang.ClassNotFoundException: " + className);
        }
    }

    /// <summary>The Java objects the app can reach.</summary>
    internal static class JavaSide
    {
        internal const string UnityPlayer = "com.unity3d.player.UnityPlayer";
        internal const string VoicePlugin = "com.priralix.voicetest.MainActivity";
        internal static readonly AndroidJavaObject CurrentActivity = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
        internal static readonly AndroidJavaObject VoicePluginInstance = new AndroidJavaObject(VoicePlugin);
    }
}
