/*
 * Listens on MessageCenter from Awake to OnDestroy. On an "Update_UIShow_User_Segment" message
 * with non-null data, it shows the SegmentBodyData name and grade in iLabel and sets iSprite to
 * the name with a leading underscore.
 */
using UnityEngine;

public class ShowUserRank : MonoBehaviour,IBaseMHandle {
	[SerializeField]
	UILabel iLabel;
	[SerializeField]
	UISprite iSprite; 
	// Use this for initialization
	void Awake () {
		MessageCenter.MCenter.RegListMessage (this);
	}

	void OnDestroy(){
		MessageCenter.MCenter.DelListMessge (this);
	}

	public void GetMessage(object data){}
	/// <summary>
	/// Gets the message.修改玩家的段位显示
	/// </summary>
	/// <param name="messageName">Message name.</param>
	/// <param name="data">Data.</param>
	public void GetMessage(string messageName,object data){
		if (messageName == "Update_UIShow_User_Segment"&&data!=null) {
			SegmentBodyData sbd = (SegmentBodyData)data;
			string text=sbd.SegmentName +" "+GameTool.GetLoumaNumber(sbd.SegmentGrade);
			iLabel.text=text;
			iSprite.spriteName="_"+sbd.SegmentName;
		}
	}
}
