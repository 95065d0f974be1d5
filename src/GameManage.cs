/*
 * Drives the AR scene frame by frame: each Update finds the first tracked card in the TrackState
 * list, decides from DownloadManager data whether it is a scan surface or a model card, and then
 * loads it, starts its download or waits. Tracking code fills the list through
 * AddToGameManageTrackStateList and flips entries through SetStateOfEvent. The index that call
 * returns is the same number held in currnum, oldtrackednum and the show number, and 100000 stands
 * for "no card" throughout. Separately, ControlARMainCamera locks the AR camera and UpdateCamera
 * eases it toward a fixed pose, after which CanTranslateModel reports true.
 */
using UnityEngine;
using Vuforia;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 管理场景相机动画以及初始化场景数据的类
/// </summary>
public class GameManage : MonoBehaviour {

	/// <summary>
	/// Set by the first Awake only; later instances leave it pointing at the first.
	/// </summary>
	public static GameManage instance;
	
	[SerializeField]
	public Transform m_MainCameraOfAR;
	
	/// <summary>
	/// An entry's index in this list is the card number used everywhere else; entries are replaced
	/// whole because TrackState values are copied out of the list.
	/// </summary>
	private List<TrackState> m_TrackState;

	private	bool m_locked;

	private  System.Collections.ArrayList ObjectToFind;

	/// <summary>
	/// Card number whose load was last decided; 100000 means none, and ReSetCurrentTrackedNum puts
	/// it back there so the next tracked card counts as new.
	/// </summary>
	public  int oldtrackednum = 100000;
	/// <summary>
	/// Card number whose surface load went through; SetLoadSurface sets it back to 100000 when it
	/// refuses, so UpdateSurfaceLoading retries on later frames.
	/// </summary>
	public  int curtrackbalesurface = 100000;
	private  bool binterect;
	private  bool bstartinte;

	[SerializeField]
	public  float moveRate = 1;

	/// <summary>
	/// Rebuilt every frame by Update: reset to 100000, then overwritten with the lowest tracked
	/// index.
	/// </summary>
	public int currnum = 0;

	private  bool m_bControl = false;
	private  bool m_startmove;
	
	private Quaternion m_EndEulerAngles;
	private Vector3 m_CurPosition;
	private Quaternion m_CurEulerAngles;

	/// <summary>
	/// Starts at 100001 so it differs both from any card index and from the 100000 "none" value.
	/// </summary>
	private int currentshowNum = 100001;

	 /// <summary>
	 /// 相机动画参数
	 /// </summary>
	 private Vector3 m_leftViewport = new Vector3(0, 40, -330);

	 private Vector3 m_topViewport = new Vector3(0, 40, -330);

	 private Vector3 m_EndPosition = new Vector3(0, 154, -233);

	 private Quaternion m_EndRotation1 = Quaternion.Euler(new Vector3(30, 0, 0));

	 private Quaternion m_EndRotation2 = Quaternion.Euler(new Vector3(30, 0, -180));

	/// <summary>
	/// Consecutive frames a type 6 card has passed the GetRectState check; any other outcome resets
	/// it to 0.
	/// </summary>
	private int m_trackedcount = 0;
	 
	/// <summary>
	/// When true, the type 6 warning is not shown.
	/// </summary>
	private bool m_isCameraAccess = false;
	[SerializeField]
	private GameObject m_warning;

	 void Awake ()
	 {
			if(instance == null)
			{
					instance = this;
			}

			// Both lists are created here, so tracking code must not add entries before this Awake
			// has run.
			m_TrackState = new List<TrackState>();
			
			ObjectToFind = new System.Collections.ArrayList ();
  }

	public bool isControlCamera = false;


	void Start () {
    isNotArFrame = true;
    // SetLoadModel reads its language flags from this, so nothing may load before Start has stored
    // it.
    setVo = SettingManager.Instance.Vo;
    // Gives m_Rotation its value, which ControlARMainCamera later copies as the camera target.
    SetEndRotation(false);
	}
	 
