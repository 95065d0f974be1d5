/*
 * Vertical ScrollRect that loops its content by recycling children while dragging. When the first
 * child scrolls fully above the viewport it moves to the end, and when the last child drops fully
 * below it moves to the front, with the content position reset to match. Positions are measured in
 * this scroll rect's local space, and edges are taken as center plus or minus half of sizeDelta.y.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class NoLimiteScrollView : UnityEngine.UI.ScrollRect
{
    public RectTransform[] rectchilds;
    public void Start()
    {
        // Snapshot of the children in their starting order; later reordering does not update it.
        rectchilds = new RectTransform[content.childCount];
        for (int i = 0; i < content.childCount;i++ )
        {
            rectchilds[i] = content.GetChild(i) as RectTransform;
        }
    }
    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
        if (eventData.delta.y > 0)
        {            
            // Needs at least two children under content.
            RectTransform childfirst = content.GetChild(0) as RectTransform;
            RectTransform childSecond = content.GetChild(1) as RectTransform;
            Vector3 convertVector = transform.InverseTransformPoint(childfirst.position.x, childfirst.position.y, childfirst.position.z);
            Vector3 convertVectorSecond = transform.InverseTransformPoint(childSecond.position.x, childSecond.position.y, childSecond.position.z);
            float firstChildY = convertVector.y;
            float secChildY = convertVectorSecond.y;
            float firstChildDownPos = firstChildY - childfirst.sizeDelta.y / 2;

            // The viewport top is taken as half its height plus its local y.
            if (firstChildDownPos > viewport.sizeDelta.y / 2 + viewport.localPosition.y)
            {
                content.anchoredPosition = new Vector2(content.anchoredPosition.x, secChildY + childSecond.sizeDelta.y / 2);
                childfirst.SetAsLastSibling();
            }
        }
        else if (eventData.delta.y < 0)
        {
            RectTransform child = this.content.GetChild(this.content.childCount - 1) as RectTransform;
            RectTransform childSecond = this.content.GetChild(this.content.childCount-2) as RectTransform;
            Vector3 convertVector = transform.InverseTransformPoint(childSecond.position.x, childSecond.position.y, childSecond.position.z);
            Vector3 convertVectorF = transform.InverseTransformPoint(child.position.x, child.position.y, child.position.z);
            float secY = convertVector.y;
            float firstChildY =convertVectorF.y;
            float firstChildUpPos = firstChildY + child.sizeDelta.y / 2;
            // The bottom threshold here is half the viewport height minus its local y.
            if (firstChildUpPos < viewport.sizeDelta.y / 2 - viewport.localPosition.y)
            {
                content.anchoredPosition = new Vector2(content.anchoredPosition.x, secY - childSecond.sizeDelta.y / 2);
                child.SetAsFirstSibling();
            }
        }

    }
}
