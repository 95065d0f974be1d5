/*
 * Updates a tier label and sprite from MessageCenter for the component's lifetime. On an
 * "Update_UIShow_User_Segment" message with data, it casts the data to SegmentBodyData and passes
 * it to the virtual UpdateSegmentUI, which subclasses can override to change what is shown.
 */
using UnityEngine;

public class UpdateSegmentShowUI : MonoBehaviour, IBaseMHandle
{
    [SerializeField] protected UILabel SegmentNameLable;
    [SerializeField] protected UISprite SegmentNameSprite;

    protected virtual void Awake()
    {
        MessageCenter.MCenter.RegListMessage(this);
    }

    protected virtual void OnDestroy()
    {
        MessageCenter.MCenter.DelListMessge(this);
    }

    protected virtual void UpdateSegmentUI(SegmentBodyData segmentBody)
    {
        SegmentNameLable.text = segmentBody.SegmentName + " " + GameTool.GetLoumaNumber(segmentBody.SegmentGrade);
        SegmentNameSprite.spriteName = "_" + segmentBody.SegmentName;
    }

    public virtual void GetMessage(string messageName, object data)
    {
        if (messageName == "Update_UIShow_User_Segment" && data != null)
        {
            SegmentBodyData sbd = (SegmentBodyData)data;
            UpdateSegmentUI(sbd);
        }
    }
}