	// Update is called once per frame
	void Update () {
    UpdateCamera();
    // Clearing to 100000 first means a frame with no tracked entry ends with currnum at the "none"
    // value.
    currnum = 100000;
    SetCurrnumNum(currnum);
    // Hides the warning whenever the show number is anything but 100000, including the starting
    // 100001.
    if (GetCurrentShowNum() != 100000 && m_warning != null)
    {
	    m_warning.SetActive(false);
    }
    // No card tracked: possibly unload a field 5 resource, hide the warning and skip loading.
    if (currnum == 100000)
    {
	    if (IsNeedDestroyModel())
	    {
		    EventListener.dispatchEvent("RESOURCE_DESTROY", null);
	    }
	    if (m_warning != null)
	    {
		    m_warning.SetActive(false);
	    }
	    return;
    }
    UpDateModel();
	}

	private int currentField = 100001;

	/// <summary>
	/// True only when the last loaded card had field 5; currentField is not reset here, so
	/// RESOURCE_DESTROY goes out on every untracked frame until another load changes it.
	/// </summary>
	private bool IsNeedDestroyModel()
	{
		if (currentField == 5)
		{
			return true;
		}
		return false;
	}

	public void SetCameraAccess(bool b)
	{
		m_isCameraAccess = b;
	}

	public int GetCurrentShowNum()
	{
		return currentshowNum;
	}

	public void ReSetCurrentShowNum()
	{
		currentshowNum = 100000;
	}

	public void SetCurrentShowNum(int num)
	{
		currentshowNum = num;
	}

	/// <summary>
	/// 更新识别图的加载
	/// </summary> 
	/// <param name="vo"></param>
	void UpdateSurfaceLoading (DownloadVo vo)
	{
			// Card already on show: only sync oldtrackednum so a later switch is seen as a change;
			// this path skips the Is_FaceScane event.
			if (GetCurrentShowNum () == currnum)
			{
					oldtrackednum = currnum;
					return;
			}

			// A different card from last frame: drop the current resource and load the new
			// surface; moving to 100000 only records the change.
			if (oldtrackednum != currnum ) {
					if (currnum != 100000) {
							EventListener.dispatchEvent ("RESOURCE_DESTROY", null);
              SetLoadSurface(currnum, vo);
					}
					oldtrackednum = currnum;
			} else if (oldtrackednum == currnum && curtrackbalesurface != currnum && currnum != 100000)
      {
				// Same card as before, but its surface load was refused and curtrackbalesurface
				// still differs, so try again this frame.
				EventListener.dispatchEvent ("RESOURCE_DESTROY", null);
              SetLoadSurface(currnum, vo);
        oldtrackednum = currnum;
			}

    // Sent on every path that reaches here, whether or not a load happened.
    EventListener.dispatchEvent("Is_FaceScane", true);
  }
    /// <summary>
    ///更新模型的加载
    /// </summary>
    /// <param name="vo"></param>
	void UpdateModelLoading (DownloadVo vo)
	{
			// Same early exit as for surfaces: the card on show needs nothing.
			if (GetCurrentShowNum () == currnum) {
					oldtrackednum = currnum;
					return ;
			}
			// A newly tracked card: destroy the old resource and load the model; for 100000 only
			// the record changes.
			if (oldtrackednum != currnum) {
					if (currnum != 100000) {
							EventListener.dispatchEvent ("RESOURCE_DESTROY", null);
              SetLoadModel(currnum, vo);
					}
					oldtrackednum = currnum;
			} else if (oldtrackednum == currnum && GetCurrentShowNum () != currnum && currnum != 100000) {
					// Same card still tracked but not on show, for example after
					// ReSetCurrentShowNum while it stays in view: load it again.
					EventListener.dispatchEvent ("RESOURCE_DESTROY", null);
              SetLoadModel(currnum, vo);
              oldtrackednum = currnum;
			}
	}

