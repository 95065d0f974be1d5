/*
 * Lazily created singleton that holds a loading progress value and an EventSystem on which the
 * "LoadingUI" event is registered and dispatched. Dispose removes that event and drops the
 * instance, so the next Instance access builds a fresh one.
 */
using UnityEngine;

public class Loading
{
	public float _progress;
    private static Loading _instance;
    private EventSystem eventSystem;
    private Loading()
    {
        eventSystem = new EventSystem();
        eventSystem.Init();
    }
	public float Progress
	{
		get{
			return _progress;
		}
	}

	public static Loading Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new Loading();
			}
			return _instance;
		}
	}
    public void registerLoadingUI(EventSystem.Callback callback)
    {
        eventSystem.registerEvent("LoadingUI", callback);
    }

    public void dispatchLoadingUI(object data)
    {
        eventSystem.dispatchEvent("LoadingUI", data);
    }

    public void Dispose()
    {
        eventSystem.deleteEvent("LoadingUI");
        eventSystem = null;
        _instance = null;
    }


	public void SetLoadProgress(float progress)
	{
		this._progress = progress;
	}
}
