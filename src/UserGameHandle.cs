/*
 * Abstract contract for a participant in an answer round: lifecycle calls from AnsInit and
 * AnsStart through AnsEnd, answer outcomes, prop use, a per-frame m_Update and coin and answer
 * totals. Init does nothing unless overridden.
 */
using UnityEngine;

public abstract class UserGameHandle : NotUIBehavior,IUserGameHandle
{

    public virtual void Init()
    {
    }



    public abstract void AnsInit();

    public abstract void AnsStart();

    public abstract void AnsRight(object data);

    public abstract void AnsthisqdEnd();

    public abstract void AnsWrong();

    public abstract void AnsEnd(AnsEndState aes);

    public abstract void UserProp(int qindex);

    public abstract void m_Update();

    public abstract void Dispose();

    public abstract int GetAnsCoins();

    public abstract int GetRightCoins();

    public abstract int GetAnsCount();
}
