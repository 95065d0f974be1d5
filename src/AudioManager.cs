/*
 * Plays a queue of sound segments through its own AudioSource on a "CutMusic" object it creates,
 * and looks up cut times read from a JSON settings file. Callers fill six clip slots with
 * SetArryClipOfAudio, then add MusicCut entries with CutAddArryClip. When the source is silent,
 * this starts the Cutplaylist coroutine, which works through the queue from front to back. Each
 * entry plays either a whole slot clip or a min-to-max span of cutmusic. The entries read from the
 * JSON are stored in audioList and found by name in GetAudioClipCutTimeByName. Start creates
 * cutsource, so it must run before any entry is added.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using LitJson;
public class AudioManager : MonoBehaviour
{
    public static string LOCAL_SET_PATH = "/Setting.txt";
    private static AudioManager instance;

    public AudioClip cutmusic;
    GameObject cutgo;
    AudioSource cutsource;

    ArrayList m_Cutarrayclip;

    AudioClip[] m_clip;

    bool m_bexchanged;
    public static AudioManager Instance
    {
        get
        {
            return instance;
        }
      
    }

    void Awake()
    {
        // The first instance becomes the shared Instance; any later one destroys its own
        // GameObject.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
        }
        // There are six slots, so the num passed to SetArryClipOfAudio and MusicCut.AudioNum must
        // be 0 to 5.
        m_clip = new AudioClip[6];
        audioList = new List<AudioMusic>();
        m_Cutarrayclip = new ArrayList();
      
    }
    void Start()
    {
       cutgo = new GameObject("CutMusic");
       cutsource = cutgo.AddComponent<AudioSource>();
        initCutmusic();
    }
    void Update()
    {
        
    }

    public void InitAudioResource(int num1, int num2,int num3)
    {
        

    }

    public void SetArryClipOfAudio(int num,AudioClip audio)
    {
        // A null clip is logged and leaves the slot's earlier value in place.
        if (audio==null)
        {
            ValnoniaDebug.Log(num+" failed to load audio");
            return;
        }
        m_clip[num] = audio;
    }
    public void CutAddArryClip(MusicCut clip)
    {
        m_Cutarrayclip.Add(clip);
        // A new entry only starts the coroutine when nothing is playing; otherwise the running
        // loop reaches it later because it is appended behind the current entry.
        if (!cutsource.isPlaying)
        {
            CutPlay();
        }
        else
        {
            
        }
    }
    public void StopCutArryClipsImidiately()
    {
        // Stopping by string name only works because CutPlay started the coroutine with the same
        // string.
        StopCoroutine("Cutplaylist");
        cutsource.Stop();
        ClearCutArryClips();
    }
    public void ClearCutArryClips()
    {
        m_Cutarrayclip.Clear();
    }
    void CutPlay()
    {
        StartCoroutine("Cutplaylist");
    }

    IEnumerator Cutplaylist()
    {
        while (m_Cutarrayclip.Count > 0)
        {
            // After a slot clip has played, cutmusic is put back as the source clip before the
            // next entry.
            if (m_bexchanged)
            {
                cutsource.clip = cutmusic;
            }
          
            float length;
            MusicCut tempmusic1 = ((MusicCut)m_Cutarrayclip[0]);
            float min = tempmusic1.min;
            float max = tempmusic1.max;
            // An exchange entry plays slot AudioNum from its start for the clip's full length; if
            // the slot is empty, the entry is dropped at once, with no wait.
            if (tempmusic1.bexchange)
            {
                int index = tempmusic1.AudioNum;
                if (m_clip[index] == null)
                {
                    m_Cutarrayclip.RemoveAt(0);
                    continue;
                }
                ValnoniaDebug.Log(m_clip[index].name);
                cutsource.clip = m_clip[index];
                length = m_clip[index].length;
                m_bexchanged = true;
                cutsource.time = 0;
                cutsource.Play();
              
            }
            else
            {
                // Other entries seek into cutmusic; for example, min 2 and max 5 start playback at
                // 2 s and stop it 3 s later.
                if (cutsource.clip.name != cutmusic.name)
                {
                    cutsource.clip = cutmusic;
                }
                cutsource.time = min;
                cutsource.Play();
                length = max - min;
            }
            ValnoniaDebug.Log("while " + cutsource.clip.name);
            yield return new WaitForSeconds(length);
            cutsource.Stop();
            // The entry is removed only after its wait, so entries added while it plays queue up
            // behind it.
            m_Cutarrayclip.RemoveAt(0);
        }
    }

     private void initCutmusic()
    {
        // Without cutmusic the source keeps no clip, and non-exchange entries then need one to be
        // set.
        if(cutmusic==null)
        {
            return;
        }
        cutsource.clip = cutmusic;
        cutsource.loop = false;
        cutsource.playOnAwake = false;
    }
    private void ReadConfigFile()
    {
        string buildPath = string.Empty;

       
            ValnoniaDebug.Log("读取本地JsonBuilder");

            // The file text is parsed with LitJson, and each element of the "SoltadexBear" array
            // becomes one AudioMusic.
            FileStream stream = File.OpenRead(LOCAL_SET_PATH);
            StreamReader reader = new StreamReader(stream);
            buildPath = reader.ReadToEnd();
            reader.Close();
            reader.Dispose();
            ValnoniaDebug.Log(buildPath);

        JsonData jsonObject = JsonMapper.ToObject(buildPath);

        int count = jsonObject["SoltadexBear"].Count;

        for (int i = 0; i < count; i++)
        {
            AudioMusic vrcard_d = CreateVRCardDown(i, jsonObject );
            audioList.Add(vrcard_d);
        }
    }

    private static AudioMusic CreateVRCardDown(int index,JsonData data)
    {
        AudioMusic temp = new AudioMusic
        {
            name = data["SoltadexBear"][index]["name"].ToString(),
            chineseName = data["SoltadexBear"][index]["chinese"].ToString(),
            type = data["SoltadexBear"][index]["type"].ToString(),
            Cmin = (float)Convert.ToDouble(data["SoltadexBear"][index]["Cmin"].ToString()),
            Cmax = (float)Convert.ToDouble(data["SoltadexBear"][index]["Cmax"].ToString()),
            Emin= (float)Convert.ToDouble(data["SoltadexBear"][index]["Emin"].ToString()),
            Emax = (float)Convert.ToDouble(data["SoltadexBear"][index]["Emax"].ToString())


        };
        return temp;
    }

    /// <summary>
    /// A linear search returns the first entry with a matching name; if none matches, the
    /// AudioCutTime is returned exactly as constructed.
    /// </summary>
    public AudioCutTime GetAudioClipCutTimeByName(string name)
    {
        AudioCutTime temp;
         temp=new AudioCutTime();
        for (int i = 0; i < audioList.Count; i++)
        {

           
            
            if (audioList[i].name==name)
            {
                temp.Cmin = audioList[i].Cmin;
                temp.Cmax = audioList[i].Cmax;
                temp.Emin = audioList[i].Emin;
                temp.Emax = audioList[i].Emax;
                 break;
            }
        }
        return temp;
    }


    List<AudioMusic> audioList;


    float delay;
   

}
