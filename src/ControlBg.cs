/*
 * Picks the background at start. The normal one shows when UIManager reports a connection. The
 * warning one shows when offline and the cached UI settings file is missing. Offline with the file
 * present, both keep their scene state.
 */
using UnityEngine;
using System.IO;

public class ControlBg : MonoBehaviour {
    public GameObject bg, warning_bg;
    private string path;
	void Start () {
        path = Application.persistentDataPath + "/Resources/Settings/UIJsonBuilding.txt";
        if(UIManager.CheckInternet())
        {
            bg.SetActive(true);
            warning_bg.SetActive(false);
        }else{
            if (!File.Exists(path))
            {
                bg.SetActive(false);
                warning_bg.SetActive(true);
            }
        }
	}
	
	void Update () {
	
	}
}
