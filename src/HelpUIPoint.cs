/*
 * Keeps a row of toggle dots in step with a scroll bar that pages through help content. Clicking a
 * dot, or the previous or next button, moves the scroll bar to that page. A repeating poll started
 * in Start watches the scroll bar and selects the dot whose range contains its value. num holds
 * the current page for both paths.
 */
using UnityEngine;

public class HelpUIPoint : MonoBehaviour
{
    public GameObject[] point;

    public UIScrollBar m_UIScrollBar;

    private UIToggle[] m_UIToggle;

    private float oldScorllValue;

    private float moveOffset;

    private float offset;

    public GameObject previous;

    public GameObject next;

    private int num;

    public GameObject back;
	// Use this for initialization
	void Start () 
    {
        m_UIToggle = new UIToggle[point.Length];

        // Scroll value of one page step: with four dots the pages sit at 0, 1/3, 2/3 and 1. At
        // least two dots are needed, since a single dot makes this a division by zero.
        offset = 1.0f / (point.Length-1);

        // Width of the range mapped back to each dot: with four dots, values in [0, 0.25) select
        // dot 0 and values in [0.75, 1] select dot 3.
        moveOffset = 1.0f / point.Length;

        oldScorllValue = m_UIScrollBar.value;

        UIEventListener.Get(previous).onClick = ClickPrevious;

        UIEventListener.Get(next).onClick = ClickNext;

        UIEventListener.Get(back).onClick = GoToBack;

        for (int i = 0; i < point.Length;i++)
        {
            UIEventListener.Get(point[i]).onClick = ClickPoint;
            m_UIToggle[i] = point[i].GetComponent<UIToggle>();
        }

        // Polls every half second after a two-second delay rather than reacting to each scroll
        // event.
        InvokeRepeating("ChangePointValue", 2, 0.5f);
	}

    private void GoToBack(GameObject button)
    {
        SceneManager.LoadLastScene();
    }

    public void ChangePointValue()
    {
        if (oldScorllValue != m_UIScrollBar.value)
        {
            for (int i = 0; i < point.Length; i++)
            {
                // The last dot also takes any value at or above its lower bound, so a value of
                // exactly 1 still selects it.
                if (m_UIScrollBar.value >= moveOffset * i && (m_UIScrollBar.value < moveOffset * (i + 1) || i == point.Length - 1))
                {
                    m_UIToggle[i].value = true;
                    num = i;
                }
            }

            oldScorllValue = m_UIScrollBar.value;
        }
    }

    public void ClickPoint(GameObject button)
    {
        // Each dot's GameObject name must be its index written as an integer, such as "2", since
        // int.Parse throws on any other name. oldScorllValue is not updated here, so the next poll
        // selects the matching toggle.
        num = int.Parse(button.name);

        m_UIScrollBar.value = num * offset;
    }


    private void ClickPrevious(GameObject button)
    {


        if (num == 0)
        {
            num = point.Length - 1;
        }
        else
        {
            num--;
        }

        ValnoniaDebug.Log("!!!!!!!!!!! "+num);

        m_UIToggle[num].value = true;


        m_UIScrollBar.value = num * offset;
        // Recording the new value stops the next poll from reselecting a dot for a change made
        // here.
        oldScorllValue = m_UIScrollBar.value;
    }

    private void ClickNext(GameObject button)
    {
        if (num == point.Length-1)
        {
            num = 0;
        }
        else
        {
            num++;
        }


        m_UIToggle[num].value = true;

        m_UIScrollBar.value = num * offset;

        oldScorllValue = m_UIScrollBar.value;
    }
}
