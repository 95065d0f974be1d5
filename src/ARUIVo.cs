/*
 * Holds the shared AR UI state as plain get/set properties with no checks. ARUIManager exposes it
 * as Vo, and ARUIView reads it when its events arrive. A field therefore has to be written before
 * the event that reads it is dispatched.
 */
using UnityEngine;

public class ARUIVo  {

    private string _bookName;
    /// <summary>
    /// ARUIView.SetBookName compares this with BookName and only a difference counts as a new
    /// cover.
    /// </summary>
    private string _oldBookName;
    private bool _scanObjectActive;
    private bool _textPrompt;

    /// <summary>
    /// Selects which panel DownPanelActive is applied to in ARUIView.SetDownPanelActive.
    /// </summary>
    private DownPanel _downPanelType;
    private bool _downPanelActive;
    /// <summary>
    /// Current surface download; its field value of 10 switches ARUIView to the video path.
    /// </summary>
    private SurfaceDownloadVo _sdvo;
    /// <summary>
    /// Type and TypeNum together select the model package through DownloadManager.GetArcardPackage.
    /// </summary>
    private int _type;
    private int _typeNum;
    private bool _identifyProgessActive;

    private bool _modelProgressActive;

    private bool _waitActive;

    private bool _isLoad;

    private bool _textActive;

    private string _textName;

    private bool _baiKeActive;

    /// <summary>
    /// Source of the percentage shown in the model wait label.
    /// </summary>
    private DownloadVo _modelVo;

    /// <summary>
    /// Must be true for Update in ARUIView to drive the mask and model slider.
    /// </summary>
    private bool _isModel;

    /// <summary>
    /// When set, loaddataset deletes the model package and then sets this back to false.
    /// </summary>
    private bool _isDeteleModel;

    public string BookName
    {get{return _bookName;}
    set { _bookName = value; }
    }
    public string OldBookName
    {
        get {  return _oldBookName; }
        set { _oldBookName = value; }
    }

    public bool ScanObjectActive
    { get { return _scanObjectActive; }
        set { _scanObjectActive = value; }
    }
    public bool TextPrompt
    {
        get { return _textPrompt; }
        set { _textPrompt = value; }
    }


    public DownPanel DownPanelType
    { get { return _downPanelType; }
        set { _downPanelType = value; }
    }
    public bool DownPanelActive
    {
        get { return _downPanelActive; }
        set { _downPanelActive = value; }
    }


    public SurfaceDownloadVo Sdvo
    { get { return _sdvo; }
        set { _sdvo = value; }
    }
    public int Type
    {
        get { return _type; }
        set { _type = value; }
    }
    public int TypeNum
    { get { return _typeNum; }
        set { _typeNum = value; }
    }


    public bool IdentifyProgressActive
    {
        get { return _identifyProgessActive; }
        set { _identifyProgessActive = value; }
    }
    public bool ModelProgressActive
    { get { return _modelProgressActive; }
        set { _modelProgressActive = value; }
    }


    public bool WaitActie
    { get { return _waitActive; }
        set { _waitActive = value; }
    }


    public bool IsLoad
    { get { return _isLoad; }
        set { _isLoad = value; }
    }


    public bool TextActive
    { get { return _textActive; }
        set { _textActive = value; }
    }
    public string TextName
    {get { return _textName; }
        set { _textName = value; }
    }
    public bool BaiKeActive
    {
        get { return _baiKeActive; }
        set { _baiKeActive = value; }

    }

    public DownloadVo ModelVo
    {
        get { return _modelVo; }
        set { _modelVo = value; }
    }

    public bool IsModel
    {
        get { return _isModel; }
        set { _isModel = value; }
    }

    public bool IsDeteleModel
    {
        get { return _isDeteleModel; }
        set { _isDeteleModel = value; }
    }
}
