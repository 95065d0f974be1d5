/*
 * Starts a run on the first object found among "Bearrun", "Bearrun01", "Bearrun02" and
 * "Bearrun03". Startg calls PigMove.StartGo and StartgCir calls CircleMove.StartGo. Each failed
 * step throws, and the catch then tries the next name.
 */
using UnityEngine;

public class buttonTestNewBehaviourScript : MonoBehaviour {
    private GameObject Temp;
    public void Startg()
    {
        try
        {
            // GameObject.Find returns null for a missing or inactive object, so reading
            // .gameObject throws and control passes to the catch.
            Temp = GameObject.Find("Bearrun").gameObject;
            if (Temp != null)
            {
                // A missing PigMove component, or an exception inside StartGo, also sends control
                // on to the next name.
                Temp.GetComponent<PigMove>().StartGo();
            }
        }
        catch
        {
            try
            {
                Temp = GameObject.Find("Bearrun01").gameObject;
                if (Temp != null)
                {
                    Temp.GetComponent<PigMove>().StartGo();
                }
            }
            catch
            {
                try
                {
                    Temp = GameObject.Find("Bearrun02").gameObject;
                    if (Temp != null)
                    {
                        Temp.GetComponent<PigMove>().StartGo();
                    }
                }
                catch
                {
                    try
                    {
                        Temp = GameObject.Find("Bearrun03").gameObject;
                        if (Temp != null)
                        {
                            Temp.GetComponent<PigMove>().StartGo();
                        }
                    }
                    catch
                    {
                        // When none of the four names works, the call ends without any notice.
                        return;
                    }
                }
            }
        }
    }
    public void StartgCir()
    {
        try
        {
            Temp = GameObject.Find("Bearrun").gameObject;
            if (Temp != null)
            {
                // This is the same fallback chain, but it needs a CircleMove component on the
                // found object.
                Temp.GetComponent<CircleMove>().StartGo();
            }
        }
        catch
        {
            try
            {
                Temp = GameObject.Find("Bearrun01").gameObject;
                if (Temp != null)
                {
                    Temp.GetComponent<CircleMove>().StartGo();
                }
            }
            catch
            {
                try
                {
                    Temp = GameObject.Find("Bearrun02").gameObject;
                    if (Temp != null)
                    {
                        Temp.GetComponent<CircleMove>().StartGo();
                    }
                }
                catch
                {
                    try
                    {
                        Temp = GameObject.Find("Bearrun03").gameObject;
                        if (Temp != null)
                        {
                            Temp.GetComponent<CircleMove>().StartGo();
                        }
                    }
                    catch
                    {
                        return;
                    }
                }
            }
        }
    }
    void Update () {
		
	}
}
