using System.Text;
using UnityEngine;

/// <summary>
/// 项目日志：EnableDebug 打开时才经 Debug.Log 输出（CheckVersion 在编辑器里打开，在设备上关闭）
/// </summary>
public static class ValnoniaDebug
{
    public static bool EnableDebug = false;

    public static void Log(object msg)
    {
        if (!EnableDebug)
            return;
        Debug.Log(msg);
    }

    /// <summary>
    /// 先输出一行 n 个字符宽、用 sep 填满的分隔线，再输出 msg
    /// </summary>
    public static void Log(int n, string sep, object msg)
    {
        if (!EnableDebug)
            return;
        StringBuilder line = new StringBuilder();
        if (!string.IsNullOrEmpty(sep))
        {
            while (line.Length < n)
                line.Append(sep);
            line.Length = n;
        }
        Debug.Log(line.ToString() + "\n" + msg);
    }
}
