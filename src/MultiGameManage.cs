/*
 * Holds the tracking state of up to three picture cards and drives the AR camera. Card handlers
 * write each slot through SetStateOfEvent and call ControlARMainCamera when a card is lost or
 * found. Every frame, Update first glides the camera toward a fixed pose while control is held. It
 * then reads the slots and, when two or more cards are tracked, turns the ModelRender entries of a
 * tracked pair toward each other. SetLoadModel turns a download record for a tracked slot
 * into a ShowObject and either loads the model or starts its download, and the first instance to
 * wake is published as the static instance the handlers reach.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MultiGameManage : MonoBehaviour
{
    [SerializeField]
    public Transform m_MainCameraOfAR;
    [SerializeField]
    public float moveRate=1.0f;

    /// <summary>
    /// One entry per card slot, indexed by a handler's m_SetNum; entries start with a null name and
    /// state false, so a slot counts as untracked until SetStateOfEvent writes it.
    /// </summary>
    private TrackState[] m_TrackState;

    private bool m_locked;

    private int currentshowNum=100001;

    /// <summary>
    /// Set by the first Awake only; a later instance still builds its own arrays but is not
    /// reachable through this field.
    /// </summary>
    public static MultiGameManage instance = null;

    /// <summary>
    /// Target position of the camera glide; UpdateCamera snaps to it once the camera is within 0.01
    /// units.
    /// </summary>
    private Vector3 m_EndPosition = new Vector3(0f, 40f, -330f);
    private Quaternion m_EndRotation1 = new Quaternion(0, 0, 0, 1);
    /// <summary>
    /// The quaternion (0,0,-1,0) is a half turn about the Z axis and is the target after
    /// SetEndRotation(true); the identity (0,0,0,1) above is used otherwise.
    /// </summary>
    private Quaternion m_EndRotation2 = new Quaternion(0,0,-1,0);

    ArrayList ObjectToFind;

    private bool binterect;
    private bool bstartinte;

    /// <summary>
    /// m_bControl means this script holds the camera, and m_startmove means the glide is still
    /// running; LockedCameraTransform sets both, and UpdateCamera clears m_startmove when the glide
    /// ends.
    /// </summary>
    private bool m_bControl;
    private bool m_startmove;

    /// <summary>
    /// Target rotation of the glide, copied from m_Rotation each time ControlARMainCamera runs.
    /// </summary>
    private Quaternion m_EndEulerAngles;

    private Vector3 m_CurPosition;
    private Quaternion m_CurEulerAngles;

    private int m_trackedcount; //同时跟踪物体的个数

    private bool m_isCameraAccess;

    /// <summary>
    /// Shared by all card handlers so that ControlARMainCamera is called only when camera control
    /// changes, not on every status event.
    /// </summary>
    public bool isControlCamera;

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

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        // Three slots fixed here; a handler whose m_SetNum is 3 or more lands in the catch of
        // SetStateOfEvent and is reported untracked by GetStateOfTrackObject.
        m_TrackState = new TrackState[3];
        ObjectToFind = new ArrayList();
    }

    // Use this for initialization
    void Start()
    {
        setVo = SettingManager.Instance.Vo;

        // The default glide target rotation is the identity, not mirrored.
        SetEndRotation(false);
    }

    // Update is called once per frame
    void Update()
    {
        // The camera glide runs first, then the pairing check; both run every frame, and the glide
        // does nothing unless one is in progress.
        UpdateCamera();
        CheckCurrnumNum();
    }

     private void CheckCurrnumNum()
     {
        ValnoniaDebug.Log("update");
         // Collects the indices of tracked slots; for example, slots 0 and 2 in view gives [0, 2].
         List<int> sortlist=new List<int>();
         for (int i = 0; i < m_TrackState.Length; i++)
         {
             bool bstae = GetStateOfTrackObject(i);
             if (bstae)
             {
                 sortlist.Add(i);
             }
         }
         ValnoniaDebug.Log("sort"+sortlist.Count);
         for (int i = 0; i < sortlist.Count; i++)
         {
             ValnoniaDebug.Log(sortlist[i]);
         }
         // The two models of a tracked pair each receive the other's position as target, so mr
         // needs an entry for each slot that can be tracked; with fewer than two tracked cards
         // every entry is told to drop its target.
         if (sortlist.Count >= 2)
         {
             if (sortlist.Contains(0) && sortlist.Contains(1))
             {
                 mr[0].SetTargetVector(true, mr[1].transform.position);
                 mr[1].SetTargetVector(true, mr[0].transform.position);
             } 
             else if (sortlist.Contains(0) && sortlist.Contains(2))
             {
                 mr[0].SetTargetVector(true, mr[2].transform.position);
                 mr[2].SetTargetVector(true, mr[0].transform.position);
             } 
             else if (sortlist.Contains(1) && sortlist.Contains(2))
             {
                 mr[1].SetTargetVector(true, mr[2].transform.position);
                 mr[2].SetTargetVector(true, mr[1].transform.position);
             }
         }
         else
         {
             for (int i = 0; i < mr.Length; i++)
             {
                 mr[i].SetTargetVector(false,Vector3.zero);
             }
         }
     }

    private string GetEnglishNameSplit_A(string str)
    {
        string new_str = str;
        // Removes every "a_" anywhere in the string, not only a prefix: "a_lion" gives "lion".
        new_str = str.Replace("a_", string.Empty);

        return new_str;
    }

    public ModelRender[] mr;

    SettingVo setVo;

    enum atype
    {
        None = 0,
        One = 1,
        Two = 2,
        Three = 3,
    }
    /// <summary>
    /// Builds the ShowObject for slot currnum from vo and passes it on: Modelmanage loads it if vo
    /// reports the download complete, otherwise SimpleManage queues it under the same key. vo has
    /// to be a VRCardDownloadVo, since field, type, description and soundtype are read through the
    /// cast.
    /// </summary>
    private void SetLoadModel(int currnum, DownloadVo vo)
    {
        if (vo == null) return;

        VRCardDownloadVo newvo = vo as VRCardDownloadVo;
        ShowObject showvo = default(ShowObject);
        showvo.num = currnum;

        // Display names are looked up by the slot name plus "55", lowercased; for example, slot
        // name "Lion" gives the key "lion55".
        string chinesename = DownloadManager.instance.GetArcardDownloadChineseNameByName((m_TrackState[currnum].name + "55").ToLower());
        string englishename = DownloadManager.instance.GetArcardDownloadEnglishNameByName((m_TrackState[currnum].name + "55").ToLower());
        englishename = GetEnglishNameSplit_A(englishename);
        // The language setting read in Start decides which name the UI shows.
        if (setVo.SetChinese)
        {
            ARUIManager.Instance.SetTextName(chinesename);
        }
        else
        {
            ARUIManager.Instance.SetTextName(englishename);
        }

        showvo.ctime = 0.5f;
        showvo.isanimation = true;
        // Sound type 2 switches the BaiKe UI state on; any other value switches it off.
        if (newvo.soundtype == 2)
        {
            ARUIManager.Instance.SetBaiKeState(true);
        }
        else
        {
            ARUIManager.Instance.SetBaiKeState(false);
        }

        // Sound type 3 forces a non-Chinese show whatever the language setting says.
        if (vo.soundtype == 3)
        {
            showvo.ischinese = false;
        }
        else
        {
            showvo.ischinese = setVo.SetChinese;
        }
        showvo.field = newvo.field;
        showvo.type = newvo.type;
        showvo.isaudio = true;
        showvo.count = vo.actioncount;
        // The download path lookup and StartDownLoad below both use this invariant-lowercased name
        // plus "55" as the key.
        string name = m_TrackState[currnum].name.ToLowerInvariant();
        showvo.name = name;
        showvo.localPath = DownloadManager.instance.GetArcardDownloadPathByName(showvo.name + "55");
        showvo.cardtype = vo.cardtype;
        showvo.soundype = vo.soundtype;
        showvo.description = newvo.description;
        if (vo.DownloadCompleted)
        {
            ValnoniaDebug.Log("加载");
            Modelmanage.instance.LoadModel(showvo);

            ValnoniaDebug.Log("加模型！！！！！！！！！！！！！！！！！");
        }
        else
        {

            ValnoniaDebug.Log("GamemMange 开始下载" + showvo.name + "55");
            SimpleManage.instance.StartDownLoad(showvo.name + "55", showvo);
        }
    }

    private atype actiontype;

    public void AddTrackeStateObject(TrackState tracke)
    {
        ObjectToFind.Add(tracke);
    }

    public void SetTrackeStateObjectTypeByName(string name, TrackObjectType type)
    {
        for (int i = 0; i < ObjectToFind.Count; i++)
        {
            if (((TrackState)ObjectToFind[i]).name == name)
            {
            }
        }
    }

    /// <summary>
    /// Records whether card slot num is in view, keeping its name. An index outside the three slots
    /// throws, and the catch dispatches an ERROR_MESSAGE event whose message asks the user to
    /// re-enter, so the exception does not reach the Vuforia callback.
    /// </summary>
    public void SetStateOfEvent(int num,bool bfind)
    {
        try
        {
            if (!m_TrackState[num].state && bfind)
            {
            }
            else if(m_TrackState[num].state && !bfind)
            {
            }
            // The entry is rebuilt and written back whole, so the name is kept and only the state
            // changes.
            TrackState vi;
            vi.name = m_TrackState[num].name;
            vi.state = bfind;
            m_TrackState[num] = vi;
        }
        catch (Exception)
        {
            ErrorWork uiw;
            uiw.messsage = "发生错误,请重新进入！";
            uiw.ea = ErrorAction.no;
            EventListener.dispatchEvent("ERROR_MESSAGE",uiw);
        }
    }

    private Quaternion m_Rotation;

    private bool m_mirror;

    public bool GetStateOfTrackObject(int num)
    {
        // Indices at or past the end report untracked rather than throwing.
        if (num >= m_TrackState.Length)
        {
            return false;
        }
        return m_TrackState[num].state;
    }

    /// <summary>
    /// Chooses the glide's target rotation and records whether it is mirrored; the choice only
    /// takes effect at the next ControlARMainCamera call, which copies it.
    /// </summary>
    public void SetEndRotation(bool mirror)
    {
        if (!mirror)
        {
            m_Rotation = m_EndRotation1;
            m_mirror = false;
        }
        else
        {
            m_Rotation = m_EndRotation2;
            m_mirror = true;
        }
    }

    public bool GetIsMirror()
    {
        return m_mirror;
    }

    /// <summary>
    /// Called by card handlers: true starts the glide to the fixed pose and false releases the
    /// camera. The rotation target is fixed at this call, and without an assigned camera nothing
    /// else happens.
    /// </summary>
    public void ControlARMainCamera(bool blocked)
    {
        m_EndEulerAngles = m_Rotation;
        if (m_MainCameraOfAR != null)
        {
            LockedCameraTransform(blocked);
        }
    }

    /// <summary>
    /// While the camera is held and moving, each frame moves rotation and position a fraction
    /// Time.deltaTime*moveRate of the remaining gap, so the camera eases in. For example, at 60 fps
    /// with moveRate 1 each step covers about 1/60 of the gap, and a fraction of 1 or more reaches
    /// the target at once because Lerp clamps.
    /// </summary>
    private void UpdateCamera()
    {
        if (m_bControl && m_startmove)
        {
            m_CurPosition = m_MainCameraOfAR.transform.position;
            m_CurEulerAngles = m_MainCameraOfAR.transform.rotation;

            if (m_CurEulerAngles != m_EndEulerAngles)
            {
                m_MainCameraOfAR.transform.rotation = Quaternion.Lerp(m_CurEulerAngles, m_EndEulerAngles, Time.deltaTime*moveRate);
            }

            if (m_CurPosition != m_EndPosition)
            {
                m_MainCameraOfAR.transform.position = Vector3.Lerp(m_CurPosition, m_EndPosition, Time.deltaTime*moveRate);
            }

            bool IsEqualEuler = true;

            bool IsEqualPosition = false;

            // Distance is measured from the position read before this frame's step. Below 0.01,
            // position and rotation both snap to their targets and the glide ends, so completion
            // depends on position alone.
            float currdistance = Vector3.Distance(m_CurPosition, m_EndPosition);

            if (currdistance < 0.01f)
            {
                m_MainCameraOfAR.transform.position = m_EndPosition;
                m_MainCameraOfAR.transform.rotation = m_EndEulerAngles;
                IsEqualPosition = true;
            }

            if (IsEqualPosition && IsEqualEuler)
            {
                m_startmove = false;
            }
        }
    }

    /// <summary>
    /// True starts a glide from the current pose and passes true to SetTextState; false stops any
    /// glide and passes false.
    /// </summary>
    private void LockedCameraTransform(bool blocked)
    {
        if (blocked)
        {
            m_bControl = true;
            m_startmove = true;
            m_CurPosition = m_MainCameraOfAR.transform.position;
            m_CurEulerAngles = m_MainCameraOfAR.transform.rotation;

            ARUIManager.Instance.SetTextState(true);
        }
        else
        {
            m_bControl = false;
            m_startmove = false;
            ARUIManager.Instance.SetTextState(false);
        }
    }

    /// <summary>
    /// True only after a glide has finished while the camera is still held.
    /// </summary>
    public bool CanTranslateModel()
    {
        return m_bControl && !m_startmove;
    }
}