	private void UpDateModel()
	{
    DownloadVo vo = null;
      int type = 0;
       // Cards that DownloadManager says cannot load a model take the surface path with a null vo
       // and never trigger the warning.
       if(!DownloadManager.instance.CanTrackableTypeLoadModel(m_TrackState[currnum].name))
            {
                UpdateSurfaceLoading(vo);
			          if (m_warning != null)
			              m_warning.SetActive (false);
			          m_trackedcount = 0;
                return;
            }
      // Card data is keyed by the lower-cased tracked name with "55" appended; with no match, type
      // stays 0 and the default branch runs with a null vo, which SetLoadModel ignores.
      vo = DownloadManager.instance.GetArcardDownloadByName(m_TrackState[currnum].name.ToLowerInvariant()+"55");
       if(vo!=null)
       {
                 type = vo.cardtype;
       }
      switch(type)
      {
           // Types 1, 5, 2, 4 and any other value all load at once, hide the warning and clear the
           // frame count.
           case 1:
               UpdateModelLoading (vo);
               if (m_warning != null)
                   m_warning.SetActive (false);
               m_trackedcount = 0;
               break;
           case 5:
              UpdateModelLoading (vo);
              if (m_warning != null)
                  m_warning.SetActive (false);
              m_trackedcount = 0;
              break;
           case 6:
                 // Type 6 waits for GetRectState to return false on more than 50 frames in a row:
                 // the counter climbs 1 to 51 and the load starts on the 51st, after which the
                 // count restarts at 0.
                 if ( !ScriptForTest.instance.GetRectState ()) {
                     m_trackedcount++;
                     if (m_trackedcount > 50) {
                             if (m_warning != null)
                                 m_warning.SetActive (false);
                             ValnoniaDebug.Log ("识别图已经全部在视野内才开始加载"); 
                             UpdateModelLoading(vo);
                             m_trackedcount = 0;
                     }
                } else {
                       // GetRectState returned true: show the warning unless m_isCameraAccess is
                       // set, and restart the count.
                       if(!m_isCameraAccess && m_warning != null)
                         m_warning.SetActive (true);
                       m_trackedcount = 0;
                }
                 break;
            case 2:
                UpdateModelLoading(vo);
                if (m_warning != null)
                    m_warning.SetActive (false);
                m_trackedcount = 0;
                break;
            case 4:
                UpdateModelLoading(vo);
                if (m_warning != null)
                    m_warning.SetActive (false);
                m_trackedcount = 0;

                break;
            default:
                UpdateModelLoading(vo);
                if (m_warning != null)
                    m_warning.SetActive (false);
                m_trackedcount = 0;
                break;
      }
	}

	/// <summary>
	/// 根据追踪于识别图匹配的数据类来获取现在跟踪的识别图的为多少
	/// </summary>
	 private void SetCurrnumNum(int num)
	{
        try
        {
            currnum = num;
            // The first index whose state is true wins, so with cards 2 and 5 both tracked currnum
            // becomes 2.
            for (int i = 0; i < m_TrackState.Count; i++)
            {
                bool tempb = GetStateOfTrackObject(i);
                if (tempb)
                {
                    currnum = i;
                    break;
                }


            }
        }
        catch(System.Exception e)
        {
            // Any exception during the scan becomes an ERROR_MESSAGE event with ErrorAction.no,
            // and currnum keeps whatever it held when the exception was thrown.
            ErrorWork e_work;

            e_work.messsage = "文件错误,请删除该类，并重新下载！";
            e_work.ea = ErrorAction.no;
            EventListener.dispatchEvent("ERROR_MESSAGE", e_work);
           
        }

	}
	
