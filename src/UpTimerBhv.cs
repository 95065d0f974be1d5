/*
 * Shows a time as MM:SS. Values are pushed through the UpTimeqd callback that InitSub subscribes
 * via id 2015, or pulled on id 5010 from id 2104. Each pushed value also moves timer one second
 * ahead. While the game state is Answering, Update calls id 2103 once that moment has passed.
 */
using UnityEngine;

public class UpTimerBhv : BaseBhv 
{
    public UILabel lable;

    /// <summary>
    /// Must be set by InitSub from an ARGameState argument, since Update reads it once isInit is
    /// true.
    /// </summary>
    ARGameState args = null;

    bool isInit = false;

    /// <summary>
    /// Time.time after which Update calls id 2103. It is set one second after each pushed value.
    /// </summary>
    float timer = 0;

    BehaviorState bst = new BehaviorState();
    protected override void InitSub(params object[] data)
    {
        if (data != null)
        {
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] == null)
                    continue;
                if (GameTool.IsEqualClass(data[i], "ARGameState"))
                {
                    args = (ARGameState)data[i];
                }
               }
           
        }

        CallBehavoirMethod(2015, null,
            AnsStaus.UpTimeqd, new UnityEngine.Events.UnityAction<object>((obj) =>
            {
                UpdateInfo(obj);
                timer = Time.time + 1;
            })
            );
        isInit = true;
    }

    public override void UpdateInfo(params object[] data)
    {
        // data[0] must be an int number of seconds; 125 shows 02:05.
        int times = (int)data[0];
        int fen = times / 60;

        int miao = fen == 0 ? times : times % 60;

        int sfen = fen / 10;
        int gfen = sfen > 0 ? fen % 10 : fen;

        int smiao = miao / 10;
        int gmiao = smiao > 0 ? miao % 10 : miao;

        lable.text = sfen.ToString()+gfen.ToString() + ":" + smiao.ToString()+gmiao.ToString();
    }

    void Update()
    {
        if (!isInit)
            return;
        if (args.GetAnsState() == AnsState.Answering)
        {
            // Nothing here moves timer forward, so id 2103 is called on every frame until the next
            // pushed value arrives.
            if (Time.time > timer)
            {
                CallBehavoirMethod(2103, null);
            }
        }
    }

    protected override void InitID()
    {
        IDs.Add(5010);
    }

    protected override void CallMethod(short id, BehaviorState BS, params object[] data)
    {
        if (id == 5010)
        {
            // Reads the time from id 2104 into the shared bst and hands it to UpdateInfo, which
            // reads it as data[0].
            CallBehavoirMethod(2104, bst);
            UpdateInfo(bst.BehaviorData);
        }
    }
}
