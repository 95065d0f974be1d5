/*
 * Start calls startload, which is empty; closeplane hides both referenced objects when it is
 * called.
 */
using UnityEngine;
using DG.Tweening;

public class Testload : MonoBehaviour
{
    public GameObject m_obj;
    public GameObject m_text;

    // Use this for initialization
    void Start()
    {
        startload();
    }

    // Update is called once per frame
    void Update()
    {

    }
    
    public void startload()
    {
    }

    /// <summary>
    /// Throws if either reference is left unassigned.
    /// </summary>
    public void closeplane()
    {
        m_obj.SetActive(false);
        m_text.SetActive(false);
    }
}
