/*
 * Opens the collection panel through PanelManager when this object is clicked.
 */
using UnityEngine;

public class CollectionButton : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

    void OnClick () {
        PanelManager.instance.LoadPanel(PanelType.collection);
    }
}
