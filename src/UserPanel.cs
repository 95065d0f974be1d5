/*
 * Wires the assigned quit button's click so it destroys this panel's whole game object.
 */
using UnityEngine;

public class UserPanel : MonoBehaviour
{
    public GameObject quitBtn;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(quitBtn).onClick = OnQuitBtn;
    }

    private void OnQuitBtn(GameObject button)
    {
        Destroy(gameObject);
    }
}
