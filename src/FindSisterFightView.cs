/*
 * Lists fight players: on Start it sends request code 4, sub-code 0, and the receiver's sub-code
 * 13 reply later calls UpdataView with the player list.
 */
using MobaCommon.Dto;
using UnityEngine;

public class FindSisterFightView : MonoBehaviour {
    public UILabel playName;
    public static FindSisterFightView Instance;
    private void Awake() {
        Instance = this;
    }
    void Start () {
        PhotonManager.Instance.Request(4, 0);
    }
	public void UpdataView(PlayerDto[] plays) {
        foreach (var p in plays) {
            // Names are appended to whatever the label already shows, each followed by "--", so a
            // second call adds to the first list.
            playName.text += p.name + "--";
        }
    }
	// Update is called once per frame
	void Update () {
		
	}
}
