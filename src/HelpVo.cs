/*
 * Empty data holder; HelpManager creates one in its constructor.
 */
using UnityEngine;

public class HelpVo {
   
    public HelpVo()
    { 
	}
}
