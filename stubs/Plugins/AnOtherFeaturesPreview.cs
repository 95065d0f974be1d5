// Stand-in for AnOtherFeaturesPreview, the native-plugin script through which the app saves a photo to the device
// gallery. The gallery is a folder "Gallery" under Application.persistentDataPath: SaveToGalalry writes
// helloWorldTexture there as a PNG file and logs it. `instance` is the scene's one, or one made on first use.
using System.IO;
using UnityEngine;

public class AnOtherFeaturesPreview : MonoBehaviour
{
    private static AnOtherFeaturesPreview sInstance;

    public Texture2D helloWorldTexture;

    public static AnOtherFeaturesPreview instance
    {
        get
        {
            if (sInstance == null)
                sInstance = FindObjectOfType<AnOtherFeaturesPreview>();
            if (sInstance == null)
            {
                GameObject go = new GameObject("AnOtherFeaturesPreview");
                DontDestroyOnLoad(go);
                sInstance = go.AddComponent<AnOtherFeaturesPreview>();
            }
            return sInstance;
        }
    }

    private void Awake()
    {
        sInstance = this;
    }

    public void SaveToGalalry()
    {
        if (helloWorldTexture == null)
        {
            Debug.LogError("Gallery: no texture to save");
            return;
        }
        string folder = Path.Combine(Application.persistentDataPath, "Gallery");
        Directory.CreateDirectory(folder);
        string file = Path.Combine(folder, "IMG_" + (Directory.GetFiles(folder).Length + 1) + ".png");
        File.WriteAllBytes(file, helloWorldTexture.EncodeToPNG());
        Debug.Log("Gallery: saved " + file);
    }
}
