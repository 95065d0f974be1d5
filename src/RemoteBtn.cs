/*
 * Locks or unlocks a button by player grade. On click it loads scene "4" when the account is
 * signed in and the network is reachable; otherwise it pops a timed prompt effect.
 */
using UnityEngine;

public class RemoteBtn : MonoBehaviour
{
    AnsEffect prompt;
    void Start()
    {
        prompt = new AnsEffect(Resources.Load<GameObject>("AnsEffect/eff_promptLabel"), transform.root);
    }

    void Update()
    {
        if (MainFacade.Instance != null)
        {
            int grade = MainFacade.Instance.GetGrade();
            // Grade 10 or higher enables the collider and hides the "suo" child; grade 9 or lower
            // does the reverse.
            if (grade >= 10)
            {
                GetComponent<BoxCollider>().enabled = true;
                transform.Find("suo").gameObject.SetActive(false);
            }
            else
            {
                GetComponent<BoxCollider>().enabled = false;
                transform.Find("suo").gameObject.SetActive(true);
            }
            // Disabling the component stops Update after the first frame in which
            // MainFacade.Instance exists, so the lock state is set once.
            this.enabled = false;
        }
    }



    public void RemotePlay()
    {

        if (ConnectState.Instance.AccountState == ConnectStateEnum.SignIn&&Application.internetReachability!= NetworkReachability.NotReachable)
        {
            TalkingDataMgr.Instance.VsGame();
            SceneManager.LoadScene("4");
        }else
        {
            // The prompt shows a network-not-connected message, lasts 3 seconds and uses a small
            // upward vector.
            GameObject obj= prompt.Play(transform.parent,transform.parent.parent);
            obj.GetComponentInChildren<UILabel>().text ="网络未链接";
            PromptEffBehavoir pe = obj.GetComponent<PromptEffBehavoir>();
            pe.timer = 3f;
            pe.lifeVectory = new Vector3(0, 0.5f, 0);
            // Retries login only when the service is connected but the account is signed out.
            if (ConnectState.Instance.ServiceState == ConnectStateEnum.Connect && ConnectState.Instance.AccountState == ConnectStateEnum.SignOut)
            {
                ConnectState.Instance.AutoLogin();
            }
        }
    }
}
