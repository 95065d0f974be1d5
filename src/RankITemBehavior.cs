/*
 * Maps each child's name to its Text in Start, so UpdateInfo can set a label by name.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class RankITemBehavior : MonoBehaviour {

    public Dictionary<string, Text> showtxt = new Dictionary<string, Text>();

	// Use this for initialization
	void Start () {
        for (int i = 0; i < transform.childCount; i++) {
            var text = transform.GetChild(i).GetComponent<Text>();
            if (text != null) {
                // If two children share a name, the last Text found is kept.
                showtxt[transform.GetChild(i).name] = text;

            }
        }
	}

    public void UpdateInfo(string _name,string info) {
        // Unknown names, and calls made before Start has filled the map, change nothing.
        if (showtxt.ContainsKey(_name)) {
            showtxt[_name].text = info;
        }
    }
}
