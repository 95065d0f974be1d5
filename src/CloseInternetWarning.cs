/*
 * Closes the network warning on click. It sets the Animator's IsCloseInternetWarning flag, and the
 * object is destroyed two seconds later.
 */
using UnityEngine;
using System.Collections;

public class CloseInternetWarning : MonoBehaviour {

    private Animator m_Aimator;
    void Start()
    {
        m_Aimator = gameObject.GetComponent<Animator>();
    }

    void Update()
    {

    }

    void OnClick()
    {
        m_Aimator.SetBool("IsCloseInternetWarning", true);
        StartCoroutine("DestoryObject");
    }

    IEnumerator DestoryObject()
    {
        yield return new WaitForSeconds(2f);
        Destroy(gameObject);
    }
}
