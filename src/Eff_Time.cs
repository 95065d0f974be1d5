/*
 * Delays and limits an effect: Start hides every descendant that has a ParticleSystem, and Update
 * shows them after Starttime seconds. When they are shown, the optional audioclip plays, and the
 * whole object is destroyed once DesctroyTime is reached. Both times are counted from Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class Eff_Time : MonoBehaviour {
    public AudioClip audioclip;
    AudioSource audioSourceScript;
    //多少时间后显示
    public float Starttime;
    public float DesctroyTime=5;

    float Timeadd;

    bool starPlay;

    List<GameObject> Objs = new List<GameObject>();

    List<ParticleSystem> Chile = new List<ParticleSystem>();

	// Use this for initialization
	void Start ()
    {
        if (audioclip!=null)
        {
            audioSourceScript = gameObject.AddComponent<AudioSource>();
            audioSourceScript.clip = audioclip;
        }
        
        findParticle(transform);
        
        foreach (GameObject item in Objs)
        {
            item.gameObject.SetActive(false);
        }

        Timeadd = 0;
        starPlay = false;
	}
	
	// Update is called once per frame
	void Update ()
    {
        Timeadd +=Time.deltaTime;
        if (Timeadd>=Starttime && !starPlay)
        {
            foreach (GameObject item in Objs)
            {
                item.gameObject.SetActive(true);
                // Play is called once for each listed object, so the clip restarts with each one,
                // and it never plays if there are no particle descendants.
                if (audioSourceScript != null)
                {
                    audioSourceScript.Play();
                }
            }

            starPlay = true;
        }

        if (Timeadd>=DesctroyTime)
        {
            Destroy(gameObject);
        }
	
	}

    /// <summary>
    /// This is a depth-first walk over all descendants, including the children of objects that
    /// already have a ParticleSystem.
    /// </summary>
    void findParticle(Transform treeSource)
    {
        for (int a = 0; a < treeSource.childCount; a++)
        {

            GameObject obj1 = treeSource.GetChild(a).gameObject;
            ParticleSystem Change = new ParticleSystem();

            if (obj1.GetComponent<ParticleSystem>() != null)
            {
                Change = obj1.GetComponent<ParticleSystem>();
                Chile.Add(Change);
                Objs.Add(obj1);
            }
            findParticle(treeSource.GetChild(a));
        }
    }
}
