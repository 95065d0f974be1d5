/*
 * Blinks SetActiObj repeatedly: it is switched on TimeMid seconds into each cycle, switched off
 * TimeActtve seconds later, and the timer then restarts.
 */
using UnityEngine;

public class Eff_ActiveAndNo : MonoBehaviour {

    public GameObject SetActiObj;
    public float TimeMid;
    public float TimeActtve;

    float Timedd;

    bool TurnOn;




	// Use this for initialization
	void Start () {

        TurnOn = false;

        Timedd = 0;
	}
	
	// Update is called once per frame
	void Update ()
    {
        Timedd += Time.deltaTime;
        if (Timedd>=TimeMid && !TurnOn)
        {
            SetActiObj.SetActive(true);
            TurnOn = true;
        }



        if (Timedd >= TimeMid+ TimeActtve && TurnOn)
        {
            //隐藏光环

            SetActiObj.SetActive(false);
            TurnOn = false;
            Timedd = 0;
        }




    }
}
