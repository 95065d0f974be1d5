/*
 * Pulses the alpha of a red tint on the renderer's material through four states held in TimeAdd: 1
 * raises Timedd, 3 holds it for TimeMid, 2 lowers it, and 4 waits TimeDis before repeating. The
 * ramp turns at half of changeTime, so the alpha, Timedd / changeTime, peaks near 0.5.
 */
using UnityEngine;

public class Eff_ControlAlpha : MonoBehaviour {




    Renderer Ren;

    public string ShaderColorName = "TintColor";//颜色变量

    public float changeTime=1;//变色时间

    public float TimeMid=1;//中间停留事假

    public float TimeDis=1;//消失停留时间

    float Timedd;
    float Timestay;
    float TimeDisStay;

    int TimeAdd;//1等于变色2=变色回
    


	// Use this for initialization
	void Start ()
    {
        Ren = GetComponent<Renderer>();
        Timedd = 0;
        TimeAdd = 1;
	
	}
	
	// Update is called once per frame
	void Update ()
    {

        switch (TimeAdd)
        {
            case 1:
                Timedd += Time.deltaTime;
                break;
            case 2:
                Timedd -= Time.deltaTime;
                break;
            case 3:
                Timestay += Time.deltaTime;
                break;
            case 4:
                TimeDisStay += Time.deltaTime;
                break;


        }

        
        if (TimeDisStay>=TimeDis)
        {
            TimeAdd = 1;
            // TimeDisStay is cleared only after Timedd has risen above zero again. Until then it
            // stays non-zero, which keeps the Timedd <= 0 check from switching straight back to
            // state 4.
            if (Timedd>0)
            {
                TimeDisStay = 0;
            }
            
        }
        
        if (Timedd>=changeTime/2 && Timestay==0)
        {
            TimeAdd = 3;
        }
        if (Timestay>=TimeMid)
        {
            TimeAdd = 2;
            Timestay = 0;
        }
        if (Timedd<=0  && TimeDisStay==0)
        {
            TimeAdd = 4;
        }

        Ren.material.SetColor("_"+ ShaderColorName, new Color(1, 0, 0, Timedd / changeTime));

        
    }
}
