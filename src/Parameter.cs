/*
 * Inspector-editable holder for a single string setting, m_AR, which defaults to "AR".
 */
using UnityEngine;

public class Parameter : MonoBehaviour {

    //移动端 资源的文件名称
    public string m_AR = "AR";
    
}
