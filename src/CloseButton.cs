/*
 * Hides the panel's anchor when the close button is pressed.
 */
using UnityEngine;

public class CloseButton : MonoBehaviour
{


    public GameObject anchor;

    public void Close()
    {
        if (anchor != null)
        {
            print("ddfsd");
            anchor.SetActive(false);
        }
    }
}
