/*
 * Hides the "body" and "Bip001" children once the PigMove on the same object reports SelfRunDone;
 * if there is no PigMove, Update does nothing.
 */
using UnityEngine;

public class HidePigBody : MonoBehaviour {

    PigMove script;
    bool b_SelfHide;

    void findpigscript()
    {
        try
        {
            script = transform.GetComponent<PigMove>();
            if (script!=null)
            {
                b_SelfHide = script.SelfRunDone;
            }
            
        }
        catch
        {
            script = null;
        }
        
    }
	// Use this for initialization
	void Start ()
    {
       findpigscript();
    }
	
	// Update is called once per frame
	void Update ()
    {

        if (script==null)
        {
            return;
        }

        // The flag is re-read every frame, and nothing here shows the children again after they
        // are hidden.
        b_SelfHide = script.SelfRunDone;

        if (b_SelfHide)
        {
            transform.Find("body").gameObject.SetActive(false);
            transform.Find("Bip001").gameObject.SetActive(false);
        }
	}
}