	private void SetLoadSurface(int currnum,DownloadVo vo)
	{
          // Surface data is looked up by the raw tracked name, without the "55" suffix used for
          // cards.
          DownloadVo tempvo = DownloadManager.instance.GetSurfaceFaceVoByName(m_TrackState[currnum].name);
         // With more than two data sets loaded, only field 10 surfaces may still load; others are
         // refused, and curtrackbalesurface is cleared so the caller retries.
         if(DownloadManager.instance.GetCountOfDataLoaded() >2 )
            {
                if((tempvo as SurfaceDownloadVo).field != 10)
                {
                    ValnoniaDebug.Log("识别图加载的数量已过多了");

                     curtrackbalesurface = 100000;
                     return ;
                }
               


            }
         // Only trackables that cannot load a model reach the loading steps; the rest just log.
         if(!DownloadManager.instance.CanTrackableTypeLoadModel (m_TrackState[currnum].name) )
             {
                  // An already loaded package needs no work, but it is still recorded as shown
                  // below.
                  if(DownloadManager.instance.IsStateOfArcardPackegeDatLoaded (tempvo))
                      {
                               ValnoniaDebug.Log("什么都不用做 ");
                       }
					      else
                         {
                          currentField = (tempvo as SurfaceDownloadVo).field;
                          // Unity names an instantiated copy after its prefab with "(Clone)"
                          // appended, so this finds an earlier copy and keeps to one; only fields
                          // 2 and 7 need it.
                          GameObject temp = GameObject.Find("Region_Capture_Unity(Clone)");
                       if (temp == null && ((tempvo as SurfaceDownloadVo).field== 2 || (tempvo as SurfaceDownloadVo).field == 7))
                       {
                         Instantiate(Region_capture);
                        }
                        ARUIManager.Instance.SetBookName(m_TrackState[currnum].name);
                    }
                // Marks the card shown and the surface loaded, which stops UpdateSurfaceLoading
                // from loading it again.
                SetCurrentShowNum(currnum);
                curtrackbalesurface = currnum;
             }
					 else
					 {
							 ValnoniaDebug.Log("已经加载过识别图￥￥");
					 }

	}

	string GetEnglishNameSplit_A(string str)
	{
		string tempstr = str;
        // Replace removes every "a_" in the string, not only a leading one; for example, "a_cat"
        // becomes "cat".
        tempstr = str.Replace("a_" , string.Empty);
		return tempstr;
	}

    SettingVo setVo;

	/// <summary>
	/// Builds a ShowObject for the tracked card and hands it to Modelmanage when the files are
	/// present, or to SimpleManage to download first.
	/// </summary>
	private void SetLoadModel(int currnum, DownloadVo vo)
	{
        // A null vo (no card data found) leaves the scene untouched.
        if(vo==null) return;
		VRCardDownloadVo tempvo = vo as VRCardDownloadVo;
        currentField = tempvo.field;
		ShowObject temp_so = default(ShowObject);
		temp_so.num = currnum;
	    // Names are looked up with ToLower, while the path and card data use ToLowerInvariant.
	    string chineseStr = DownloadManager.instance.GetArcardDownloadChineseNameByName(
	                            (m_TrackState[currnum].name+"55").ToLower());
		string englishStr = DownloadManager.instance.GetArcardDownloadEnglishNameByName(
                                (m_TrackState[currnum].name + "55").ToLower());
		englishStr = GetEnglishNameSplit_A(englishStr);
		// The name shown follows the language setting.
		if(setVo.SetChinese)
		{
		    ARUIManager.Instance.SetTextName(chineseStr);
		}
		else
		{
		ARUIManager.Instance.SetTextName(englishStr);	
		}
		temp_so.ctime = 0.5f;
		temp_so.isanimation =true;
        // soundtype 2 turns the BaiKe state on; any other value turns it off.
        if(tempvo.soundtype == 2)
            ARUIManager.Instance.SetBaiKeState(true);
        else
            ARUIManager.Instance.SetBaiKeState(false);


        // soundtype 3 forces non-Chinese audio regardless of the language setting.
        if(vo.soundtype ==3)
           temp_so.ischinese = false;
        else
		   temp_so.ischinese = setVo.SetChinese;
        temp_so.field = tempvo.field;
        temp_so.type = tempvo.type;
		temp_so.isaudio = true;
		temp_so.count = vo.actioncount;
		string nameString = m_TrackState[currnum].name.ToLowerInvariant();
        temp_so.name = nameString;
        temp_so.localPath = DownloadManager.instance.GetArcardDownloadPathByName(temp_so.name + "55");
		temp_so.cardtype = vo.cardtype;
		temp_so.soundype =vo.soundtype;
	    temp_so.description = tempvo.description;
		    // The key passed to StartDownLoad matches the card-data key: lower-cased name plus
		    // "55".
		    if (vo.DownloadCompleted) {
					Modelmanage.instance.LoadModel(temp_so);
    }
    else
    {
        SimpleManage.instance.StartDownLoad(temp_so.name + "55", temp_so);
    }
	}


