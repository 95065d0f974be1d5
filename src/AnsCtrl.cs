/*
 * Answer-phase handler: AnsEnd returns the win flag boxed as an object, and AnsContinue restarts
 * the countdown from the current question's timer and reports true.
 */
using UnityEngine;

public class AnsCtrl  : IAnsHandle, IAnsContinueHandle ,IAnsEndHandle, IAnsStartHandle{
    public AnsCtrl(){
         
    }

    public object AnsEnd(bool iswin)
    {
        return iswin;
    }

    public bool AnsContinue()
    {
        ansData.timer = ansData.qd.timer;
        return true;
    }

    public void AnsStart()
    {
    }
}
