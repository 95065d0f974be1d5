/*
 * Handles the server's replies to fight requests, which PhotonManager routes here for operation
 * code 4, and branches on the sub-code. Sub-code 0 reads an integer from parameter 0 and prints
 * it. Sub-code 13 parses parameter 0 as a JSON array of PlayerDto and passes it to
 * FindSisterFightView.Instance, so that view must have run Awake first. Sub-codes 3 and 4 are
 * accepted and ignored.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using MobaCommon.Dto;
using MobaCommon;
using LitJson;

public class FindSisterFightReceiver : MonoBehaviour, IReceiver {
    public void OnReceive(byte subCode, OperationResponse response) {
        switch (subCode) {
            case 4://查找是否有对手
                break;
            case 0://查找是否有对手
                // Unboxing to int throws if the server put any other type under key 0.
                int ss = (int)response[(byte)0];
                onEnter(ss);
                break;
            case 3://准备
                break;
            case 13://开始
                StartMatchGame(response);
                break;
            default: break;
        }
    }
    private void StartMatchGame(OperationResponse response) {
        print(response.DebugMessage);
        // The parameter must hold JSON text for an array of players; LitJson maps each element to
        // a PlayerDto.
        PlayerDto[] dto = JsonMapper.ToObject<PlayerDto[]>(response[(byte)0].ToString());
       
        FindSisterFightView.Instance.UpdataView(dto);
    }
    private void onEnter(int mess) {
        print(mess);
    }
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
}
