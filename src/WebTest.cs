/*
 * On Start, prints the text that ConfigFile.GetUrltoHtml returns for a local bundle URL, then
 * prints what ConfigFile.ReadLocalCfg returns for that URL and for a JSON text URL.
 */
using UnityEngine;

public class WebTest : MonoBehaviour {
    string str;
    string localurl = "C:/Users/devuser/AppData/LocalLow/ElriRo/UI/MainMenuUI/MainMenuUI13.assetbundle";
    string cc = "file:///C:/Users/devuser/AppData/LocalLow/ElriRo/UI/MainMenuUI/MainMenuUI13.assetbundle";
    string romoteurl = ConfigFile.ServerUrl("http://203.0.113.26/beargame/LocalRepository/SoltadexBearUI/UI/MainMenuUI/MainMenuUI13.assetbundle");
    string _initJson = "file:///C:/Users/devuser/AppData/LocalLow/ElriRo/Json/InitJson/AInitJson.txt";
    // Use this for initialization
    void Start()
    {
        // Appends ?v plus a random number from 0 to 1, so each run requests a different URL
        // string, for example ending in ?v0.37.
        str = ConfigFile.GetUrltoHtml(cc + "?v" + Random.Range(0f, 1f));
        print(str);

        print(_initJson);
        print("dfdf  " + ConfigFile.ReadLocalCfg(cc));
        print("dfdf  " + ConfigFile.ReadLocalCfg(_initJson));
    }

    // Update is called once per frame
    void Update () {
		
	}
}
