/*
 * Tracks an energy meter that AddPower fills up to MaxPower, showing the level through a shader
 * float and an Animator flag. The first time the meter becomes full, IsIn is cleared. PlayPower
 * then empties the meter, plays a UI effect, schedules GameFacade's AutoAnswer one second later
 * and sets IsIn back.
 */
using UnityEngine;

public class EnergyPower : MonoBehaviour
{

    [SerializeField]
    private float MaxPower;

    [SerializeField]
    private float CurrentPower;


    private bool powerState;

    [SerializeField]
    private Renderer render;

    private Material mat;

    [SerializeField]
    private Animator anim;

    [SerializeField]
    private PropUIEffPlay UIEffPlay;

    // Use this for initialization
    void Start()
    {
        CurrentPower = 0;

        mat = render.material;
        anim.SetBool("IsIn", true);

        // Maps 0..MaxPower onto -25..25 for the shader; with MaxPower 100 and CurrentPower 40 this
        // gives 40/100*50-25 = -5.
        mat.SetFloat("_nengliangzhi", (float)CurrentPower / MaxPower * 50 - 25);

    }

    public void AddPower(int power)
    {
        CurrentPower =Mathf.Min(MaxPower, CurrentPower + power);
        if (CurrentPower >= MaxPower)
        {
            // powerState stops further additions while full from replaying the out animation;
            // PlayGoIn clears it again.
            if (!powerState)
                PlayGoOut();
        }
        mat.SetFloat("_nengliangzhi", (float)CurrentPower / MaxPower * 50 - 25);
    }

    void PlayGoOut()
    {
        powerState = true;
        anim.SetBool("IsIn", false);
    }

    void PlayGoIn()
    {
        powerState = false;
        anim.SetBool("IsIn", true);
    }

    public void PlayPower()
    {
        CurrentPower = 0;
        mat.SetFloat("_nengliangzhi", (float)CurrentPower / MaxPower * 50 - 25);
        if (!UIEffPlay.gameObject.activeInHierarchy)
            UIEffPlay.gameObject.SetActive(true);
        UIEffPlay.Play();

        GlobalUIManager.Instance.StartIEMethod(1f,GameFacade.Instance.AutoAnswer);

        PlayGoIn();
    }
}
