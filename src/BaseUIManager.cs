/*
 * Starts each UIBase in UIManagers, in array order, and skips the loop when the array is
 * unassigned.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;

public class BaseUIManager :UIBase {
	public UIBase[] UIManagers ;

	public override void m_Start(){
		if (UIManagers != null) {
			for(int i =0;i< UIManagers.Length;i++){
				UIManagers[i].m_Start();                       
			}
		}
	}
}
