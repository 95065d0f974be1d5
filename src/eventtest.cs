/*
 * dispatch logs the game time and broadcasts STORY_DOWNLOAD_COMPLETE carrying the boxed int 1.
 */
using UnityEngine;

public class eventtest : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void dispatch()
    {
        ValnoniaDebug.Log(Time.time);
        EventListener.dispatchEvent("STORY_DOWNLOAD_COMPLETE", 1);
    }

    /// <summary>
    /// The payload must be a boxed int, else the cast throws.
    /// </summary>
    void OnDownloadComplete(object data)
    {
        ValnoniaDebug.Log(Time.time);
        ValnoniaDebug.Log((int)data);
    }
}
