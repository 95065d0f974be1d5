/*
 * Promotes the downloaded list to the old list and clears the shared state.
 */
using System.IO;
using UnityEngine;

public class UnifiedJson
{
    /// <summary>
    /// The count and version are saved to PlayerPrefs, where the offline path reads them. GetJson's
    /// statics must still hold the new list's values when this runs.
    /// </summary>
    public static void UpdateJsonData(string fromPath, string targetPath)
    {
        if (File.Exists(fromPath))
        {
            FileStream stream = new FileStream(fromPath, FileMode.Open, FileAccess.Read);

            stream.Seek(0, SeekOrigin.Begin);

            byte[] b = new byte[stream.Length];
            stream.Read(b, 0, (int)stream.Length);

            File.WriteAllBytes(targetPath, b);
            PlayerPrefs.SetInt("Maximum", GetJson.maximum);
            PlayerPrefs.SetString("Version", GetJson.version);
            GetJson.maximum = 0;
            GetJson.version = null;

            stream.Close();
            stream.Dispose();
            stream = null;
        }
    }

    /// <summary>
    /// This also nulls GetJson's path and entries, so it must run last.
    /// </summary>
    public static void DeleteExtraJson(string jsonPath)
    {
        if (File.Exists(jsonPath))
        {
            File.Delete(jsonPath);
        }
        GetJson.newJsonPath = null;
        GetJson.dicOfTexture = null;
    }
}
