/*
 * Moves the ARPaintModel and the HuaKuangSceneParent frame back to reset transforms that are found
 * by name at start. Two paths lead here. A click on this object always restores both position and
 * rotation. The SetArPaintModelToCameraCenter event passes a bool that decides whether the
 * rotation is restored as well. Both paths look up their targets again on every call.
 */
using UnityEngine;

public class GoReset : MonoBehaviour
{
    Transform resetPos;
    Transform huakuangResetPos;
    /// <summary>
    /// 画框父物体
    /// </summary>
    private Transform HuaKuangSceneParent;
    // Use this for initialization
    void Start()
    {
        // Registered here and removed in OnDestroy, so the handler goes away together with this
        // component.
        EventListener.registerEvent("SetArPaintModelToCameraCenter", SetArPaintModelToCameraCenter);
        // The resetPos and huakuangResetPos objects must exist when Start runs, because both
        // handlers read these cached transforms.
        resetPos = GameObject.Find("resetPos").transform;
        huakuangResetPos = GameObject.Find("huakuangResetPos").transform;
        UIEventListener.Get(gameObject).onClick = ResetHandle;
    }

    void OnDestroy()
    {
        EventListener.deleteEvent("SetArPaintModelToCameraCenter", SetArPaintModelToCameraCenter);
    }
    /// <summary>
    /// 返回摄像机中心
    /// </summary>
    public void SetArPaintModelToCameraCenter(object go)
    {
        ARPaintModel qiu = FindObjectOfType(typeof(ARPaintModel)) as ARPaintModel;
        //返回画框中心
        GameObject HuaKuangSceneParentGo = GameObject.Find("HuaKuangSceneParent");
        // The frame is optional; when no HuaKuangSceneParent exists, only the model is reset.
        if (HuaKuangSceneParentGo != null)
        {
            HuaKuangSceneParent = HuaKuangSceneParentGo.transform;
            HuaKuangSceneParent.position = huakuangResetPos.position;
            HuaKuangSceneParent.rotation = huakuangResetPos.rotation;
        }
        // The event payload must be a boxed bool: true moves the model only, false also copies the
        // rotation.
        bool isReal = (bool)go;
        if (isReal)
        {
            qiu.gameObject.transform.position = resetPos.transform.position;
        }
        else
        {
            qiu.gameObject.transform.position = resetPos.transform.position;
            qiu.gameObject.transform.rotation = resetPos.rotation;
        }
    }

    public void ResetHandle(GameObject go)
    {
        GameObjectReset();


    }
    /// <summary>
    /// //返回画框中心
    /// </summary>
    private void GameObjectReset()
    {
        ARPaintModel qiu = FindObjectOfType(typeof(ARPaintModel)) as ARPaintModel;
        GameObject HuaKuangSceneParentGo = GameObject.Find("HuaKuangSceneParent");
        if (HuaKuangSceneParentGo != null)
        {
            HuaKuangSceneParent = HuaKuangSceneParentGo.transform;
            HuaKuangSceneParent.position = huakuangResetPos.position;
            HuaKuangSceneParent.rotation = huakuangResetPos.rotation;
        }
        qiu.gameObject.transform.position = resetPos.transform.position;
        qiu.gameObject.transform.rotation = resetPos.rotation;
    }
}
