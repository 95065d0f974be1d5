/*
 * Drives this object's UISlider from a value fetched through call 1104. Awake registers the
 * behavior and caches the slider, and each UpdateInfo refreshes it.
 */
using UnityEngine;

public class EXPBhv : BaseBhv
{
    private UISlider expSlider;
    private BehaviorState BS = new BehaviorState();

    public EXPBhv()
    {
    }

    protected override void Awake() {
        base.Awake();
        Init();
    }
    protected override void InitSub(params object[] data)
    {
        expSlider = GetComponent<UISlider>();
    }
    /// <summary>
    /// 更新信息
    /// </summary>
    /// <param name="data"></param>
    public override void UpdateInfo(params object[] data)
    {
        CallBehavoirMethod(1104, BS);
        // BehaviorData must hold a boxed float, or the cast throws.
        expSlider.value =(float)BS.BehaviorData;
    }

}
