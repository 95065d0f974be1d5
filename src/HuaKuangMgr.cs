/*
 * Runs a slide-in menu that swaps decorative frame scenes. Awake finds the menu button, the
 * sliding panel, the six choice buttons and the highlight marker by child name, and builds a
 * one-second NGUI position tween for the panel. In Start, ShowAllBtn slides the panel in. Each
 * choice moves the highlight, loads its prefab under one shared root object named
 * HuaKuangSceneParent, and then slides the panel back out. The "wu" choice and HideAll empty that
 * root instead, so at most one frame scene sits under it at a time.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;


public class HuaKuangMgr : MonoBehaviour {

    private GameObject ShowAllBtn;
    private GameObject sceneMgr;
    private GameObject haidi;
    private GameObject tonghua;
    private GameObject kehuan;
    private GameObject huahai;
    private GameObject zhulin;
    private GameObject wu;
    private GameObject select;


    private GameObject huakuangResetPos; //控制相机模式下，画框重置位置

    private int indexSelect;

    private string BambooGrove="BambooGrove";
    private string BottomSea="BottomSea";
    private string FlowerGround="FlowerGround";
    private string Mushroom="Mushroom";
    private string ScienceFiction="ScienceFiction";

    private TweenPosition tweenPos;

    private Vector3 sceneMgrInitPos = new Vector3(1300, 0, 0);
    private Vector3 sceneMgrTargetPos = new Vector3(74.3f, 0, 0);
    private Vector3 sceneMgrTargetPosChange = new Vector3(1300, 0, 0);

    /// <summary>
    /// Set in Awake, so it holds the most recently awakened instance.
    /// </summary>
    public static HuaKuangMgr Instance;

    /// <summary>
    /// Searches depth first: Transform.Find checks the direct children, then each child's subtree
    /// is searched in order and the first match is returned. Returns null when nothing below
    /// goParent matches.
    /// </summary>
    public Transform FindTheChildNode(GameObject goParent, string chiildName)
    {
        Transform findChildTransform = null;

        findChildTransform = goParent.transform.Find(chiildName);
        if (findChildTransform == null)
        {
            foreach (Transform trans in goParent.transform)
            {
                findChildTransform = FindTheChildNode(trans.gameObject, chiildName);
                if (findChildTransform != null)
                {
                    return findChildTransform;
                }
            }


        }

        return findChildTransform;
    }

    /// <summary>
    /// 增加子节点(-----这里需要注意不能直接使用transform.addchild，这样会导致UI错乱）
    /// </summary>
    public void AddChildNodeToParentNode(Transform parents, Transform child)
    {
        // With worldPositionStays false the child keeps its local position and scale values, so a
        // prefab lands at its authored offset from the parent; the local rotation is then reset to
        // zero.
        child.SetParent(parents, false);
        child.localEulerAngles = new Vector3(0, 0, 0);
    }


    void Awake() {
        Instance = this;
        // Every named child must exist below this object, or .gameObject on the null result throws
        // and the rest of Awake never runs.
        ShowAllBtn = FindTheChildNode(gameObject, "ShowAllBtn").gameObject;
        sceneMgr = FindTheChildNode(gameObject, "sceneMgr").gameObject;
        haidi = FindTheChildNode(gameObject, "haidi").gameObject;
        tonghua = FindTheChildNode(gameObject, "tonghua").gameObject;
        kehuan = FindTheChildNode(gameObject, "kehuan").gameObject;
        huahai = FindTheChildNode(gameObject, "huahai").gameObject;
        zhulin = FindTheChildNode(gameObject, "zhulin").gameObject;
        wu = FindTheChildNode(gameObject, "wu").gameObject;
        select = FindTheChildNode(gameObject, "select").gameObject;
        // The highlight starts on the empty choice, matching the state where no frame scene is
        // loaded.
        select.transform.localPosition = wu.transform.localPosition;


        tweenPos = sceneMgr.AddComponent<TweenPosition>();
        // Disabled so the tween does not play on its own; PlayForward and PlayReverse start it in
        // either direction.
        tweenPos.enabled = false;
        tweenPos.duration = 1f;
        tweenPos.from = new Vector3(1400, 0, 0);
        tweenPos.to = new Vector3(76f, 0, 0);
        tweenPos.style = UITweener.Style.Once;

    }

    void OnEnable() {
        ValnoniaDebug.Log("huangkuang OnEnable");
    }

    // Update is called once per frame
    void Update() {

		
	}

    // Use this for initialization
    void Start() {
        huakuangResetPos = GameObject.Find("huakuangResetPos");
        // The panel starts hidden and only the open button shows, until the first click.
        sceneMgr.SetActive(false);
        ShowAllBtn.SetActive(true);
        ValnoniaDebug.Log("sceneMgr.transform.localPosition : "+sceneMgr.transform.localPosition + "  sceneMgrTargetPosChange:"+sceneMgrTargetPosChange);

        UIEventListener.Get(ShowAllBtn).onClick = delegate (GameObject p) {
        sceneMgrTargetPosChange = sceneMgrTargetPos;
        sceneMgr.SetActive(true);
        tweenPos.PlayForward();
        ShowAllBtn.SetActive(false);     
                    
        };


        UIEventListener.Get(haidi).onClick = delegate (GameObject p) {
            
            select.transform.localPosition = haidi.transform.localPosition;

            // Each choice maps a button to a prefab name: haidi loads BottomSea, tonghua Mushroom,
            // kehuan ScienceFiction, huahai FlowerGround and zhulin BambooGrove.
            LoadGameObject(BottomSea);

            PopSceneBtn();

        };

        UIEventListener.Get(tonghua).onClick = delegate (GameObject p) {
           

            select.transform.localPosition = tonghua.transform.localPosition;

            LoadGameObject(Mushroom);

            PopSceneBtn();

        };

        UIEventListener.Get(kehuan).onClick = delegate (GameObject p) {

         

            select.transform.localPosition = kehuan.transform.localPosition;

            LoadGameObject(ScienceFiction);

            PopSceneBtn();

        };

        UIEventListener.Get(huahai).onClick = delegate (GameObject p) {
         

            select.transform.localPosition = huahai.transform.localPosition;

            LoadGameObject(FlowerGround);

            PopSceneBtn();
        };

        UIEventListener.Get(zhulin).onClick = delegate (GameObject p) {
          
            select.transform.localPosition = zhulin.transform.localPosition;

            GameObject go = LoadGameObject(BambooGrove);

            PopSceneBtn();
        };

        UIEventListener.Get(wu).onClick = delegate (GameObject p) {

            select.transform.localPosition = wu.transform.localPosition;

            GameObject go = GameObject.Find("HuaKuangSceneParent");

            if (go == null)
                go = new GameObject("HuaKuangSceneParent");

            foreach (Transform trans in go.transform)
            {
                // Destroy takes effect at the end of the frame, so removing children while
                // iterating the transform does not disturb the loop.
                Destroy(trans.gameObject);
            }
            PopSceneBtn();

        };
    
	}

    /// <summary>
    /// Does the same as clicking the empty choice, for callers outside the menu.
    /// </summary>
    public void HideAll() {
        select.transform.localPosition = wu.transform.localPosition;

        GameObject go = GameObject.Find("HuaKuangSceneParent");

        if (go == null)
            go = new GameObject("HuaKuangSceneParent");

        foreach (Transform trans in go.transform)
        {
            Destroy(trans.gameObject);
        }
        PopSceneBtn();
    }



    /// <summary>
    /// LoadSence（加载画框场景）
    /// </summary>
    /// <param name="ObjName"></param>
    private GameObject LoadGameObject(string ObjName) {

        // The root is looked up by name among the loaded scenes and created at the origin when
        // absent, so every call shares the same parent.
        GameObject go = GameObject.Find("HuaKuangSceneParent");

        GameObject gameobj = null;

        if (go == null)
            go = new GameObject("HuaKuangSceneParent");

        // The pose is reset on every call, even when the requested scene is already loaded.
        SetPosAndRotation(go);
    
        // Example: clicking haidi twice loads BottomSea(Clone) the first time; the second time
        // that name is found, nothing is destroyed or created, and null is returned.
        if (FindTheChildNode(go, ObjName + "(Clone)") == null)
        {
            foreach (Transform t in go.transform)
            {
                Destroy(t.gameObject);
            }

            // Instantiate names the copy ObjName plus (Clone), which is what the check above looks
            // for. A name missing from Resources/HuaKuang makes Instantiate throw.
            gameobj = Instantiate(Resources.Load<GameObject>("HuaKuang/"+ObjName));

            AddChildNodeToParentNode(go.transform, gameobj.transform);
        }

        return gameobj;
    }

    /// <summary>
    /// 设置画框场景的位置和旋转
    /// </summary>
    /// <param name="go"></param>
    void SetPosAndRotation(GameObject go)
    {
        // GameManage.instance must already exist when a scene is chosen.
        if (GameManage.instance.isControlCamera)
        {
            var control = (FindObjectOfType(typeof(GyroController)) as GyroController);
            // The root follows the reset marker only when the marker, the root and a
            // GyroController all exist; otherwise its pose is left as it was.
            if (huakuangResetPos && go && control)
            {
                go.transform.position = huakuangResetPos.transform.position;
                go.transform.rotation = huakuangResetPos.transform.rotation;
                EventListener.dispatchEvent("SetArPaintModelToCameraCenter", true);
            }


        }
        else
        {
            go.transform.position = Vector3.zero;
            go.transform.rotation = Quaternion.identity;
        }
    }

    #region 场景切换按钮弹出收回


    //场景切换按钮弹出收回
    private void PopSceneBtn()
    {
        // Slides the panel back along the same tween and shows the open button again, so the menu
        // can be reopened.
        tweenPos.PlayReverse();
        sceneMgrTargetPosChange = sceneMgrInitPos;
        ShowAllBtn.SetActive(true);
    }

    #endregion


}
