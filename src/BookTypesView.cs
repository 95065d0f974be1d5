/*
 * Sets up the header of a single-category screen. The back button returns to the previous scene.
 * The title sprite is set to "type" plus the current category, sized to its atlas sprite, and then
 * hidden.
 */
using UnityEngine;

public class BookTypesView : MonoBehaviour
{
    public GameObject back;

    public UISprite m_TypeNameTitle;//Tile Title

    private UnityEngine.UI.Image ima;
	// Use this for initialization
	void Start ()
    {
        UIEventListener.Get(back).onClick = GoBack;
        m_TypeNameTitle.spriteName = "type" + KindManager.Instance.type.ToString();

        UISpriteData spriteData = m_TypeNameTitle.atlas.GetSprite(m_TypeNameTitle.spriteName);
        m_TypeNameTitle.width = spriteData.width;
        m_TypeNameTitle.height = spriteData.height;
        m_TypeNameTitle.gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    private void GoBack(GameObject button)
    {
        SceneManager.LoadLastScene();
    }
}
