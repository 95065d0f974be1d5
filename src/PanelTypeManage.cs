/*
 * Drives the detail page for one item, identified by type and num as stored in UIManager.
 * InitPanelOfType fills the labels and texture, sets the collection toggles, and picks the
 * download button state from the stored progress. It then loads the package JSON directly, or
 * first downloads it on a worker thread. Update polls every frame: it mirrors m_vrvo's progress
 * into the sprite and UIManager.progressAll. After Down or Redown it waits for the surface
 * download to finish before queuing the package download, and it shows the delete state once the
 * package completes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

/// <summary>
/// 类型管理
/// </summary>
public class PanelTypeManage : MonoBehaviour {
    /// <summary>
    /// 该类型的surface数据
    /// </summary>
    private SurfaceDownloadVo m_sdvo;

    /// <summary>
    /// Package data for the current item. It stays null until the JSON is read and GetArcardPackage
    /// returns it, and Update, Stop and Delete check for null.
    /// </summary>
    private VRCardPackageDownloadVo m_vrvo;
    /// <summary>
    /// 开始勾上部分下载开关
    /// </summary>
    private bool m_start;
    /// <summary>
    /// 结束勾上部分下载开关
    /// </summary>
    private bool m_end;
    /// <summary>
    /// 下载名字
    /// </summary>
    public string downName;
    /// <summary>
    /// 名称
    /// </summary>
    public UILabel m_UILabel;
    /// <summary>
    /// 文件名字
    /// </summary>
    public UILabel m_Description;
    /// <summary>
    /// 单张图片的自身实例
    /// </summary>
    public static PanelTypeManage instance;

    public UITexture m_UITexture;
    /// <summary>
    /// 灰色背景进度条
    /// </summary>
    public UISprite m_UISprite;
    /// <summary>
    /// 本地路径
    /// </summary>
    public string localUrl;

    private string path;
    /// <summary>
    /// 类型
    /// </summary>
    public int type;
    /// <summary>
    /// 序号
    /// </summary>
    public int num;
    /// <summary>
    /// 下载按钮
    /// </summary>
    public GameObject down;
    /// <summary>
    /// 停止按钮
    /// </summary>
    public GameObject stop;
    /// <summary>
    /// 重新下载按钮
    /// </summary>
    public GameObject redown;
    /// <summary>
    /// 删除按钮
    /// </summary>
    public GameObject delete;
    /// <summary>
    /// 加收藏按钮
    /// </summary>
    public GameObject collect_on;
    /// <summary>
    /// 没有其它的一个收藏按钮
    /// </summary>
    public GameObject collect_off;
    /// <summary>
    /// 删除收藏的按钮
    /// </summary>
    public GameObject collect_delete;
    /// <summary>
    /// 进入AR按钮
    /// </summary>
    public GameObject enter;
    /// <summary>
    /// 网格，用于图片的排序
    /// </summary>
    public UIGrid grid;
    /// <summary>
    /// 图片节点
    /// </summary>
    public GameObject texture;

    /// <summary>
    ///  当前的数据
    /// </summary>
    public DownloadVo vo;
    /// <summary>
    /// 进度条
    /// </summary>
    public UIScrollBar m_UIScrollBar;

    /// <summary>
    /// Clicking back returns through PanelManager's history.
    /// </summary>
    public GameObject back;

    /// <summary>
    /// 看以前的图片存在没
    /// </summary>
    private List<GameObject> oldTexture = new List<GameObject>();

    private void Awake() {
        // PanelManager.InitPanel reaches this page through the static handle.
        instance = this;
    }
    // Use this for initialization
    void Start() {
        /// 处理结点触发操作
        UIEventListener.Get(down).onClick = Down;
        UIEventListener.Get(stop).onClick = Stop;
        UIEventListener.Get(redown).onClick = Redown;
        UIEventListener.Get(delete).onClick = Delete;
        // Only collect_off and collect_delete get handlers; collect_on only shows the collected
        // state.
        UIEventListener.Get(collect_off).onClick = Collect;
        UIEventListener.Get(collect_delete).onClick = DeleteCollect;
        UIEventListener.Get(enter).onClick = GoToAR;
        UIEventListener.Get(back).onClick = GoToBack;
    }

    // Update is called once per frame
    void Update() {
        // Fill is 1 - NoIconProgress, and the progress is stored per item so the page restores it
        // on reopen. For example, a progress of 0.25 gives a fill of 0.75.
        if (m_vrvo != null && m_UISprite != null) {
            m_UISprite.fillAmount = 1 - m_vrvo.NoIconProgress;
            ///// 存储数据
            UIManager.instance.progressAll[type][num] = m_vrvo.NoIconProgress;
        }

        // m_start is set by Down or Redown. When the surface download completes, loadJson(true)
        // starts once and the flag is cleared so the next frame does not start it again.
        if (m_start ) {
            if ( m_sdvo.DownloadCompleted) {
                ValnoniaDebug.Log("m_sdvo completed");

                StartCoroutine(loadJson(true));
                m_start = false;
            }
        }
        // m_end waits for the package download to finish and then shows the delete button once.
        if (m_end) {
            if(m_vrvo != null && m_vrvo.DownloadCompleted) {
                showButton(buttonState.delete);
                m_end = false;
            }
        }
    }
    /// <summary>
    /// 初始化类型单张图片界面
    /// </summary>
    public void InitPanelOfType () {
        // UIManager.type and typeNum must be set before this panel loads.
        type = UIManager.instance.type;
        num = UIManager.instance.typeNum;
        // m_vrvo is reset so Update stops writing the previous item's progress until the new
        // package is found.
        m_vrvo = null;
        Resources.UnloadUnusedAssets();
        // Removes the previous item's icons.
        DestroyOldTexture();
        /// 调整进度条
        m_UIScrollBar.value = 0;
        /// 识别片名称
        m_UILabel.text = UIManager.instance.typeAll[type][num].ch_name;
        /// 识别片描述
        m_Description.text = UIManager.instance.typeAll[type][num].description;
        /// 下载文件的名称
        downName = UIManager.instance.typeAll[type][num].filename;

        /// 当前的本地路径
        localUrl = UIManager.instance.typeAll[type][num].tex.localUrl;
        ///  设置图片
        StartCoroutine("LoadTexture");
        /// 该类型的具体数据
        m_sdvo = DownloadManager.instance.GetSurface(num, type);


        if (IsCollection()) {
            /// 可取消收藏
            collect_on.SetActive(true);
            collect_off.SetActive(false);
            collect_delete.SetActive(true);
        } else {
            /// 可收藏
            collect_on.SetActive(false);
            collect_off.SetActive(true);
            collect_delete.SetActive(false);
        }
        /// 灰度显示进度条
        m_UISprite.fillAmount = 1 - UIManager.instance.progressAll[type][num];
        // Picks the button from the stored progress. A fill of 0 (finished) shows delete, a fill
        // between 0 and 1 shows redown, and a fill of 1 shows down. For example, a stored 0.4
        // gives a fill of 0.6 and shows redown.
        if (m_UISprite.fillAmount == 0) {
            showButton(buttonState.delete);
        } else if (m_UISprite.fillAmount > 0 && m_UISprite.fillAmount < 1) {
            showButton(buttonState.redown);
        } else if (m_UISprite.fillAmount == 1) {
            showButton(buttonState.down);
        }
        ////  加载图片
        if (m_sdvo.DownloadCompleted) {
            // A completed surface goes straight to the JSON load; otherwise the JSON file is
            // downloaded first.
            StartCoroutine("loadOnlyJson");
        } else {
            DownCardOfJson(m_sdvo.name);
        }
        
    }
    /// <summary>
    /// 加载图片
    /// </summary>
    /// <returns></returns>
    IEnumerator LoadTexture() {
        if (Application.platform == RuntimePlatform.Android) {
            path = "file:///" + localUrl;
        } else {
            path = "file:///" + localUrl;
        }
            WWW www = new WWW(path);
            yield return www;
            // On error the current texture is kept; the request is disposed in either case.
            if (www.error != null) {
                ValnoniaDebug.Log(www.error);
            }
            else if (www.isDone) {
                m_UITexture.mainTexture = www.texture;
            }
            www.Dispose();
    }
    /// <summary>
    /// 看收藏栏里是否含有当前书本
    /// </summary>
    /// <returns></returns>
    bool IsCollection () {
        // Linear search on downName that returns true at the first match, and false for an empty
        // collection.
        for (int i = 0; i < UIManager.instance.collection.Count; i++) {
            if (downName == UIManager.instance.collection[i].downName) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 检测当前资源状态
    /// </summary>
    /// <returns></returns>
    IEnumerator CheckResourceState() {
        // Same branch as the end of InitPanelOfType, but loadJson(false) only refreshes the
        // buttons and never queues the package download.
        if ( m_sdvo.DownloadCompleted) {
            ValnoniaDebug.Log("m_sdvo completed ");
            StartCoroutine(loadJson(false));
        } else {
            DownCardOfJson(m_sdvo.name);
        }
        yield return null;
    }
    /// <summary>
    /// 加载各个类型和里面所有南片的json包
    /// </summary>
    /// <param name="down"> 是否勾上App部分下载</param>
    /// <returns></returns>
    IEnumerator loadJson (bool down) {
        // Waits one second before checking the JSON state.
        yield return new WaitForSeconds(1);
        /// arcardpackage的Json包还没有加载过
        if (m_sdvo.field == 10) {
            ValnoniaDebug.Log("PanelTypeManage");
            if (SettingManager.Instance.Vo.SetChinese) {

            }
        } else if (DownloadManager.instance.IsStateOfArcardPackegeJsonLoaded(m_sdvo)) {
            /// arcardpackage的Json包已经加载
            StartDownloadVRcardPackageVo(down);

        } else if (DownloadManager.instance.ReadConfigFile(m_sdvo)) {
            ///  加载Json包的结果
            ValnoniaDebug.Log("加载完成");

            /// 加载Json完成
            DownloadManager.instance.SetStateOfArcardPackegeJsonState(m_sdvo, true);
            // The state is marked as loaded first, so later calls skip re-reading the file.
            StartDownloadVRcardPackageVo(down);
        }
    }

    /// <summary>
    /// 前期准备
    /// </summary>
    /// <param name="down">是否直接下载图片成功</param>
    private void StartDownloadVRcardPackageVo(bool down) {
        // If no package is found, the method logs and returns, leaving the existing icons and
        // buttons untouched.
        m_vrvo = DownloadManager.instance.GetArcardPackage(num, type);
        if (m_vrvo == null) {
            ValnoniaDebug.Log("vo is empty");
            return;
        }
        // Old icons are cleared before new ones are placed, so entries are not duplicated.
        DestroyOldTexture();
        PlaceIcon();
        if (down) {
            // True, passed from Update after Down or Redown, queues the package download. False
            // only sets the buttons from the current progress.
            DownloadManager.instance.AddLoad(m_vrvo,false);
        } else {
            /// 加载过程中，摆放图
            m_UISprite.fillAmount = 1 - m_vrvo.NoIconProgress;
            if (m_UISprite.fillAmount == 0) {
                showButton(buttonState.delete);
            } else if (m_UISprite.fillAmount > 0 && m_UISprite.fillAmount < 1) {
                showButton(buttonState.redown);
            } else if (m_UISprite.fillAmount == 1) {
                showButton(buttonState.down);
            }
        }
    }


    /// <summary>
    /// 按钮操作
    /// </summary>
    /// <param name="button"></param>
    public void Down (GameObject button) {
        ValnoniaDebug.Log(m_sdvo.filename);
        // Shows stop, queues the surface download, and sets both flags so Update chains the
        // package download and the final delete state.
        showButton(buttonState.stop);
        /// 正在下载
        DownloadManager.instance.AddSurfaceLoadByName(m_sdvo.filename);
        m_start = true;
        m_end = true;
    }
    public void Stop (GameObject button) {
        // Shows redown even when no package is known; pausing only happens once m_vrvo exists.
        showButton(buttonState.redown);
        /// 暂停
        if (m_vrvo != null) {
            DownloadManager.instance.Pause(m_vrvo);
        }
    }
    public void Redown (GameObject button) {
        // Behaves exactly like Down.
        showButton(buttonState.stop);
        // 重新下载
        DownloadManager.instance.AddSurfaceLoadByName(m_sdvo.filename);
        m_start = true;
        m_end = true;
    }
    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="button"></param>
    public void Delete (GameObject button) {
        // Shows down; files are removed only when the package is known.
        showButton(buttonState.down);
        if (m_vrvo != null) {
            ///  删除对应的文件
            DownloadManager.instance.Delete(m_vrvo);
        }
         
    }
    /// <summary>
    /// 转到AR界面
    /// </summary>
    /// <param name="button"></param>
    public void GoToAR (GameObject button) {
        ///  保存当前的类型
        ValnoniaDebug.Log("进入AR场景！！");
        // Type and num are stored in UIManager before the scene changes; isloadAsset is true here
        // and false in PanelManager.GoToAr.
        UIManager.instance.type = type;
        UIManager.instance.typeNum = num;
        UIManager.instance.isloadAsset = true;
        ///  设置AR场景
        SurfaceSceneManage.shared().SetDataSurface(m_sdvo.filename);
        SceneManager.LoadScene("AR");
    }
    /// <summary>
    /// 收藏
    /// </summary>
    /// <param name="button"></param>
    public void Collect (GameObject button) {
        collect_on.SetActive(true);
        collect_off.SetActive(false);
        collect_delete.SetActive(true);
        // The collection record is built by SetButton, and IsCollection later matches it on
        // downName.
        UIManager.instance.AddCollectionOfBook(SetButton());
    }
    /// <summary>
    /// 删除收藏
    /// </summary>
    /// <param name="button"></param>
    public void DeleteCollect (GameObject button) {
        collect_on.SetActive(false);
        collect_off.SetActive(true);
        collect_delete.SetActive(false);
        UIManager.instance.RemoveCollectionOfBook(SetButton());
    }

    /// <summary>
    /// 显示按钮
    /// </summary>
    /// <param name="button"></param>
    public void showButton (buttonState button) {
        // For each state, exactly one of down, stop, redown and delete is active; the enter button
        // is not touched here.
        switch (button) {

            case buttonState.down:
                /// 下载
                down.SetActive(true);
                stop.SetActive(false);
                redown.SetActive(false);
                delete.SetActive(false);
                break;
            case buttonState.stop:
                /// 暂停
                down.SetActive(false);
                stop.SetActive(true);
                redown.SetActive(false);
                delete.SetActive(false);
                break;
            case buttonState.redown:
                /// 重新下载
                down.SetActive(false);
                stop.SetActive(false);
                redown.SetActive(true);
                delete.SetActive(false);
                break;
            case buttonState.delete:
                ///  删除和进入A
                down.SetActive(false);
                stop.SetActive(false);
                redown.SetActive(false);
                delete.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// 设置typeButton
    /// </summary>
    /// <returns></returns>
    TypeButton SetButton() {
        // Packs the current type, num, downName and localUrl into the record passed to UIManager.
        return new TypeButton{
           type =  type,
           num = num,
           downName = downName,
           localUrl = localUrl,
           
        };
    }

    /// <summary>
    /// 加载图片
    /// </summary>
    void PlaceIcon() {
        ValnoniaDebug.Log("11");
        // One icon is placed per entry in m_vrvo.downloads, which requires m_vrvo to be non-null.
        List<DownloadFileVo> filesVo =  GetFileVo();
        for (int i = 0; i < filesVo.Count; i++) {
            GameObject go = Instantiate(texture);
            // Parented to the grid, then reset to local zero and unit scale before Reposition lays
            // it out.
            go.transform.parent = grid.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            oldTexture.Add(go);
            // A LoadTexture component is added at runtime and handed its file entry to load.
            LoadTexture gScript = go.AddComponent<LoadTexture>();
            /// 加载图片方法
            gScript.Load(filesVo[i]);
        }
        ///  排序
        grid.Reposition();
    }
    /// <summary>
    /// 获取图片TextureVo列表
    /// </summary>
    /// <returns></returns>
    List<DownloadFileVo> GetFileVo() {
        List<DownloadFileVo> filesVo = new List<DownloadFileVo>();
        for (int i = 0; i < m_vrvo.downloads.Count; i++) {
            filesVo.Add(m_vrvo.downloads[i].icon);
        }
        return filesVo;
    }

    /// <summary>
    /// 删除旧的Texture
    /// </summary>
    void DestroyOldTexture() {
        // Destroys each icon and then clears the list so PlaceIcon starts from empty.
        if (oldTexture.Count > 0) {
            foreach (GameObject go  in oldTexture) {
                Destroy(go);
            }
            oldTexture.Clear();
        }
    }

    /// <summary>
    /// 记录术json包
    /// </summary>
    /// <param name="name"></param>
    void DownCardOfJson(string name) {
        SurfaceDownloadVo m_g = null;
        // The m_g == null condition ends the loop at the first filename match.
        for (int i = 0; i < DownloadManager.instance.facecardData.Count && m_g == null; i++) {
            if (DownloadManager.instance.facecardData[i].filename == name) {
                m_g = DownloadManager.instance.facecardData[i];
                ValnoniaDebug.Log(DownloadManager.instance.facecardData[i].dat.remoteUrl);
            }
        }
        // An unknown name logs and returns, so no JSON load follows.
        if (m_g == null) {
            ValnoniaDebug.Log("找不到这个类型");
            return;
        }
        ValnoniaDebug.Log(m_g.ChName);
        // The file is downloaded on a separate thread, and WaitJsonThread resumes on the main
        // thread once that thread ends.
        DownThread dt = new DownThread(m_g.json);
        Thread td = new Thread(new ThreadStart(dt.DownloadFile));
        td.Start();
        StartCoroutine(WaitJsonThread(td));
    }

    private IEnumerator WaitJsonThread(Thread td) {
        // Checks IsAlive once per frame and moves to loadOnlyJson as soon as the thread has ended.
        while (td.IsAlive) {
            yield return null;
        }
        StartCoroutine("loadOnlyJson");
    }

    /// <summary>
    /// 只是加载一次Json（不存在就载，存在的话就直接用）
    /// </summary>
    /// <returns></returns>
    IEnumerator loadOnlyJson () {
        // Same decision chain as loadJson, but this path only fetches the package and places
        // icons; it never queues a download or changes the buttons.
        yield return new WaitForSeconds(1);
        /// arcardpackage的Json包还没有加载过
        if (m_sdvo.field == 10) {
            ValnoniaDebug.Log("PanelTypeManage2");
            if (SettingManager.Instance.Vo.SetChinese) {

            }
        } else if (DownloadManager.instance.IsStateOfArcardPackegeJsonLoaded(m_sdvo)) {
            /// arcardpackage的Json包已经加载
            m_vrvo = DownloadManager.instance.GetArcardPackage(num, type);
            PlaceIcon();

        } else if (DownloadManager.instance.ReadConfigFile(m_sdvo)) {
            ///  加载Json包的结果
            ValnoniaDebug.Log("加载完成");

            /// 加载Json完成
            DownloadManager.instance.SetStateOfArcardPackegeJsonState(m_sdvo, true);
            m_vrvo = DownloadManager.instance.GetArcardPackage(num, type);
            PlaceIcon();
        }
    }
    /// <summary>
    ///  返回上个界面
    /// </summary>
    /// <param name="go"></param>
    void GoToBack(GameObject go) {
        // Returns through PanelManager's history; nothing happens while one entry or fewer
        // remains.
        PanelManager.instance.LoadLastPanel();
    }
}
