/*
 * Simulated opponent for remote matches. InitSub records the enemy's id, name and grade and
 * prepares the prop table, game state and weight dictionary. AnsInit gives every remote prop in
 * PropT a grade-dependent weight. AnsStart schedules the first answer and enables the component.
 * While the game state is Answering, Update sends a right-answer request each time AnsTimer
 * passes, rescheduling with a delay from nextAnsTimer.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class RemoteAIMgr :BaseBhv
{

    private float AnsTimer;
    private float UsePTimer;

    private OtherUser EnemyUser;

    private BehaviorState BS = new BehaviorState();
    private BehaviorState BSg = new BehaviorState();

    private IGetTableITemFromIndex PropT;

    private ARGameState arGS;

    private Dictionary<IPropHandle, int> AIProps;

    protected override void Awake()
    {
        base.Awake();
    }

    public void AnsRight(bool IsAIAns = true)
    {
        // Rescheduling happens first; called with false it only pushes back the AI's next answer.
        AnsTimer = Time.time + nextAnsTimer();

        if (IsAIAns)
        {
            // BS is reused, so the answer from 1308 is read before the 1307 call overwrites
            // BehaviorData with the grade.
            GameMgr.Instacne.CallBehavoirMethod(1308, BS);
            int ans = (int)BS.BehaviorData;
            short acube = ARFacade.Instance.ReturnFirstAnsCube();
            GameMgr.Instacne.CallBehavoirMethod(1307,BS);
            int grad = (int)BS.BehaviorData;
            ServiceManager.Instance.RequireRight(new object[] {  ans,(int)acube,  grad });
        }
    }

    public void UserProp(int qindex)
    {
        if (arGS.GetAnsState() == AnsState.Answering)
        {
        }
    }

    public void m_Update()
    {
        if (arGS.GetAnsState() == AnsState.Answering)
        {
            if (Time.time >= AnsTimer)
                AnsRight();
        }
    }

    private float nextAnsTimer()
    {
        int gd = GameMgr.Instacne.userhandle.GetRankValue();

        // The delay is 0.1 + 50/(20+gd) plus 200*r1/(r2*gd + r3*50), with r1..r3 uniform in [0,1].
        // For gd 30 and all r at 0.5 it is 0.1 + 1 + 100/40 = 3.6 seconds. The random part grows
        // without bound as the divisor nears zero.
        float result = (0.1f + (50f / (20 + gd))) + (UnityEngine.Random.Range(0f, 1f) * 200 / (UnityEngine.Random.Range(0f, 1f) * gd + UnityEngine.Random.Range(0f, 1f) * 50));

        MonoBehaviour.print ("AI Timer:" + result);
        return result;
    }

    private int nextUsePropTimer()
    {
        return 0;
    }

    public override void Dispose()
    {
        EnemyUser = null;
        enabled = false;
    }

    void Update()
    {
        m_Update();
    }

    public void AnsInit()
    {
        // AIProps is created in InitSub, so InitSub must run before AnsInit.
        AIProps.Clear();

        for (int i = PropT.GetTableCount(), j = 0; j < i; j++)
        {
            PropData pd = (PropData)PropT.GetObjFromIndex(j);
            if (pd!=null)
                if (pd.IsRemote)
                {
                    // Grade is bucketed by integer division by 100. Grade 0–99 gives 13 -
                    // Random.Range(-6, 6), i.e. 8 to 19. Grade 100–199 gives 13 - (9 +
                    // Random.Range(-2, 2)), i.e. 3 to 6.
                    int per = (13 - (EnemyUser.UserGrade / 100 * 9 + UnityEngine.Random.Range((EnemyUser.UserGrade / 100) * 4 - 6, 6 - (EnemyUser.UserGrade / 100) * 4)));
                    AIProps.Add(PropsFactory.PropFactoryMethod(false,pd),per);
                }
        }
        // Both timers start 10 seconds out, and AnsStart replaces them when answering begins.
        AnsTimer = Time.time + 10;
        UsePTimer = Time.time + 10;
    }

    public void AnsStart()
    {
        AnsTimer = Time.time + nextAnsTimer();
        UsePTimer = Time.time + nextUsePropTimer();
        enabled = true;
    }

    protected override void InitSub(params object[] data)
    {
        if (EnemyUser == null)
            EnemyUser = new OtherUser();
        if (PropT==null)
            PropT = GameMgr.Instacne.tableSys.GetTable("PropT");
        if (arGS==null)
        arGS = ARFacade.Instance.arGameState;
        if (AIProps==null)
            AIProps = new Dictionary<IPropHandle, int>();
        AIProps.Clear();
        // data must hold id (int), name (string) and grade (int) in that order. These are
        // overwritten on every call, while the fields above are created only once.
        EnemyUser.UserId = (int)data[0];
        EnemyUser.UserName = (string)data[1];
        EnemyUser.UserGrade = (int)data[2];
    }
}
