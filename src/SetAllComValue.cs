/*
 * In OnValidate, walks this object and all its descendants depth-first and collects every UILabel.
 * Any label that has neither font nor trueTypeFont set gets the assigned font.
 */
using UnityEngine;
using System.Collections;

public class SetAllComValue : MonoBehaviour {

    public float mvalie;
    public Font font;
    ArrayList array;
    private void OnValidate()
    {
        ArrayList list = GetChildCom<UILabel>();
        for (int i = 0; i < list.Count; i++)
        {
            UILabel label = list[i] as UILabel;
            if (label.font == null && label.trueTypeFont == null)
            {
                label.trueTypeFont = font;
            }
        }
    }
    ArrayList GetChildCom<T>() where T : Component
    {
        if (array == null)
        {
            array = new ArrayList();
        }
            // The shared array is cleared before each walk, so labels from an earlier call are not
            // counted twice.
            array.Clear();
        GetChildComp<T>(transform);
        return array;
    }
    void GetChildComp<T>(Transform Tran) where T : Component
    {
        T temp = Tran.GetComponent<T>();
        if (temp != null)
        {
            array.Add(temp);
        }
        if (Tran.childCount != 0)
            for (int i = 0; i < Tran.childCount; i++)
            {
                GetChildComp<T>(Tran.GetChild(i));
            }
    }
}
