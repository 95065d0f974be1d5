/*
 * Picks reward props from the prop table. RewardProp reads the count from an EmpData and returns
 * null for null input. RewardRandomProp draws two distinct rows from indices 0 to 3 and fills the
 * list with them.
 */
using UnityEngine;
using System.Collections;
using System;
public class m_Reward : RewardData
{
    private IGetTableITemFromIndex PropT;
    public m_Reward(ITableHandle t)
    {
        PropT = t;
    }
    /// <summary>
    /// 获得道具
    /// </summary>
    public ArrayList RewardProp(object data)
    {
        if (data != null)
        {
            EmpData ed = (EmpData)data;
            int count = ed.RewardPropsNum;
            return RewardRandomProp(count);
        }
        return null;
    }

    public ArrayList RewardRandomProp(int rpc)
    {
        int rewardpropCount = rpc;
        ArrayList randomprop = new ArrayList();

        //产生两个随机数
        int firstNum = UnityEngine.Random.Range(0, 4);
        int secondNum;
        // Integer Random.Range excludes 4, so both picks lie in 0 to 3, and this loop redraws
        // until the second differs from the first.
        while (true)
        {
            int temp = UnityEngine.Random.Range(0, 4);
            if (temp == firstNum) continue;
            else
            {
                secondNum = temp;
                break;
            }
        }

        PropData pd1 = (PropData)PropT.GetObjFromIndex(firstNum);
        PropData pd2 = (PropData)PropT.GetObjFromIndex(secondNum);
        int pcout = 0;
        int rootindex;
        for (int i = 0; i < rewardpropCount; i++)
        {
            IData obj;
            int choose = UnityEngine.Random.Range(1, 3);
            // The first two slots always get the first and then the second prop, and later slots
            // pick either with equal odds. Count 4 gives pd1, pd2, then two random picks; count 1
            // gives only pd1.
            if (pcout > 1)
            {

                if (choose == 1)
                {
                    rootindex = pd1.SerialNum;
                    obj = pd1;
                    Debug.Log($"{firstNum}oneprop{obj}");
                }
                else
                {
                    rootindex = pd2.SerialNum;
                    obj = pd2;
                    Debug.Log($"{secondNum}twoprop{obj}");
                }

            }
            else
            {
                rootindex = pcout == 0 ? pd1.SerialNum : pd2.SerialNum;
                obj = pcout == 0 ? pd1 : (IData)pd2;
                pcout++;
            }

            randomprop.Add(obj);
        }
        return randomprop;
    }
}
