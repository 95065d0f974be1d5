/*
 * Declares two public methods with empty bodies and a private delegate type.
 */
using UnityEngine;
using UnityEngine.UI;


public class ImageFuntion : MonoBehaviour {

    private delegate void GetAnswer();

    //生成金币
    public void GoldCoinOn()
    {
    }

    public void MistakeOn()
    {
    }


}
