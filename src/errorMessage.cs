/*
 * Shows one warning panel: the first ERROR_MESSAGE event clones the error prefab under this object
 * and passes it the ErrorWork's message and alert; hasInit then makes later events return early.
 */
using UnityEngine;
using UnityEngine.UI;

//测试案例,注意的是网络消息的绑定是和控制脚本是绑定的，在脚本未初始化时或脚本不存在时，消息是不进行转发的
public class errorMessage : MonoBehaviour
{
    public GameObject error;
    public bool hasInit = false;

    void Start()
    {

        EventListener.registerEvent("ERROR_MESSAGE", ErrorMessageLoad);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnDestroy()
    {
        EventListener.deleteEvent("ERROR_MESSAGE", ErrorMessageLoad);
    }

    private void ErrorMessageLoad(object data)
    {

        ValnoniaDebug.Log("出发了面板*****************************************");
        if (hasInit == true)
        {
            return;
        }
        // The payload must be an ErrorWork; any other type throws an InvalidCastException here.
        ErrorWork e = (ErrorWork) data;
        GameObject e1 = GameObject.Instantiate(error);
        e1.transform.SetParent(this.transform);
        e1.transform.position = Vector3.zero;
        e1.transform.localScale = Vector3.one;
        wrningplane pl =e1.GetComponent<wrningplane>();
        if (pl != null)
        {
            pl.em = this;
            pl.SetLabelText(e.messsage);
            pl.ea = e.ea;
        }
        // Set even when the clone has no wrningplane, so no second panel follows.
        hasInit = true;
    }
}

