/*
 * Moves a chain of characters one after another around a MidPoint by rotating that parent object.
 * Each instance parents itself under MidPoint and sets a starting yaw of 2 or 358 degrees. Update
 * then turns MidPoint until the yaw is back within 1.5 degrees of zero. The object named "Bearrun"
 * leads the chain: its pigList sets the running order, and its wave counts finished laps. When a
 * member finishes, waittoStop starts the next member in the list. Once wave exceeds Count - 1, the
 * done sound plays and FinishEff is spawned at every member.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CircleMove : MonoBehaviour {

    public bool anticlockwise;
     public List<GameObject> pigList = new List<GameObject>()   ;
    /// <summary>
    /// This is the rotation sign: -1 for anticlockwise and 1 otherwise.
    /// </summary>
    private int anticlockwiseNum=-1;
    public GameObject MidPoint;
    public GameObject FinishEff;
    public float elurSpeed=50;
    public AudioClip DoneAudioclip;
    AudioSource audiosourceScript;
    public bool NoTestMode = true ;
    public void StartGo()
    {
        BearStartGo = true;

        // Only the first entry in this object's own pigList starts moving here; the others set
        // BearStartGo and wait until their predecessor calls startgo.
        if (pigList.IndexOf(this.gameObject)==0)
        {
            gameObject.GetComponent<Animator>().SetTrigger("action");
            transform.Find("body").gameObject.SetActive(true);
            transform.Find("Bip001").gameObject.SetActive(true);
            startGo = true;
        }

    }

    public void FinishGo()
    {
        BearStartGo = false;
    }


    bool BearStartGo;
    bool startGo;

    bool endGo;

    int wave;
	// Use this for initialization
    private void  Awake()
    {
        if (anticlockwise)
        {
            anticlockwiseNum = -1;
        }
        if (!anticlockwise)
        {
            anticlockwiseNum = 1;
        }
        transform.Find("body").gameObject.SetActive(false);
        transform.Find("Bip001").gameObject.SetActive(false);
    }
	void Start ()
    {

        audiosourceScript=gameObject.AddComponent<AudioSource>();
        audiosourceScript.clip = DoneAudioclip;
        firstpig = GameObject.Find("Bearrun").gameObject;
        Firstscript = firstpig.GetComponent<CircleMove>();
      
        // With NoTestMode off, the leader is not started automatically.
        if (NoTestMode)
        {
            firstpig.GetComponent<CircleMove>().StartGo();
        }
        
        transform.parent = MidPoint.transform;
        Vector3 temperuvar = MidPoint.transform.localEulerAngles;
       

        // The start is placed just outside the finish window, on the side the rotation moves away
        // from, so the member covers nearly a full lap. For example, clockwise runs from 2 up to
        // 358.5.
        if (anticlockwise)
        {
            temperuvar.y = 358;
        }
        else
        {
            temperuvar.y= 2;
        }
        MidPoint.transform.localEulerAngles = temperuvar;
       
	}
    GameObject firstpig;
     CircleMove Firstscript;

	// Update is called once per frame
	void Update () {
        if (!startGo)
        {
            return;
        }
        if (!BearStartGo)
        {
            return;
        }

        // eulerAngles.y lies in 0 to 360, so this window covers 358.5 through 1.5 degrees.
        if (MidPoint.transform.localRotation.eulerAngles.y <= 1.5|| MidPoint.transform.localRotation.eulerAngles.y>=358.5)
        {
           
            // endGo makes each member count its finish only once.
            if (!endGo)
            {
                Firstscript.wave++;
                gameObject.GetComponent<Animator>().SetTrigger("action");
                StartCoroutine(waittoStop());
                endGo = true;
            }
           
            return;
        }
        // elurSpeed is in degrees per second; at 50, the 356-degree lap takes about 7.1 s.
        MidPoint.transform.Rotate(MidPoint.transform.up, elurSpeed * Time.deltaTime*anticlockwiseNum);
        ValnoniaDebug.Log(elurSpeed * Time.deltaTime*-1);
    }

    public void startgo()
    {
        BearStartGo = true;

        startGo = true;
        gameObject.GetComponent<Animator>().SetTrigger("action");
        transform.Find("body").gameObject.SetActive(true);
        transform.Find("Bip001").gameObject.SetActive(true);
    
    }
    IEnumerator waittoStop()
    {
        yield return new WaitForSeconds(0.15f);
        startGo = false;
        // The successor is taken from the leader's list, and the last member has none.
        int TempNum = Firstscript.pigList.IndexOf(this.gameObject) + 1;
        if (Firstscript.pigList.Count > TempNum)
        {
            Firstscript.pigList[TempNum].GetComponent<CircleMove>().startgo();
        }

        // With three members, the third finish makes wave 3, which is greater than 2, so the
        // finale runs. The effects are parented to this member's parent, which is MidPoint.
        if (Firstscript.wave > Firstscript.pigList.Count - 1)
        {
            audiosourceScript.Play();
            for (int i = 0; i < Firstscript.pigList.Count; i++)
            {
                
                GameObject temp = Instantiate(FinishEff, Firstscript.pigList[i].gameObject.transform.position, Firstscript.pigList[i].gameObject.transform.rotation) as GameObject;
                temp.transform.parent = transform.parent;

            }
           
        }
    }
}
