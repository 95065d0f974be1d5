/*
 * Reflection and transform helpers. Type checks compare lower-cased short type names, walking the
 * base-type chain by name. Delegates are invoked with DynamicInvoke. Components are searched up
 * the parent chain. A greedy converter turns integers into Roman numerals.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;


public class GameTool {


    /// <summary>
    /// Copies isvc into isvb only when isb equals isv, and returns isb unchanged.
    /// </summary>
    public static bool USRbool(bool isb, bool isv, ref bool isvb, bool isvc)
    {
        if (isb == isv)
        {
            isvb = isvc;
        }
        return isb;
    }

    /// <summary>
    /// obj对象的类型是否继承自name类型
    /// </summary>
    public static bool IsEqualBaseType(System.Object obj, string name)
    {
        // obj must be non-null, because GetType is called on it.
        return GameTool.IsInBaseClass(obj.GetType(), name);
    }
    /// <summary>
    /// obj调用执行方法对象在执行过程需要的参数数组
    /// </summary>
    /// <param name="obj">执行方法的对象</param>
    /// <param name="name">方法</param>
    /// <param name="data">需要的参数数组</param>
    public static bool InovkeMethod(System.Object obj, string name,params System.Object[] data)
    {
        // The overload it calls casts obj to Delegate and invokes it with data. name and the flags
        // are not consulted on that path.
        return InovkeMethod(obj, name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.IgnoreCase, data);
    }




    public static bool InovkeMethod(System.Object obj, string name, System.Reflection.BindingFlags t, params System.Object[] data)
    {
        bool _flag = false;
        if (obj != null)
        {
            // A non-null obj that is not a delegate throws InvalidCastException. It returns true
            // only when invocation completes without throwing.
            Delegate me = (Delegate)obj;
            me.DynamicInvoke(data);
            _flag = true;
        }
        return _flag;
    }
    /// <summary>
    /// 判断是否是委托
    /// </summary>
    /// <param name="paramaNum">参数数量</param>
    public static bool IsDelegate(System.Object obj, int paramaNum = 0)
    {
        // Delegate types reach MulticastDelegate through their base chain, so this name check
        // identifies them.
        if (GameTool.IsEqualBaseType(obj, "MulticastDelegate"))
        {
            // Generic names carry a backtick arity: "Action`2" splits to two parts, while "Action"
            // stays one part. The count is of generic arguments, so Func<int> passes for paramaNum
            // 1.
            string[] infos = obj.GetType().Name.Split('`');
            if (paramaNum == 0)
            {
                if (infos.Length == 1)
                {
                    return true;
                }
            }
            else
            {
                if (infos.Length > 1 && infos[infos.Length - 1] == paramaNum.ToString())
                {
                    return true;
                }
            }

        }
        return false;
    }


    /// <summary>
    /// 委托调用
    /// </summary>
   public static bool InvokeCallback(System.Object obj, params System.Object[] data)
    {
        // "Invoke" is forwarded but plays no part in the call. obj itself is invoked as a
        // delegate.
        return InovkeMethod(obj, "Invoke", data);
    }

    /// <summary>
    /// 是否继承自接口名为_name的类型
    /// </summary>
    public static bool IsEqualInterface(System.Object obj, string _name)
    {
        // GetInterface matches the interface name as given, not lower-cased like the class checks.
        Type type = obj.GetType().GetInterface(_name);
        return type != null;
    }
    /// <summary>
    /// 类型名为className
    /// </summary>
    public static bool IsEqualClass(System.Object obj, string className)
    {
        if (obj == null)
        {
            return false;
        }
        // The comparison is case-insensitive and uses only the short name, so namespaces are
        // ignored.
        className = className.ToLower();

        string oname = obj.GetType().Name.ToLower();
        return oname == className;
    }

    /// <summary>
    /// 类型是否继承自BaseType类型基类
    /// </summary>
    public static bool IsInBaseClass(Type type, string name)
    {
        // Checks the type itself and then each base by lower-cased short name. Reaching "object"
        // stops the walk, so passing "object" as name always returns false.
        string _name = name.ToLower();
        bool flag = false;
        string typename = type.Name;
        typename = typename.ToLower();
        if (typename == "object")
        {
            return false;
        }
        else
        {
            if (typename == _name)
            {
                return true;
            }
        }
        string Baseypename = type.BaseType == null ? string.Empty : type.BaseType.Name;
        Baseypename = Baseypename.ToLower();
        // BaseType is null for System.Object and for interfaces, which ends the search.
        if (string.IsNullOrEmpty(Baseypename))
        {
            return false;
        }
        if (Baseypename != "object")
        {

            if (Baseypename == _name)
            {
                flag= true;
            }
            else
            {
                flag = IsInBaseClass(type.BaseType, _name);
            }
        }
        return flag;
    }

    /// <summary>
    /// The default flags exclude public properties. Each matching property's value is read with no
    /// index arguments.
    /// </summary>
    public static System.Object[] GetPropertyobjs(System.Object obj, string _name, BindingFlags t = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase)
    {
        List<System.Object> _list = new List<System.Object>();
        PropertyInfo[] properties = obj.GetType().GetProperties(t);
        for (int i = 0; i < properties.Length; i++)
        {
            if (properties[i].PropertyType==null)
            {
                continue;
            }
            if (GameTool.IsInBaseClass(properties[i].PropertyType,_name))
            {
               _list.Add(properties[i].GetValue(obj,null));
            }
        }
        return _list.ToArray();
    }


    /// <summary>
    /// Returns the nearest T on this transform or any ancestor, or null when the root is passed
    /// with none found.
    /// </summary>
    public static T GetComp<T>(Transform Trans) where T : Component
    {
        if (Trans == null)
        {
            return null;
        }
        T data = Trans.GetComponent<T>();
        if (data == null)
        {
           data= GetComp<T>(Trans.parent);
        }
        return data;
    }

    /// <summary>
    /// Appends every distinct T found from this transform up to the root, nearest first.
    /// </summary>
    public static void GetCompP<T>(Transform Trans,ref List<T> coms) where T : Component
    {
         if (Trans == null)
        {
            return ;
        }
         T data = Trans.GetComponent<T>();
        if(data != null&&!coms.Contains(data))
        {
            coms.Add(data);
        }
        GetCompP<T>(Trans.parent, ref coms);
    }

    /// <summary>
    /// 十进制转罗马数字
    /// </summary>
    /// <param name="n">输入数字</param>
    /// <returns>转化后的罗马数字</returns>
    public static string GetLoumaNumber(int n)
    {
        // Greedy subtraction over the 13 values including subtractive pairs. For 1994: M leaves
        // 994, CM leaves 94, XC leaves 4, IV leaves 0, giving MCMXCIV. n of zero or less returns
        // an empty string.
        int[] nums = new int[13];
        string[] romes = new string[13];
        int count = 0;
        string str = string.Empty;
        nums[0] = 1000;
        nums[1] = 900;
        nums[2] = 500;
        nums[3] = 400;
        nums[4] = 100;
        nums[5] = 90;
        nums[6] = 50;
        nums[7] = 40;
        nums[8] = 10;
        nums[9] = 9;
        nums[10] = 5;
        nums[11] = 4;
        nums[12] = 1;
        romes[0] = "M";
        romes[1] = "CM";
        romes[2] = "D";
        romes[3] = "CD";
        romes[4] = "C";
        romes[5] = "XC";
        romes[6] = "L";
        romes[7] = "XL";
        romes[8] = "X";
        romes[9] = "IX";
        romes[10] = "V";
        romes[11] = "IV";
        romes[12] = "I";
        while (n > 0)
        {
            while (n >= nums[count])
            {
                n -= nums[count];
                str += romes[count];
            }
            count++;
        }
        return str;
    }
}
