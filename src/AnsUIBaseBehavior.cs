/*
 * Base for answer icons: holds the icon data and gets the icon name and the click result from it.
 */
using UnityEngine;

public class AnsUIBaseBehavior : UIBase
{
    protected AnsUIbaseData ansUIData;

    public string GetIconName()
    {
        string name = string.Empty;
        if (ansUIData != null)
        {
            name  = (string)ansUIData.Icon.GetValue("Name", System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);

        }
        return name;
    }



	/// <summary>
	/// Returns 0 when GameFacade.AnsRight accepts any id in QISysid, and 2 otherwise. Every id is
	/// checked, with no early exit.
	/// </summary>
	public virtual  int  OnClickListener()
	{

        if (ansUIData == null)
            return 2;
        int i = 2;

        for (int j = 0; j < ansUIData.QISysid.Count; j++)
        {
            if (GameFacade.Instance.AnsRight(ansUIData.QISysid[j]))
            {
                i = 0;
            }
        }
        return i;

	}

    public virtual void Dispose()
    {
        ansUIData.QISysid = null;
    }

    public virtual void PlayClickEff()
    {
    }

    public override void m_Start()
    {
    }
}
