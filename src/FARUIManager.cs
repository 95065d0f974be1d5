/*
 * Wires the buttons of a page with a back button and two external links. Back shows the loading UI
 * and returns to the previous scene; the link buttons open web pages in the system browser. The
 * page hides the loading UI once wiring is done.
 */
using UnityEngine;

public class FARUIManager : MonoBehaviour
{
    public GameObject back;
    public GameObject download;
    public GameObject urlobj;
    void Start()
    {
        back.GetComponent<UIButton>().onClick.Add(new EventDelegate(delegate ()
        {
            Loading.Instance.dispatchLoadingUI(true);
            SceneManager.LoadLastScene();
        }));
        download.GetComponent<UIButton>().onClick.Add(new EventDelegate(delegate ()
        {
            Application.OpenURL("http://www.app-download.example/down.php");
        }));
        urlobj.GetComponent<UIButton>().onClick.Add(new EventDelegate(delegate ()
        {
            Application.OpenURL("https://shop.example/index.htm");
        }));
        // The first child button is given the parent's own onClick list, so tapping either object
        // runs the same delegates.
        urlobj.transform.GetChild(0).GetComponent<UIButton>().onClick = urlobj.GetComponent<UIButton>().onClick;
        download.transform.GetChild(0).GetComponent<UIButton>().onClick = download.GetComponent<UIButton>().onClick;
        Loading.Instance.dispatchLoadingUI(false);
    }
}
