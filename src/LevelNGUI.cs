/*
 * One entry in the level-select list. Init fills in the index, difficulty, unlock grade and name,
 * and each setter also updates its sprite or label; Init then hooks up the click handlers.
 * CheckActive decides from the player's grade whether the entry is unlocked. A first click on an
 * unlocked entry selects it. A second click on the selected entry, or a double click, reports
 * analytics and loads the "3-Game" scene.
 */
using UnityEngine;

public class LevelNGUI : MonoBehaviour {
	
	public GameObject _selectObj;
	
	public GameObject _nameShow;
	
	public GameObject _bgShow;
	
	public GameObject difficulty;
	
	public GameObject _activeGrade;
	
	public GameObject _activeShow;
	
	public GameObject _activeHide;

	private int _gradeIndex;

	private int _difficultyLevel;

	private int _gradeActive;

	private bool _IsActive;

	private string _Name;
	
	public int gradeIndex{
		get{
			return _gradeIndex;
		}
		set{
			if(_bgShow.GetComponent<UISprite>()){
				// The background sprite name is built from the index, so index 3 gives
				// "youxizhuye_3".
				_bgShow.GetComponent<UISprite>().spriteName = "youxizhuye_" + value.ToString();
			}
			
			_gradeIndex = value;
		}
	}
	
	public int difficultyLevel{
		get{
			return _difficultyLevel;
		}
		set{
			if(difficulty.GetComponent<UILabel>()){
				difficulty.GetComponent<UILabel>().text = "难度 "+ value.ToString();
			}
			
			_difficultyLevel = value;
		}
	}
	
	public int gradeActive{
		get{
			return _gradeActive;
		}
		set{
			if(_activeGrade.GetComponent<UILabel>()){
				_activeGrade.GetComponent<UILabel>().text = value.ToString() + "级解锁" ;
			}
			
			_gradeActive = value;
		}
	}
	
	public bool IsActive{
		get{
			return _IsActive;
		}
		set{
			// Exactly one of the two objects is shown: the unlocked one when value is true, the
			// locked one otherwise.
			_activeShow.SetActive(value);
			
			_activeHide.SetActive(!value);
			
			_IsActive = value;
			
		}
	}
	
	public string Name{
		get{
			return _Name;
		}
		set{
			if(_nameShow.GetComponent<UILabel>()){
				_nameShow.GetComponent<UILabel>().text = value;
			}
			
			_Name = value;
		}
	}
	
	public void LevelInit(){
		UIEventListener.Get(this.gameObject).onClick = btnClick;
        UIEventListener.Get(this.gameObject).onDoubleClick = doubleClick;
	}
	
	public void CheckActive(int usergrade){
		// The entry is unlocked when the required grade is at or below the player's. For example,
		// gradeActive 5 is unlocked for usergrade 5 and locked for usergrade 4.
		IsActive = gradeActive <= usergrade;
		
		_selectObj.GetComponent<UISprite>().enabled = IsActive;
	}
	
	void btnClick(GameObject Button){
	
	   if(_IsActive)
	   {
		
			if(FindSisterManager.Instance.levelindex!= gradeIndex)
			{
				Debug.Log ("-------选择这个关卡：" + gradeActive + "--------");
				// This only records the choice; the scene loads on the next click of this same
				// entry.
				FindSisterManager.Instance.levelindex=gradeIndex;
			}
			else
			{
				TalkingDataMgr.Instance.GameGrade(FindSisterManager.Instance.levelindex);
			    TalkingDataMgr.Instance.SinglePlayerGame();
				MainFacade.Instance.LoadScene("3-Game");
			}
			// The sound plays on both select and start, and it needs an AudioSource on the clicked
			// object.
			Button.GetComponent<AudioSource>().Play();
		}
	}
    void doubleClick(GameObject Button)
    {
        if (_IsActive)
        {
            FindSisterManager.Instance.levelindex=gradeIndex;
            TalkingDataMgr.Instance.GameGrade(FindSisterManager.Instance.levelindex);
            TalkingDataMgr.Instance.SinglePlayerGame();
            MainFacade.Instance.LoadScene("3-Game");
        }
    }
	public void Init(int gradeIndex,int difficultyLevel,int gradeActive,string Name){
		this.gradeIndex = gradeIndex;
		this.difficultyLevel = difficultyLevel;
		this.gradeActive = gradeActive;
		this.Name = Name;
		// Renames the GameObject to its index.
		this.gameObject.name = gradeIndex.ToString();
		LevelInit();
	}

}
