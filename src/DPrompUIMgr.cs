/*
 * Each frame, hides the prompt UI when no ARFacade exists or no question is being answered;
 * otherwise shows it exactly when dpromp.isDeviate reports deviation between the camera and a
 * point 100 units behind point.
 */
using UnityEngine;

public class DPrompUIMgr : DPrompUIManager
{
    void Start()
    {
        m_Start();
    }
    void Update()
    {
        if (ARFacade.Instance == null)
        {
            if (prompUI.activeInHierarchy)
                prompUI.SetActive(false);
            return;
        }

        //当没处于答题时关闭
        if (ARFacade.Instance.arGameState.GetAnsState() != AnsState.Answering)
        {
            if (prompUI.activeInHierarchy)
                prompUI.SetActive(false);
            return;
        }

        isd = dpromp.isDeviate(CamT, -point.forward * 100);


        // Compared first so SetActive runs only when visibility actually changes.
        if (prompUI.activeInHierarchy != isd)
        {
            prompUI.SetActive(isd);
        }
    }
}
