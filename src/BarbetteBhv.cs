/*
 * Shows the current question text and a remaining/total count on a banner. Values arrive in two
 * ways. They are pushed through the Updateqd callback that InitSub subscribes via id 2015. Or they
 * are pulled on id 5003, where the text and total come from the IData of id 2011 and the middle
 * value from id 2012.
 */
using UnityEngine;
using System.Collections;

public class BarbetteBhv : BaseBhv
{
    public GameObject qcontent;
    public GameObject qleftcount;
    public GameObject qallcount;

    protected override void InitSub(params object[] data)
    {
        CallBehavoirMethod(2015, null,
            AnsStaus.Updateqd, new UnityEngine.Events.UnityAction<object>((obj) =>
            {
                UpdateInfo(obj);
            })
            );
    }

    public override void UpdateInfo(params object[] data)
    {
        ArrayList ar = (ArrayList)data[0];
        // Expects [text, int, total]; lists of any other length are ignored.
        if (ar.Count == 3)
        {
            string cinfo = (string)ar[0];
            // Shows the total minus the middle value: with 2 and 5 the labels read "3 " and "/5 ".
            string cletfcount = (((int)ar[2]) - ((int)ar[1])).ToString();
            string callcoutn = ((int)ar[2]).ToString();
            qcontent.GetComponent<UILabel>().text = cinfo+" ";
            qleftcount.GetComponent<UILabel>().text = cletfcount+" ";
            qallcount.GetComponent<UILabel>().text = "/" + callcoutn+" ";
        }
    }

    protected override void InitID()
    {
        IDs.Add(5003);
    }

    protected override void CallMethod(short _id, BehaviorState BS, params object[] data)
    {
        if (_id == 5003)
        {
            BehaviorState bs = new BehaviorState();
            BehaviorState bs1 = new BehaviorState();
            CallBehavoirMethod(2011, bs);
            CallBehavoirMethod(2012, bs1);
            IData idata = (IData)bs.BehaviorData;
            ArrayList arry = new ArrayList() { (string)idata.GetValue("Content", System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public),(int)bs1.BehaviorData, (int)idata.GetValue("ansCount", System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public) };

            UpdateInfo(new object[] { arry});            

        }
    }
}
