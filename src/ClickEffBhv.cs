/*
 * Holds its Animator frozen on the state it starts in, remembering that state's hash, and replays
 * it from time zero at full speed whenever UpdateInfo is called.
 */
using UnityEngine;

public class ClickEffBhv : BaseBhv
{
    private Animator anim;

    void Start()
    {
        this.Init();
    }
    protected override void InitSub(params object[] data)
    {
        this.anim = GetComponent<Animator>();
        this.anim.speed = 0;
        this.nameHash = this.anim.GetCurrentAnimatorStateInfo(0).shortNameHash;
    }

    public override void UpdateInfo(params object[] data)
    {
        this.anim.speed = 1;
        this.anim.Play(this.nameHash, 0, 0);
    }

    private int nameHash;
}
