/*
 * Switches the TrailRenderer on every listed object off at Start. StartTrail and EndTrail switch
 * all of them on or off together. Entries with no TrailRenderer are skipped, but every list entry
 * must be non-null.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrailTimeDestroy : MonoBehaviour {

    public List<GameObject> Trails;

    private List<TrailRenderer> Trailscripts = new List<TrailRenderer>();

	// Use this for initialization
	void Start () {

        foreach (var item in Trails)
        {
            if (item.GetComponent<TrailRenderer>() != null)
            {
                item.GetComponent<TrailRenderer>().enabled = false;
                
            }
        }

    }
	
	// Update is called once per frame
	void Update () {
		
	}


    /// <summary>
    /// Enables each listed object's trail, the reverse of EndTrail.
    /// </summary>
    void StartTrail()
    {
        foreach (var item in Trails)
        {
            if (item.GetComponent<TrailRenderer>() != null)
            {
                item.GetComponent<TrailRenderer>().enabled = true;

            }
        }
    }

    void EndTrail()
    {
        foreach (var item in Trails)
        {
            if (item.GetComponent<TrailRenderer>() != null)
            {
                item.GetComponent<TrailRenderer>().enabled = false;

            }
        }
    }
}