	/// <summary>
	/// 重置当前识别图的数量
	/// </summary>
	public void ReSetCurrentTrackedNum()
	{
		// The next tracked card, even the same one, will count as a change in the loading methods.
		oldtrackednum = 100000;
	}


	/// <summary>
	/// 存储场景追踪数据到链表
	/// </summary>
	/// <returns>返回识别图在列表的为位置</returns>
	/// <param name="tracke">识别图数据</param>
	public int AddToGameManageTrackStateList (TrackState tracke)
	{
		// The count before Add is the new entry's index; callers keep it to report state through
		// SetStateOfEvent.
		int tempint = m_TrackState.Count;
		m_TrackState.Add(tracke);
		return tempint;
	}
    /// <summary>
    /// 存储到链表中
    /// </summary>
    /// <param name="tracke"></param>
	public void AddTrackeStateObject(TrackState tracke)
	{
			ObjectToFind.Add(tracke);
	}

    /// <summary>
    /// 通过名字设置所需要列表状态
    /// </summary>
    /// <param name="name"></param>
    /// <param name="type"></param>
   public void SetTrackeStateObjectTypeByName(string name, TrackObjectType type)
	{
		for (int i = 0; i < ObjectToFind.Count; i++) {

			if (((TrackState)ObjectToFind [i]).name == name) {
							}
		}
	}

    /// <summary>
    /// 设置链表的值通过链表下标
    /// </summary>
    /// <param name="num"></param>
    /// <param name="bfind"></param>
	public void SetStateOfEvent(int num ,bool bfind)
	{
        try
        {
            if ((!m_TrackState[num].state) && bfind)
            {
            }
            else if (m_TrackState[num].state && (!bfind))
            {
            }

            // TrackState is a value type, so the entry is rebuilt and written back; changing a
            // copy would not reach the list. An index outside the list throws and ends in the
            // ERROR_MESSAGE event.
            TrackState temp;
            temp.name = m_TrackState[num].name;
            temp.state = bfind;
            m_TrackState[num] = temp;
        }
        catch (System.Exception e)
        {

            ErrorWork e_work;

            e_work.messsage = "发生错误,请重新进入！";
            e_work.ea = ErrorAction.no;
            EventListener.dispatchEvent("ERROR_MESSAGE", e_work);

        }

	}

    /// <summary>
    /// 重置链表所有值的状态
    /// </summary>
	public void ReSetStateOfEvent()
	{
        try
        {
            // Clears every entry, so SetCurrnumNum finds no card until tracking sets one again.
            for (int i = 0; i < m_TrackState.Count; i++)
            {
                TrackState temp;
                temp.name = m_TrackState[i].name;
                temp.state = false;
                m_TrackState[i] = temp;
            }
        }
        catch (System.Exception e)
        {

            ErrorWork e_work;

            e_work.messsage = "发生错误,请重新进入！";
            e_work.ea = ErrorAction.no;
            EventListener.dispatchEvent("ERROR_MESSAGE", e_work);

        }
	}

    /// <summary>
    /// 获取链表某一项的状态
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
	public bool GetStateOfTrackObject(int num)
	{
        // Indexes past the end read as untracked instead of throwing.
        if (num >= m_TrackState.Count)
        {
            return false;
        }
          return m_TrackState[num].state;	
	}

    /// <summary>
    /// 设置AR场景相机的方向
    /// </summary>
    /// <param name="mirror"></param>
	public void SetEndRotation(bool mirror)
	{
           // Both branches target m_EndRotation1; mirror only changes the flag GetIsMirror
           // returns.
           if(!mirror)
           {
                   m_Rotation = m_EndRotation1;
                   m_mirror = false;
           }
           else
           {
                   m_Rotation = m_EndRotation1;
                   m_mirror = true;
           }
	}
	
