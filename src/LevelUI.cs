/*
 * Shows one UGUI level entry. Setting its properties writes the values into the child labels.
 * CheckActive enables or disables the entry against the user's grade, and selecting an enabled
 * entry records its index in FindSisterManager. gradeActive must be set before CheckActive, and
 * LevelInit must run to hook up the toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUI : MonoBehaviour {

    public GameObject _selectObj;
    public GameObject _nameShowTxt;
    public GameObject _gradeShowTxt;
    public GameObject _activeGrade;
    public GameObject _activeShow;

    public int gradeIndex = 0;
    int _gradeLevel = 0;
    int _gradeActive = 0;

    bool _IsActive;
    string _LevelName;
    public int gradeLevel {
        get { return _gradeLevel; }
        set {
            if (_gradeShowTxt.GetComponent<Text>())
                _gradeShowTxt.GetComponent<Text>().text = value.ToString();
            _gradeLevel = value;
        }
    }
    public int gradeActive {
        get { return _gradeActive; }
        set {
            if (_activeGrade.transform.Find("ActiveGradeShow"))
                if (_activeGrade.transform.Find("ActiveGradeShow").GetComponent<Text>())
                    _activeGrade.transform.Find("ActiveGradeShow").GetComponent<Text>().text = value.ToString();
            _gradeActive = value;
        }
    }
    public bool IsActive {
        get { return _IsActive; }
        set {
            // The objects change only when the value actually flips and a Toggle exists. Because
            // the field starts false, a first assignment of false leaves the prefab's objects as
            // they are.
            if (_IsActive != value && base.gameObject.GetComponent<Toggle>())
            {
                base.gameObject.GetComponent<Toggle>().enabled = value;
                _activeGrade.SetActive(!value); //未启用
                _activeShow.SetActive(value);   //启用
            }

            _IsActive = value;
        }
    }
    public string LevelName {
        get { return _LevelName; }
        set {
            _LevelName = value;
            if (_nameShowTxt.GetComponent<Text>())
                _nameShowTxt.GetComponent<Text>().text = value;
        }
    }
    //初始
    public void LevelInit()
    {
        base.gameObject.GetComponent<Toggle>().onValueChanged.AddListener(btnClick);
    }

    //选择是否启用
    public void CheckActive(int usergrade)
    {
        // For example, an entry that requires grade 5 stays locked for a user at grade 3 and
        // unlocks at grade 5.
        IsActive = gradeActive <= usergrade;
    }

    //按钮点击后的事件
    void btnClick(bool IsOn)
    {
        // Toggling off, or clicking a locked entry, leaves the selection unchanged.
        if (IsActive && IsOn)
        {
            Debug.Log("-------选择这个关卡：" + gradeActive + "--------");

            FindSisterManager.Instance.levelindex = this.gradeIndex;
        }
    }
}
