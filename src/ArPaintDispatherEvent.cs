/*
 * Turns named action callbacks into sound requests: each Chufa method dispatches
 * "RESOURCE_PLAY_SHOUT" with a fixed sound index from 0 to 3, and Idle asks for sound 4 only every
 * IdleAudioNumber calls.
 */
using UnityEngine;

public class ArPaintDispatherEvent : MonoBehaviour {

    /// <summary>
    /// Sets how many Idle calls pass between idle sounds. A value of zero makes the modulo in Idle
    /// throw DivideByZeroException.
    /// </summary>
    private int m_idleAudioNumber = 8;
    public int IdleAudioNumber { get { return m_idleAudioNumber; } set { m_idleAudioNumber = value; } }

    int setAudioNumber = 1;

	void Start () 
    {
	}
	
	
	void Update () 
    {
	
	}

    //触发1
    public void Chufa1(Object data)
    {
        ValnoniaDebug.Log ("Chufa1");

        ShoutOBJ shoutObj = new ShoutOBJ();
        shoutObj.num = 0;
        shoutObj.bplay = true;
        EventListener.dispatchEvent("RESOURCE_PLAY_SHOUT", shoutObj);
    }
    //触发2
    public void Chufa2(Object data)
    {
        ValnoniaDebug.Log ("Chufa2");

        ShoutOBJ shoutObj = new ShoutOBJ();
        shoutObj.num = 1;
        shoutObj.bplay = true;
        EventListener.dispatchEvent("RESOURCE_PLAY_SHOUT", shoutObj);
    }
    //触发3
    public void Chufa3(Object data)
    {
        ValnoniaDebug.Log ("Chufa3");

        ShoutOBJ shoutObj = new ShoutOBJ();
        shoutObj.num = 2;
        shoutObj.bplay = true;
        EventListener.dispatchEvent("RESOURCE_PLAY_SHOUT", shoutObj);

    }
    //触发4
    public void Chufa4(Object data)
    {
        ValnoniaDebug.Log ("Chufa4");

        ShoutOBJ shoutObj = new ShoutOBJ();
        shoutObj.num = 3;
        shoutObj.bplay = true;
        EventListener.dispatchEvent("RESOURCE_PLAY_SHOUT", shoutObj);
    }

    public void Idle(Object data)
    {
        ValnoniaDebug.Log ("Idle");

        // The counter starts at 1 and is pre-incremented. With the default of 8, the 7th call
        // reaches 8 and plays the sound, and after that every 8th call plays it.
        if ((++setAudioNumber) % IdleAudioNumber == 0)
        {
            ShoutOBJ shoutObj = new ShoutOBJ();
            shoutObj.num = 4;
            shoutObj.bplay = true;
            EventListener.dispatchEvent("RESOURCE_PLAY_SHOUT", shoutObj);
        }
    }

   
}
