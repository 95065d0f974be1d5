/*
 * Stores a banner's link and opens it on tap; empty links are ignored.
 */
using UnityEngine;

public class SaveLink : MonoBehaviour
{
    public string link = string.Empty;

    public void OpenLink()
    {
        if (link != string.Empty)
        {
            Application.OpenURL(link);
        }
    }
}
