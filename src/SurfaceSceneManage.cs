/*
 * Lazily created singleton that remembers the chosen surface name in memory and under the
 * PlayerPrefs key "LastKey".
 */
using UnityEngine;

public class SurfaceSceneManage {

    private static SurfaceSceneManage instance;
	private static string m_datafield = string.Empty;
	
     public static SurfaceSceneManage shared()
    {
        if (instance == null)
            instance = new SurfaceSceneManage();

        return instance;
    }

	public void  SetDataSurface(string name)
	{
		m_datafield = name;

		PlayerPrefs.SetString ("LastKey", m_datafield);
	}

	public string  GetDataSurface()
	{
		// The stored value wins; the in-memory name is used only when the key is absent.
		m_datafield = PlayerPrefs.GetString ("LastKey", m_datafield);
	
		return m_datafield;
	}
}
