/*
 * Back button. On the answer screen it only opens the BackPrompt dialog. Otherwise it leaves at
 * once: when ServiceManager.iSpiP and GameMgr.IsRemote are both set it first sends operation 19
 * with the player id, then loads the previous scene and restores background music.
 */
using UnityEngine;

public class RemoteBackBhv : BaseBhv
{

    private UIButton btn;

    private GameObject rbp;

    public bool isAnsUI = true;

    void Start()
    {
        Init();
    }

    protected override void InitSub(params object[] data)
    {
        rbp = GameUtility.FindDeepChild(transform.root.gameObject, "UI Root/UI/BackPrompt").gameObject;

        btn = GetComponent<UIButton>();
        btn.onClick.Add(new EventDelegate(() =>
        {
            if (isAnsUI)
                rbp.SetActive(true);
            else
            {
                if (ServiceManager.Instance.iSpiP && GameMgr.Instacne.IsRemote)
                    Singleton<PhotonManager>.Instance.Request(1, 19, new object[] { GameData.Player.id });
                GameMgr.Instacne.LoadLastScene();
                GlobalUIManager.Instance.PlayBgMusic();   
            }
        }));
    }
}
