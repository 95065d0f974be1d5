/*
 * Fills one rank-tier card with a marker label, the tier name and grade, a sprite named after the
 * tier, and a row of star toggles under StarTrans. The current tier shows the player's stars, a
 * passed tier shows all its stars, and a tier not yet passed shows grade 1 and no stars. A tier
 * with a star total of zero gets a "+N" text instead of star toggles.
 */
using UnityEngine;

public class SegmentITem : MonoBehaviour {

	[SerializeField]
	GameObject star;
    [SerializeField]
    GameObject startxt;
    [SerializeField]
	UILabel curentlabel;
	[SerializeField]
	UILabel ranklabel;
	[SerializeField]
	UISprite rankSprite;
	[SerializeField]
	Transform StarTrans;

	/// <summary>
	/// Shows the segment.展示段位选择
	/// </summary>
	/// <param name="rgrade">Rgrade.设置该段位下展示</param>
	/// <param name="starn">Starn.默认设置的星星</param>
	/// <param name="allstar">Allstar.玩游戏所有有的星星.如果是0.则没
	/// 星</param>
	/// <param name="rname">Rname.展示当前的段位名称</param>
	/// <param name="iscurrent">If set to <c>true</c> iscurrent.</param>
	public void ShowSegment(int rgrade ,int starn , int allstar,string rname,bool iscurrent,bool isgraded){
		int showGrade=rgrade ;
		int showstar=0;
		string currenttext = string.Empty ;
		if(iscurrent){//是当前定位
			currenttext="当前段位";
			showstar=starn;
		}else{//不是当前段位
			if(isgraded){//判断段位是否通过了
				showstar=allstar;
			}else{//没有通过
				showstar=0;
				showGrade=1;//段位为1；
			}
		}
		curentlabel.text=currenttext ;
		ranklabel.text=rname+" "+GameTool.GetLoumaNumber(showGrade) ;
		rankSprite.spriteName="_"+rname ;
		star.GetComponent<UIToggle> ().value = false;
		if (allstar == 0) {
            startxt.SetActive(true);
            startxt.GetComponent<UILabel>().text = "+" + showstar.ToString();
            StarTrans.GetComponent<UIGrid> ().Reposition ();
			return ;
		} else {
            startxt.SetActive(false);
            if (showstar == 0) { star.GetComponent<UIToggle>().value = true; }
            // The template star is the first of the row, so i starts at 1 and allstar-1 clones are
            // made; the number of false toggles equals showstar. Example: allstar 5 and showstar 3
            // give the template as false, i=1 and i=2 as false, and i=3 and i=4 as true.
            for (int i = 1; i < allstar; i++)
            {
                GameObject starobj = Instantiate(star.gameObject, StarTrans.position, StarTrans.rotation) as GameObject;
                starobj.transform.SetParent(StarTrans);
                starobj.transform.localScale = Vector3.one;
                if (i < showstar)
                {
                    starobj.GetComponent<UIToggle>().value = false;
                }
                else
                {
                    starobj.GetComponent<UIToggle>().value = true;
                }
            }
        }

		StarTrans.GetComponent<UIGrid> ().Reposition ();
	}


}