	/// <summary>
	/// 临时存储变量
	/// </summary>
	private Quaternion m_Rotation;
	
    private bool m_mirror = false;
    /// <summary>
    /// 获取是否此时的相机是镜像
    /// </summary>
    /// <returns></returns>
    public bool GetIsMirror()
    {
        return m_mirror;
    }
    /// <summary>
    /// 进入ＡＲ场景设置相机的状态
    /// </summary>
    /// <param name="blocked">true 锁定相机 false 为不锁定相机</param>
	public void ControlARMainCamera(bool blocked)
	{
		// The target rotation is fixed here from m_Rotation, so SetEndRotation must run before
		// this to take effect.
		m_EndEulerAngles =  m_Rotation;
	
	   // Without a camera reference the lock state is left as it was.
	   if(m_MainCameraOfAR!=null)
	   {
		LockedCameraTransform(blocked);
	   }
		
	}
	
	/// <summary>
	/// 更新ＡＲ场景的相机
	/// </summary>
  public  static bool isNotArFrame = true;
	/// <summary>
	/// Each frame moves the camera deltaTime*moveRate of the remaining way, so it slows as it nears
	/// the goal: at 60 fps and moveRate 1 that is about 1.7% per frame.
	/// </summary>
	void UpdateCamera()
	{
		// isNotArFrame is static, so code outside this instance can pause the motion.
		if(m_bControl && isNotArFrame && m_startmove)
		{
				m_CurPosition =  m_MainCameraOfAR.position;
				m_CurEulerAngles =  m_MainCameraOfAR.rotation;
				if(m_CurEulerAngles != m_EndEulerAngles)
				{
					m_MainCameraOfAR.rotation = Quaternion.Lerp(m_CurEulerAngles,m_EndEulerAngles, Time.deltaTime * moveRate);
				}
				
				if(m_CurPosition != m_EndPosition)
				{
					m_MainCameraOfAR.position = Vector3.Lerp(m_CurPosition,m_EndPosition,Time.deltaTime* moveRate);
				}
				
				// Rotation is never checked on its own; arrival depends only on position, and
				// rotation is snapped at the same moment.
				bool bRotationRight = true;
				bool bTranslateRght = false;
				// Distance is measured from the position read before this frame's step; within
				// 0.01 units, both position and rotation are snapped to the goal.
				if(Vector3.Distance(m_CurPosition,m_EndPosition)<0.01f)
				{
					m_MainCameraOfAR.position = m_EndPosition;
					m_MainCameraOfAR.rotation =m_EndEulerAngles;
					bTranslateRght = true;
				}
				
				if(bTranslateRght && bRotationRight)
				{
					// Ending the move is what lets CanTranslateModel return true.
					m_startmove = false;
				 
				}
		}
	}


	/// <summary>
	/// 锁定相机
	/// </summary>
	/// <param name="blocked">true 锁定 false解开锁定</param>
	void LockedCameraTransform(bool blocked)
	{
			// Locking records the start pose and turns the text on; unlocking stops any move in
			// progress.
			if (blocked) {
					m_bControl = true;
					m_startmove = true;
					m_CurPosition = m_MainCameraOfAR.position;
					m_CurEulerAngles = m_MainCameraOfAR.rotation;
          ARUIManager.Instance.SetTextState(true);
			} else {
					m_bControl = false;
					m_startmove = false;
                ARUIManager.Instance.SetTextState(false);
			}
	}


	/// <summary>
	/// 是否可以操作相机
	/// </summary>
	/// <returns>The translate model.</returns>
	 public bool CanTranslateModel()
	 {
	  // True only once the camera is locked and has reached its goal pose.
	  return m_bControl && !m_startmove;
	 }

    /// <summary>
    /// Prefab created by SetLoadSurface for field 2 and 7 surfaces.
    /// </summary>
    public GameObject Region_capture;
}
