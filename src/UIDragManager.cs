/*
 * Lets a press-and-drag move target vertically only. OnPress stores the target's widget bounds and
 * the pointer's offset from its bottom edge. OnDrag follows the pointer with x fixed at the screen
 * centre.
 */
using UnityEngine;

public class UIDragManager : MonoBehaviour
{
    public Transform target;
    Vector3 offset;
    Bounds bounds;

    void OnPress(bool pressed)
    {
        if (target == null) return;

        if (pressed)
        {
            bounds = NGUIMath.CalculateRelativeWidgetBounds(target.transform);
            Vector3 pos = UICamera.currentCamera.WorldToScreenPoint(target.position);
            offset = new Vector3(0f, Input.mousePosition.y - (pos.y - bounds.size.y / 2f), 0);
        }
    }
    void OnDrag(Vector2 delta)
    {
        if (target == null) return;
        Vector3 pos = new Vector3(Screen.width/2, Input.mousePosition.y - offset.y, 0);
		// The bottom edge is clamped between Screen.height minus the bounds height and 0, then
		// raised by half the height; with a screen of 1000 and a height of 3000, the centre ends
		// up in the range -500 to 1500.
		if (pos.y > 0)
		{
			pos.y = 0;
		}
		if (pos.y < (Screen.height - bounds.size.y))
		{
			pos.y = Screen.height - bounds.size.y;
		}
		pos.y += bounds.size.y/2f;
        target.position = UICamera.currentCamera.ScreenToWorldPoint(pos);
    }
}
