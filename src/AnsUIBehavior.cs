/*
 * Places an answer icon under a given parent using its data, sizes its RectTransform and
 * BoxCollider, and loads its sprite from a Resources path built from the icon fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnsUIBehavior : AnsUIBaseBehavior
{
    
    public void Initional(AnsUIData data, Transform Tran)
    {
        ansUIData = data;
        // width and height must be stored as boxed ints; the cast unboxes them before they become
        // floats.
        float width = (int)data.Icon.GetValue("width", System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
        float heigth = (int)data.Icon.GetValue("height", System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
        float newindex = data.PosXIndex;
        float yewindex = data.PosYIndex;
        string url = (string)data.Icon.GetValue("Name", System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);

        transform.SetParent(Tran);
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        GetComponent<RectTransform>().sizeDelta = new Vector2(width, heigth);
        // The icon is centered on its cell span. For example, width 2, height 1, PosXIndex 1 and
        // PosYIndex 1 give localx -0.5 and localy 1.0.
        float localx = width / 2 + newindex - 1f;
        float localy = -(heigth / 2 + yewindex - 1f);
        transform.localPosition = new Vector3(localx - 1.5f, localy + 1.5f, 0);
        string Pic = (string)data.Icon.GetValue("url", System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
        // objname is the part of url after its last slash, or the whole string if there is no
        // slash.
        int dian = Pic.LastIndexOf("/");
        string objname = Pic.Substring(dian + 1, Pic.Length - 1 - dian);

        string PicName = "ARka_20170815/ARka_" + objname + "/" + "ARka_" + objname + "_" + url + "_" + (int)width + "X" + (int)heigth;
        this.gameObject.name = PicName;
        Sprite _d = Resources.Load<Sprite>(PicName);
        transform.GetComponent<Image>().sprite = _d;

        // The collider matches the icon size, with a thin depth of 0.01.
        GetComponent<BoxCollider>().size = new Vector3(width, heigth, 0.01f);
    }
}
