/*
 * A click rebuilds the book-type category list. It clears the buttons under the scroll grid, sets
 * KindManager's kind and asks BookTypeView to redraw. Change2 does the same with other arguments
 * and finds the grid and panel by name.
 */
using UnityEngine;

public class ValnoniaChangeView : MonoBehaviour
{

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = Change;
    }

    void Update()
    {

    }

    public void Change(GameObject go)
    {
       GameObject a =  FindObjectOfType<MyARView2>().gameObject;
        // Switches a to the bookType object held by MyARView2; the grid is searched for under it.
        a = a.GetComponent<MyARView2>().bookType;
       GameObject scrollView = a.transform.Find("Scroll View/Grid (1)").gameObject;
        foreach (Transform t in scrollView.transform)// 将第二个界面上的按钮删除
        {
            Destroy(t.gameObject);
        }
        KindManager.Instance.SetKind(2, 10);
        a.GetComponent<BookTypeView>().StartSenceUI();
    }
    public void Change2(GameObject go)/// 制作的最后一个界面的返回
    {
        GameObject a = GameObject.Find("Grid (1)");
        foreach (Transform t in a.transform)// 将第二个界面上的按钮删除
        {
            Destroy(t.gameObject);
        }
        KindManager.Instance.SetKind(2, 6);
       GameObject BookTypeView= GameObject.Find("Panel_BookType");
        BookTypeView.GetComponent<global::BookTypeView>().StartSenceUI();
    }
}
