/*
 * Hidden reset. Tapping the bottom-left square max times and the top-right square max times, with
 * no tap elsewhere in between, deletes downloaded content and the whole persistent data folder,
 * then quits.
 */
using UnityEngine;
using System.Collections;

public class AttemptDeleteFiles : MonoBehaviour {
    public int count ;
    public  int count2;
    public int max = 15;
    /// <summary>
    /// Input.mousePosition has its origin at the bottom-left, so this rect is the bottom-left
    /// corner and m_recpos2 is the top-right one.
    /// </summary>
    public Rect m_recpos = new Rect(0, 0, 100, 100);
    public Rect m_recpos2 = new Rect(Screen.width-100, Screen.height-100, 100, 100);
    bool bshow;
    public bool a;
  public bool b;
    // Use this for initialization
    void Start () {
        m_recpos2 = new Rect(Screen.width - m_recpos2.width, Screen.height - m_recpos2.height, m_recpos2.width, m_recpos2.height);
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 mpos = Input.mousePosition;
            if (m_recpos.Contains(new Vector2(mpos.x,mpos.y)))
            {
                 count++;
                 ValnoniaDebug.Log(count);
                if (count == max)
                {
                    a = true;
                    count = 0;
                }
                else
                {
                    a = false;
                }
            }
            else if (m_recpos2.Contains(new Vector2(mpos.x, mpos.y)))
            {
                count2++;
                ValnoniaDebug.Log("2" + count2);
                if (count2 == max)
                {
                    b = true;
                    count2 = 0;
                }
                else
                {
                    b = false;
                }
            }
            else
            {
                // A tap outside both corners clears all progress.
                count = 0;
                count2 = 0;
                a = false;
                b = false;
            }

            // Example with max 15: fifteen taps in one corner set its flag, which stays set while
            // the other corner is tapped, and the fifteenth tap there fires the reset. Tapping the
            // first corner again in between clears its flag.
            if (a && b)
            {
                DeleteallResources();
                count = 0;
                bshow = true;
                StartCoroutine(waittime());
                Application.Quit();
            }
        }
    }

    IEnumerator waittime()
    {
      yield return new WaitForSeconds(10);
        bshow = false;
    }

    void  OnGUI()
    {
        if (bshow)
        {
            GUI.Label(new Rect(0, 0, 300, 100), "delete successfully");
        }
    }
    void DeleteallResources()
    {
        DownloadManager.instance.DeleteAllArcard();
        DownloadManager.instance.DeleteAllSurface();
        DownloadManager.instance.DeleteinitFace();

        // Recursive delete removes every file and folder under the app's persistent data path.
        System.IO.Directory.Delete(Application.persistentDataPath, true);
    }

}
