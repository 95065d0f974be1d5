/*
 * Clicking this button asks PanelManager to show the panel chosen in m_PanelType.
 */
using UnityEngine;

public class PanelBack : MonoBehaviour {
    public PanelType m_PanelType;


	// Use this for initialization
	void Start () {
	 
	}

	// Update is called once per frame
	void Update () {
	 
	}

    void OnClick() {

        // Only all, kind and type are handled; any other value does nothing on click.
        switch (m_PanelType) {
            case  PanelType.all:
                PanelManager.instance.SelectPanel(PanelType.all);
                break;
            case PanelType.kind:
                PanelManager.instance.SelectPanel(PanelType.kind);
                break;
            case PanelType.type:
                PanelManager.instance.SelectPanel(PanelType.type);
                break;
        }
    }
}
