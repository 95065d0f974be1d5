using UnityEngine;
using System.Collections;

public class Test : MonoBehaviour {


    void Awake()
    {
        Debug.Log("awake");
    }
	// Use this for initialization
	void Start () {
        Debug.Log("start");
	}

    IEnumerator Testt()
    {
        yield return new WaitForSeconds(1);
        Debug.Log("Test");
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Open()
    {
        StartCoroutine("Testt");
        HideTest();

    }

    private void HideTest()
    {
        Debug.Log("hide");
    }
}
