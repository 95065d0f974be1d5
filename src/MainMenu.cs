/*
 * Runs the main menu scene. On Start it reads the stored baby birthday data and sets
 * ConfigFile.IsFirst. Each frame it opens a quit warning when Escape is pressed and shows or hides
 * the effect objects from the static isEffect flag. Its click handlers open the parent check panel
 * or switch scenes.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    
    string badyBirthday = null;

	public GameObject uiRoot;
	public GameObject checkPanel;
    public GameObject QuitWarning;
    /// <summary>
    /// Because it is static, it keeps its value across scene loads; OnMamaMgrClick clears it, and
    /// Update applies it to every entry of effect each frame.
    /// </summary>
    public static bool isEffect = true;
    public GameObject[] effect;

    // Use this for initialization
    void Start()
    {
        badyBirthday = Config.ReadLocalCfg(Config.LOCAL_BABY_DATA_PATH);
        // A header line is added only when a stored value exists; a missing value stays null.
        if (badyBirthday != null)
            badyBirthday = badyBirthday.Insert(0, "宝宝生日信息\n");
        ConfigFile.IsFirst = true;
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Each Escape press creates another warning under the UIRoot, set to the root's origin
            // and unit scale.
            GameObject QuitObj = Instantiate(QuitWarning);
            UIRoot root = FindObjectOfType<UIRoot>();
            QuitObj.transform.parent = root.transform;
            QuitObj.transform.localPosition = Vector3.zero;
            QuitObj.transform.localScale = Vector3.one;
        }
         
        if (isEffect)
        {
            for(int i=0;i < effect.Length; i++)
            {
                effect[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < effect.Length; i++)
            {
                effect[i].SetActive(false);
            }
        }
    }

    private void OnGUI()
    {
        if (badyBirthday != null)
        {
        }
    }

	public void OnMamaMgrClick()
	{
        GameObject panel = Instantiate(checkPanel);		

        panel.transform.parent = uiRoot.transform;
        panel.transform.localPosition = new Vector3(0, 0, 0);
        panel.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
        // Hides the menu effects on the next Update while the check panel is open.
        isEffect = false;
	}

	public void OnBearGameClick()
	{
        // Unused assets are released before each named scene is loaded.
        Resources.UnloadUnusedAssets();
		SceneManager.LoadScene("BearGame");
	}

	public void OnARCardClick()
	{
        Resources.UnloadUnusedAssets();
        SceneManager.LoadScene("AR_Yong");        
	}

	public void OnStoryClick()
	{
        Resources.UnloadUnusedAssets();
        SceneManager.LoadScene("StoryVerticalScroll");
    }

	public void OnVideoClick()
	{
        Resources.UnloadUnusedAssets();
        SceneManager.LoadScene("Vuforia-VideoPlayback");
    }
}
