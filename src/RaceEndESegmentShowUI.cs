/*
 * Uses the base segment display for the "Update_UIShow_Enemy_Segment" message, casting its
 * non-null data to SegmentBodyData.
 */
using UnityEngine;




public class RaceEndESegmentShowUI : UpdateSegmentShowUI
{
    protected override void Awake()
    {
        base.Awake();
    }
    public override void GetMessage(string messageName, object data)
    {
        if (messageName == "Update_UIShow_Enemy_Segment" && data != null)
        {
            SegmentBodyData segmentBody = (SegmentBodyData)data;
            UpdateSegmentUI(segmentBody);
        }
    }
}
