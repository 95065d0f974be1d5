/*
 * Adds TalkingDataMgr.Instance.GameRank to this NGUI button's click handlers in Awake.
 */
using UnityEngine;

public class RankTalkingData : MonoBehaviour {

	void Awake () {
        GetComponent<UIButton>().onClick.Add(new EventDelegate(TalkingDataMgr.Instance.GameRank));

	}
}
