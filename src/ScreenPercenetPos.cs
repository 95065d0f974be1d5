/*
 * Places a UI element at a fraction of its panel's half-size from the centre: PercentPosX 1 puts
 * it on the right edge, -1 on the left, and 0 centres it.
 */
using UnityEngine;

public class ScreenPercenetPos : MonoBehaviour
{
    [Range(-1, 1)]
    public float PercentPosX;
    [Range(-1, 1)]
    public float PercentPosY;

    private UIPanel panel;

    // Use this for initialization
    void Start()
    {

        // When no UIPanel is found above this object, Start returns early and the component stays,
        // but Update then does nothing.
        if (panel == null)
        {
            panel = GetParentComponent(typeof(UIPanel)) as UIPanel;
            if (panel == null)
            {
                return;
            }
            
        }
        // Example: a 1280 by 720 window with PercentPosX 0.5 and PercentPosY -1 gives x = 1280 *
        // 0.5 * 0.5 = 320 and y = 720 * 0.5 * -1 = -360.
        transform.localPosition = new Vector3(panel.GetWindowSize().x * 0.5f * PercentPosX, panel.GetWindowSize().y * 0.5f * PercentPosY);

        // Removes the component after the first placement, so the position is computed once.
        Destroy(this);
    }

    // Update is called once per frame
    void Update()
    {
        if (panel == null)
        {
            
            return;
        }
      

        transform.localPosition = new Vector3(panel.GetWindowSize().x * 0.5f * PercentPosX, panel.GetWindowSize().y * 0.5f * PercentPosY);
    }

    /// <summary>
    /// GetComponentInParent already searches this object and its ancestors. The loop climbs one
    /// level at a time and stops when the next parent is the root.
    /// </summary>
    private Component GetParentComponent(System.Type type)
    {
        Transform sheet = transform;
        Component comp = sheet.GetComponentInParent(type);
        while (comp == null)
        {
            if (sheet.parent == null || sheet.parent == transform.root) break;
            sheet = sheet.parent;
            comp = sheet.GetComponentInParent(type);
        }
        
        return comp;
    }
}
