using UnityEngine;
using UnityEngine.Events;
using System.Collections;

public class AddBhv : BaseBhv
{

    public GameObject gradeTxt;// 等级
    public GameObject coinsTxt;// 金币
    public GameObject BtnEnter;// 确定对话框

    public GameObject PropOne;
    public GameObject PropTwo;

    public GameObject mContainer;



    protected override void InitSub(params object[] data)
    {
        // 注册 ok按钮 of关闭等级提示
        BtnEnter.GetComponent < UIButton>().onClick.Add(new EventDelegate(() => 
            {
                Debug.Log("AddGrade");
                UpdateInfo();
                CallBehavoirMethod(1109, null);
            }));
        
        // 注册回调 用于等级提升 有函数正在 执行调用回调函数
        CallBehavoirMethod(1118, null, UserState.AddGrade, new UnityAction<object>((obj) =>
        {
            BehaviorState ob = new BehaviorState();
            // 随机选择两种道具
            CallBehavoirMethod(1205, ob);
            m_Reward reward = (m_Reward)ob.BehaviorData;
            ArrayList list = reward.RewardProp(obj);

            foreach(object pobj in list)
            {
                IData pdata = (IData)pobj;
                // 玩家增加所奖励的道具
                CallBehavoirMethod(1105, null, (int)(pdata.GetValue("SerialNum")), 1);
            }

            list.Insert(0,obj);// 添加等级数据
            UpdateInfo(list);
        }));
    }

    /// <summary>
    /// 道具信息更新
    /// </summary>
    /// <param name="data">道具数据【pindex ：num】</param>
    public override void UpdateInfo(params object[] data)
    {
        if (data == null || data.Length == 0)
        {
            mContainer.SetActive(false);
            return;
        }
        mContainer.SetActive(true);

        // 道具数据
        ArrayList list = (ArrayList)data[0];
        IData oneData = null;
        IData twoData = null;
        int one_num = 0;
        int two_num = 0;
        if (list.Count > 1 )
        {
            oneData = (IData)list[1];
            for (int i = 1; i < list.Count; i++)
            {
               IData c =  (IData)list[i];
                Debug.Log(c);
               if (oneData == c)
                   one_num+= 1;
               else
                {
                    if(twoData == null)
                        twoData = c;
                    two_num += 1;
                }
            }
        }
        EmpData gradedata = (EmpData)list[0];
        gradeTxt.GetComponent<UILabel>().text = gradedata.Grade.ToString();
        coinsTxt.GetComponent<UILabel>().text = "+" + gradedata.RewardCoins.ToString();
        UISprite propone = PropOne.transform.Find("Prop").GetComponent<UISprite>();
        UILabel labelOne = PropOne.transform.Find("Label").GetComponent<UILabel>();
        UISprite propTwo = PropTwo.transform.Find("Prop").GetComponent<UISprite>();
        UILabel labelTwo = PropTwo.transform.Find("Label").GetComponent<UILabel>();

        if ( oneData != null)
        {
            int pindex = (int)(oneData.GetValue("SerialNum"));
            propone.spriteName = "daoju_" + pindex.ToString();
            labelOne.text = "+" + one_num.ToString();
            propone.enabled = true;
            labelOne.enabled = true;
        }
        else
        {
            propone.enabled = false;
            labelOne.enabled = false;
        }
        if (twoData != null)
        {
            int pindex =(int)(twoData.GetValue("SerialNum"));
            propTwo.spriteName = "daoju_" + pindex.ToString();
            labelTwo.text = "+" + two_num.ToString();
            propTwo.enabled = true;
            labelTwo.enabled = true;
        }
        else
        {
            propTwo.enabled = false;
            labelTwo.enabled = false;
        }

        // 播放动画效果
        Animator animator = GameUtility.FindDeepChild<Animator>(mContainer, "eff_shengji/gongxishengji");
        string stateName1 = animator.GetCurrentAnimatorClipInfo(0)[0].clip.name;
        animator.Play(stateName1, 0, 0f);
    }

    protected override void InitID()
    {
        IDs.Add((short)5004);
    }

    protected override void CallMethod(short id, BehaviorState BS, params object[] data)
    {
        object returnObj = null;
        switch (id)
        {
            case 5004:// 根据数据表 获取数据
                if (data[0] != null && GameTool.IsEqualBaseType(data[0], "ArrayList"))
                {
                    returnObj = true;
                    RewardProp(data[0]);
                }
                else
                {
                    returnObj = false;

                    BehaviorState ob = new BehaviorState();
                    CallBehavoirMethod(1109, ob);
                    if (ob.BehaviorData != null)
                        returnObj = true;
                    RewardProp(ob.BehaviorData);
                }
                break;
        }

        if (BS != null)
            BS.BehaviorData = returnObj;
    }

    private void RewardProp(object data)
    {
        ArrayList propList = null;
        if (data != null)
        {
            EmpData ed = (EmpData)data;
            int proNum = ed.RewardPropsNum;
            propList = new ArrayList();
            int index1 = UnityEngine.Random.Range(0, 4);
            int index2;
            while (true)
            {
                int ind = UnityEngine.Random.Range(0, 4);
                if (ind != index1)
                {
                    index2 = ind;
                    break;
                }
            }
            IGetTableITemFromIndex proptable = (IGetTableITemFromIndex)(GameMgr.Instacne.tableSys.GetTable("PropT"));
            PropData propone = (PropData)(proptable.GetObjFromIndex(index1));
            PropData proptwo = (PropData)(proptable.GetObjFromIndex(index2));
            int pnum = 0;
            for (int i = 0; i < proNum; i++)
            {
                int pindex;
                string pname;
                int ind = UnityEngine.Random.Range(1, 3);
                if (pnum > 1)
                {
                    if (ind == 1)
                    {
                        pindex = propone.SerialNum;
                        pname = propone.Name;
                        Debug.Log(index1 + "oneprop" + pname);
                    }
                    else
                    {
                        pindex = proptwo.SerialNum;
                        pname = proptwo.Name;
                        Debug.Log(index2 + "twoprop" + pname);
                    }
                }
                else
                {
                    pindex = pnum == 0 ? propone.SerialNum : proptwo.SerialNum;
                    pname = pnum == 0 ? propone.Name : proptwo.Name;
                    pnum += 1;
                }
                CallBehavoirMethod(1105, null, pindex, 1);
                CallBehavoirMethod(5009, null);
                propList.Add(pindex == propone.SerialNum ? propone : proptwo);
            }
            propList.Insert(0, ed);
        }
        UpdateInfo(propList);
    }
}
