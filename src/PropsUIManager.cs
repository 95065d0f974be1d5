/*
 * Starts each prop button in the inspector array, in order; a null array starts none.
 */
using UnityEngine;
public class PropsUIManager : UIBase
{
    public PropUIBehavior[] PUIBehavior;

    public override void m_Start()
    {
        if (PUIBehavior != null)
        {
            for (int i = 0; i < PUIBehavior.Length; i++)
            {
                PUIBehavior[i].m_Start();
            }
        }
    }
}
