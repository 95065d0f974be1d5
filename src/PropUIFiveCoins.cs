/*
 * Reuses the double-coins button and its slider. After the base InitSub, it rebinds the name and
 * index to the PropFiveCoins row.
 */
using UnityEngine;

public class PropUIFiveCoins : PropUIdoubleCoins
{
    protected override void InitSub()
    {
        base.InitSub();
        PropData pd = (PropData)GameFacade.Instance.GetObjFromIndex("PropT", PropFiveCoins.PINDEX - 1);
        PropName = pd.Name;
        PIndex = pd.SerialNum;
    }
}
