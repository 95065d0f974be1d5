using UnityEngine;
using System.IO;

public class ControlBg : MonoBehaviour {
    public GameObject bg, warning_bg;
    private string path = Application.persistentDataPath + "/Resources/Settings/UIJsonBuilding.txt";
	void Start () {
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
