/*
 * Loads the current level's checkpoint prefab and treats every grandchild of its root as an answer
 * slot where marker icons can be placed. Three facade events drive it: SetImage places an icon at
 * a slot index, FinishOnCanvas removes a slot from the working list and ClearAnsIcons destroys all
 * icons and restores the full slot list.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnsArrayBehavior :UIBase {

	private SetImage setImage;
	private List<Transform> canvas =null;
	/// <summary>
	/// Untouched copy of the full slot list, used by ClearAnsIcons to rebuild canvas after slots
	/// were removed.
	/// </summary>
	private List<Transform> CanvasItems;

	private List<GameObject> icons;
	private GameFacade GSM;
	public AnsArrayBehavior( ){
	}

	public override void m_Start ()
	{
		canvas = new List<Transform>();
		icons = new List<GameObject>();
		CanvasItems = new List<Transform>();

        setImage = GameObject.Instantiate(Resources.Load<GameObject>("prefab/Checkpoint" + FindSisterManager.Instance.levelindex)).AddComponent<SetImage>();

        Transform sisImage = setImage.transform;
		// Slots are gathered child by child; a root with children holding 3 and 2 transforms gives
		// slots 0 to 4.
		for (int j = 0; j < sisImage.childCount; j++) {
			for(int i =0;i<sisImage.GetChild(j).childCount;i++){
				canvas.Add(sisImage.GetChild(j).GetChild(i));
			}
		}
		CanvasItems = new List<Transform> (canvas);
		GSM = GameFacade.Instance;
		GSM.registerEvent("SetImage",SetImage2);
		GSM.registerEvent ("ClearAnsIcons", ClearAnsIcons);
		GSM.registerEvent ("FinishOnCanvas", FinishOnCanvas);
	}

	public void SetCanvasZero(){
		Transform cameraPrefb = Camera.main.transform.Find ("CanvasPoint") as Transform;
		setImage.transform.position = cameraPrefb.position;
		setImage.transform.rotation = cameraPrefb.rotation;
	}

	public void SetImage2(System.Object data){
		lock(canvas){
		AnsUIData mydata = (AnsUIData)data;
		if (mydata.TranIndex < canvas.Count) {
			GameObject go = Instantiate(Resources.Load("Image")) as GameObject; 
			Transform target = canvas[mydata.TranIndex];
			go.AddComponent<AnsUIBehavior>().Initional(mydata,target);
			icons.Add(go);
		}

		}
	}
	public void FinishOnCanvas(System.Object data){
		lock(canvas){
		int num = (int)data;
		if(num < canvas.Count){
			// RemoveAt shifts later slots down: with [A,B,C], finishing 0 leaves [B,C], so
			// TranIndex 0 then targets B.
			canvas.RemoveAt(num);
		}
		}
	}
	void ClearAnsIcons(System.Object data){
		
		int num = icons.Count;
		for (int i =0;i<num;i++){
			Destroy(icons[i]);
		}
		icons.Clear ();
		canvas = new List<Transform> (CanvasItems);
	}
}
