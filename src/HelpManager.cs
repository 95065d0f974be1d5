/*
 * Lazily created singleton that holds one HelpVo and turns previous and next requests into
 * PREVIOUS_TEX and NEXT_TEX events, each with an empty object payload.
 */
using UnityEngine;

public class HelpManager {
    private static HelpManager _instance;

    private HelpVo _vo;
    private HelpManager()
    {
       _vo =  new HelpVo();
    }

    public HelpVo Vo
    {
        get { return _vo; }
        set { _vo = value; }
    }

    public static HelpManager Instance
    {
      get 
        {
            if (_instance == null)
            {
                _instance = new HelpManager();
                return _instance;
            }

            return _instance;
        }

    }

    public void PreviousTex()
    {
        EventListener.dispatchEvent("PREVIOUS_TEX", new System.Object());
    }

    public void NextTex()
    {
        EventListener.dispatchEvent("NEXT_TEX", new System.Object());
    }

}
