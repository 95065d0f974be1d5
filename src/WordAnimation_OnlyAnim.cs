/*
 * Reveals the MeshRenderers under each word entry one at a time, first in array order and then in
 * child order. Start gathers the renderers, disables them all, and then calls SetWordActiveTrue
 * repeatedly from the first frame, spacing the calls by timeInterval divided by the total renderer
 * count.
 */
using UnityEngine;

public class WordAnimation_OnlyAnim : MonoBehaviour {
    public GameObject[] word;
    private MeshRenderer[][] m_mesh;
    public float timeInterval;
    private int wordNum;
    private int meshNum;
    private bool isWordStart;
    private int allObject;
    // Use this for initialization
    void Start () {
        m_mesh = new MeshRenderer[word.Length][];
        for (int i = 0; i < word.Length; i++)
        {
            m_mesh[i] = word[i].GetComponentsInChildren<MeshRenderer>();
            ValnoniaDebug.Log(m_mesh[i].Length);
            allObject += m_mesh[i].Length;
        }
        // For example, timeInterval 3 with words holding 4 and 2 renderers gives 3/6 = 0.5 s per
        // call.
        float everyObjectInterval = timeInterval / allObject;
        SetWordActiveFalse();
        InvokeRepeating("SetWordActiveTrue",0, everyObjectInterval);
    }
	
	// Update is called once per frame
	void Update () {
    }

    void SetWordActiveTrue()
    {
        if (wordNum < word.Length)
        {
            if (meshNum < m_mesh[wordNum].Length)
            {
                m_mesh[wordNum][meshNum].enabled = true;
                meshNum++;
            }
            else
            {
                meshNum = 0;
                wordNum++;
            }
        }
    }

    void SetWordActiveFalse()
    {
        for (int i = 0; i < word.Length; i++)
        {
            for (int j = 0; j < m_mesh[i].Length; j++)
            {
                m_mesh[i][j].enabled = false;
            }
        }
        wordNum = 0;
        meshNum = 0;
    }
}
