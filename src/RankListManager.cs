/*
 * Holds a fixed array of ITemCount slots and logs whatever is passed to SortiTem.
 */
using UnityEngine;
using LitJson;

public class RankListManager {
    public int ITemCount = 25;
    public RankList[] RankITems;

    public RankListManager() {
        // Sized from ITemCount at construction (25); later changes to ITemCount don't resize it,
        // and all slots start null.
        RankITems = new RankList[ITemCount];
    }

    public void SortiTem(object obj) {
        Debug.Log("-------"+obj.ToString()+"---------");
    }
}
