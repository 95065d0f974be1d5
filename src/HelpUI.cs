/*
 * Pages through a set of help images in response to the PREVIOUS_TEX and NEXT_TEX events, showing
 * only the current image and dimming every indicator dot except the current one. The handlers are
 * registered in Start and removed in OnDestroy. tex and point are indexed together, so point needs
 * at least as many entries as tex.
 */
using UnityEngine;

public class HelpUI : MonoBehaviour
{

    public GameObject[] tex;

    public UISprite[] point;

    /// <summary>
    /// Current page index, starting at 0. Start sets no visibility, so the scene's initial active
    /// states stand until the first event.
    /// </summary>
    private int texCount;

	// Use this for initialization
	void Start () 
    {
        EventListener.registerEvent("PREVIOUS_TEX",PreviousTex);

        EventListener.registerEvent("NEXT_TEX", NextTex);
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    private void OnDestroy()
    {
        EventListener.deleteEvent("PREVIOUS_TEX", PreviousTex);

        EventListener.deleteEvent("NEXT_TEX", NextTex);
    }

    private void PreviousTex(object data)
    {
        // Wraps backward: with three images, previous from 0 goes to 2.
        if (texCount > 0)
        {
            texCount--;
        }
        else
        {
            texCount = tex.Length - 1;
        }

        for (int i = 0; i < tex.Length;i++ )
        {
            if (i == texCount)
            {
                tex[i].SetActive(true);
                point[i].alpha = 1;
            }
            else
            {
                tex[i].SetActive(false);
                point[i].alpha = 0.5f;
            }
        }
    }


    private void NextTex(object data)
    {
        // Wraps forward: with three images, next from 2 goes to 0.
        if (texCount < tex.Length - 1)
        {
            texCount++;
        }
        else
        {
           texCount  = 0;
        }

        for (int i = 0; i < tex.Length; i++)
        {
            if (i == texCount)
            {
                tex[i].SetActive(true);
                point[i].alpha = 1;
            }
            else
            {
                tex[i].SetActive(false);
                point[i].alpha = 0.5f;
            }
        }
    }
}
