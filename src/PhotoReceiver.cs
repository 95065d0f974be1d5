/*
 * Handles player replies, which arrive under operation code 1. Sub-code 0 is a lookup result,
 * sub-code 1 confirms creation, and sub-code 2 carries the online player as JSON. A successful
 * lookup and a creation both send request code 1, sub-code 2. That reply fills GameData.Player
 * with the name cut to 8 characters and the division taken from the user system.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using MobaCommon.Dto;
using MobaCommon;
using LitJson;

/// <summary>
/// 玩家相关通讯
/// </summary>
public class PhotoReceiver : BaseReceiver {
    public override void OnReceive(byte subCode, OperationResponse response) {
        // The base handler runs first, before the sub-code branches here.
        base.OnReceive(subCode, response);
        switch (subCode) {
            case 0://查找大脑玩家
                onGetInfo(response.ReturnCode);
                break;
            case 1://创建
                onCreate();
                break;
            case 2://上线
                PlayerDto player = JsonMapper.ToObject<PlayerDto>(response[(byte)0].ToString());
                onOnline(player);
                break;
        }
    }
    public static PhotoReceiver Instance { get; private set; }
    void Awake() {
        Instance = this;
    }
    private void onOnline(PlayerDto dto) {
        GameData.Player = dto;
        // Example: a 10-character name keeps only its first 8 characters.
        if (GameData.Player.name.Length > 8) {
            GameData.Player.name = GameData.Player.name.Substring(0, 8);
        }
        GameData.Player.division = FindSisterManager.Instance.userSystem.GetRankValue();
    }
    private void onCreate() {
        playerOnline();
    }
    private void onGetInfo(int retCode) {
        // Return code -1 is ignored. Codes other than 0 and -2 also do nothing.
        if (retCode == -1) {
            return;
        }
        //成功
        if (retCode == 0) {
            playerOnline();
        }
        //没角色
        if (retCode == -2) {
            // A missing character leads to automatic creation only when PhotonManager has
            // IsAutoRegistAndLogin turned on.
            if (!PhotonManager.Instance.IsAutoRegistAndLogin) {
                return;
            }
            MainView.Instance.OnCreateClick(null);
        }
    }
    private void playerOnline() {
        PhotonManager.Instance.Request(1, 2);
    }
}
