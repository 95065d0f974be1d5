/*
 * Wraps two native functions linked into the iOS player. Each public method calls its function
 * only on iPhone, so on other platforms it does nothing.
 */
using System.Runtime.InteropServices;

using UnityEngine;

public static class InvokeIOS
{
    [DllImport("__Internal")]
    private static extern void _startUp();

    [DllImport("__Internal")]
    private static extern void _startRecording();

    public static void StartUp()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            _startUp();
    }

    public static void StartRecording()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            _startRecording();
    }
}
