/*
 * Links a scroll bar to a row of page dots and optional previous and next buttons. Tapping a dot,
 * calling ClickPoint with an index, or using the buttons sets the page index num and moves the bar
 * to num times offset. A poll that repeats every half second after a 2 second delay maps the bar
 * value back to a dot. Dot objects must be named by their index, because the click handler parses
 * the name.
 */
using UnityEngine;

public class UIPoint : MonoBehaviour
{

    public GameObject[] point;
    public UIScrollBar m_UIScrollBar;
    UIToggle[] m_UIToggle;
    float oldScorllValue;
    float moveOffset;
    float offset;
    public GameObject previous;
    public GameObject next;
    //为true表示只有两个按钮,滚动条滚到最左或者最右侧的时候
    // 隐藏两个按钮
    public bool IsToEndHide = false;
    int num;
    void Start()
    {
        // offset spreads the pages evenly from 0 to 1, while moveOffset splits the bar into equal
        // bands for reading it back. With 5 points, offset is 0.25, so page 2 sits at 0.5;
        // moveOffset is 0.2, so 0.5 falls in band 2 (0.4 to 0.6).
        offset = 1f / (point.Length - 1);
        moveOffset = 1f / point.Length;
        oldScorllValue = m_UIScrollBar.value;
        m_UIToggle = new UIToggle[point.Length];
        for (int i = 0; i < point.Length; i++)
        {
            if (point[i] == null)
            {
                continue;
            }
            UIEventListener.Get(point[i]).onClick = ClickPoint;
            m_UIToggle[i] = point[i].GetComponent<UIToggle>();
        }
        if (previous != null)
        {
            UIEventListener.Get(previous).onClick = ClickPrevious;
        }
        if (next != null)
        {
            UIEventListener.Get(next).onClick = ClickNext;
        }

        InvokeRepeating("ChangePointValue", 2, 0.5F);
        if (IsToEndHide && previous != null && next != null)
        {
            m_UIScrollBar.onChange.Add(new EventDelegate(OnToEndHide));
        }
    }

    void OnToEndHide()
    {
        // The 0.02 and 0.98 margins treat a bar that is almost at an end as being at the end.
        if (m_UIScrollBar.value <= 0.02f)
        {
            if (previous.activeInHierarchy)
            {
                previous.SetActive(false);
            }
            if (!next.activeInHierarchy)
            {
                next.SetActive(true);
            }
        }
        else if (m_UIScrollBar.value >= 0.98f)
        {
            if (next.activeInHierarchy)
            {
                next.SetActive(false);
            }
            if (!previous.activeInHierarchy)
            {
                previous.SetActive(true);
            }
        }
        else
        {
            if (!previous.activeInHierarchy)
            {
                previous.SetActive(true);
            }
            if (!next.activeInHierarchy)
            {
                next.SetActive(true);
            }
        }
    }
    public void ChangePointValue()
    {
        // Reacts only when the bar has moved since the last poll; the button handlers set
        // oldScorllValue themselves so the poll does not repeat their work.
        if (oldScorllValue != m_UIScrollBar.value)
        {
            for (int i = 0; i < point.Length; i++)
            {
                if (m_UIScrollBar.value >= moveOffset * i && (m_UIScrollBar.value < moveOffset * (i + 1) || i == point.Length - 1))
                {
                    if (m_UIToggle[i] != null)
                    {
                        m_UIToggle[i].value = true;
                    }
                    num = i;
                }
            }
            oldScorllValue = m_UIScrollBar.value;
        }
    }

    public void ClickPoint(int _num)
    {
        num = Mathf.Clamp(_num, 0, point.Length - 1);
        m_UIScrollBar.value = num * offset;
        print("-----" + num * offset);
    }

    public void ClickPoint(GameObject button)
    {
        num = int.Parse(button.name);
        m_UIScrollBar.value = num * offset;
    }

    void ClickPrevious(GameObject button)
    {
        // Wraps around: previous from the first page goes to the last one, and next from the last
        // page goes to the first.
        if (num == 0)
        {
            num = point.Length - 1;
        }
        else
        {
            num--;
        }
        Debug.Log("!!!!!!!!!!! " + num);
        if (m_UIToggle[num] != null)
        {
            m_UIToggle[num].value = true;
        }
        m_UIScrollBar.value = num * offset;
        oldScorllValue = m_UIScrollBar.value;
    }
    void ClickNext(GameObject button)
    {
        if (num == point.Length - 1)
        {
            num = 0;
        }
        else
        {
            num++;
        }
        if (m_UIToggle[num] != null)
        {
            m_UIToggle[num].value = true;
        }
        m_UIScrollBar.value = num * offset;
        oldScorllValue = m_UIScrollBar.value;
    }
}
