/*
 * Confirmation dialog for leaving. CancelBack hides it. EnterBack sends operation 19 when iSpiP
 * and IsRemote are both set, then sends GameMgr messages 2008 with true and 5007, then hides the
 * dialog.
 */
using UnityEngine;

public class RemoteBackPrompt : MonoBehaviour
{
    public void CancelBack()
    {
        gameObject.SetActive(false);
    }

    public void EnterBack()
    {
        if (ServiceManager.Instance.iSpiP && GameMgr.Instacne.IsRemote)
            Singleton<PhotonManager>.Instance.Request(1, 19, new object[] { GameData.Player.id });

        AnsEndState aes = AnsEndState.None;
        GameMgr.Instacne.CallBehavoirMethod(2008,null,new object[] { true});
        GameMgr.Instacne.CallBehavoirMethod(5007, null);
        CancelBack();
    }
}
