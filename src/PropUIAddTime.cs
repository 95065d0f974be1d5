/*
 * Binds the prop button to the PropT row at index PropAddTimer.PINDEX - 1, taking the row's name
 * and serial number.
 */
using UnityEngine;
public class PropUIAddTime : PropUIBehavior {
    protected override void InitSub()
    {
        
        PropData pd = (PropData)GameFacade.Instance.GetObjFromIndex("PropT", PropAddTimer.PINDEX - 1);
        PropName = pd.Name;
        PIndex = pd.SerialNum;
    }

}
