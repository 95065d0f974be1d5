/*
 * Hides the ranking panel's GameObject when its close button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankUIBehavor : MonoBehaviour {
    public GameObject closebtn;

    // Use this for initialization
    void Start () {
        closebtn.GetComponent<Button>().onClick.AddListener(closerank);
	}


    void closerank() {
        this.gameObject.SetActive(false);
    }
}
