/*
 * Stand-in for the app's web servers: the config CDN, the download server and the PHP endpoints.
 * Listens on http://127.0.0.1:PORT/ (PORT from the command line, default 8080) and answers by PATH
 * alone, since GAME_SERVER puts every address the app names on this one host.
 * - Files: www/ next to this file. GET (a Range "bytes=START-[END]" gives 206 with Content-Range),
 *   HEAD (Content-Length only), 404 where no file. The query is ignored (the app adds "?v<random>").
 *   A body goes out at about 1 MB/s, as over a real network, so that a download can be watched and paused.
 *   androidVersion.php is such a file: its text is the version reply "version|info|url".
 * - PHP endpoints, answered from what was posted before (kept in memory while the server runs):
 *   UploadScore.php stores a user row (every posted field, keyed by "id"; a "username" that another id
 *   holds is refused), CheckLogin.php and
 *   DownloadScore.php return the matching rows, DownloadScores.php the top 20 by "scores", each as
 *   one JSON object {id: {field: value}} ("{}" when none); UpLoad/UnityUpload.php keeps the posted
 *   picture ("Name", "post"), which then answers at UpLoad/NAME.jpg and UpLoad/NAME.html.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;

public static class Program
{
    private static string root;
    private static readonly object storeLock = new object();
    private static readonly List<Dictionary<string, string>> users = new List<Dictionary<string, string>>();
    private static readonly Dictionary<string, byte[]> pictures = new Dictionary<string, byte[]>();
    private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
        root = Path.GetFullPath(typeof(Program).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>()
            .First(a => a.Key == "WwwRoot").Value).TrimEnd('/', '\\');

        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("Web server stand-in listening on http://127.0.0.1:" + port + "/ serving " + root);

        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            ThreadPool.QueueUserWorkItem(_ => Handle(context));
        }
    }

    private static void Handle(HttpListenerContext context)
    {
        HttpListenerRequest request = context.Request;
        HttpListenerResponse response = context.Response;
        string path = Uri.UnescapeDataString(request.Url.AbsolutePath);
        try
        {
            switch (path)
            {
                case "/UploadScore.php": UploadScore(context); break;
                case "/CheckLogin.php": FindUsers(context, "username"); break;
                case "/DownloadScore.php": FindUsers(context, "weixinid"); break;
                case "/DownloadScores.php": TopUsers(context); break;
                case "/UpLoad/UnityUpload.php": UploadPicture(context); break;
                default: ServeFile(context, path); break;
            }
        }
        catch (Exception e)
        {
            // A client that aborts a download (the app's threads do) ends up here.
            Console.WriteLine(request.HttpMethod + " " + path + " aborted: " + e.GetType().Name);
        }
        finally
        {
            Console.WriteLine(request.HttpMethod + " " + request.Url.PathAndQuery
                + (request.Headers["Range"] != null ? " [" + request.Headers["Range"] + "]" : "") + " -> " + response.StatusCode);
            try { response.Close(); } catch (Exception) { }
        }
    }

    #region Files

    private static void ServeFile(HttpListenerContext context, string path)
    {
        HttpListenerRequest request = context.Request;
        HttpListenerResponse response = context.Response;
        if (request.HttpMethod != "GET" && request.HttpMethod != "HEAD")
        {
            Reply(context, 405, "text/plain", "method not allowed");
            return;
        }

        // Pictures posted to UnityUpload.php, and the page the share link names.
        Match uploaded = Regex.Match(path, @"^/UpLoad/(.+)\.(jpg|html)$");
        if (uploaded.Success)
        {
            byte[] picture;
            lock (storeLock) pictures.TryGetValue(uploaded.Groups[1].Value, out picture);
            if (picture != null)
            {
                if (uploaded.Groups[2].Value == "jpg")
                    SendBytes(context, picture, "image/jpeg");
                else
                    SendBytes(context, Encoding.UTF8.GetBytes("<html><body><img src=\""
                        + WebUtility.HtmlEncode(Uri.EscapeDataString(uploaded.Groups[1].Value)) + ".jpg\"></body></html>"), "text/html; charset=utf-8");
                return;
            }
        }

        string full = Path.GetFullPath(Path.Combine(root, path.TrimStart('/')));
        if (!full.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.Ordinal) || !File.Exists(full))
        {
            Reply(context, 404, "text/plain", "not found");
            return;
        }

        using (FileStream file = File.OpenRead(full))
        {
            long length = file.Length;
            long start = 0, end = length - 1;
            response.ContentType = ContentType(full);
            response.AddHeader("Accept-Ranges", "bytes");
            string range = request.Headers["Range"];
            if (range != null)
            {
                Match m = Regex.Match(range, @"^bytes=(\d*)-(\d*)$");
                if (!m.Success || (m.Groups[1].Value == "" && m.Groups[2].Value == ""))
                {
                    Reply(context, 416, "text/plain", "bad range");
                    return;
                }
                if (m.Groups[1].Value == "")
                {
                    // "bytes=-N": the last N bytes.
                    start = Math.Max(0, length - long.Parse(m.Groups[2].Value));
                }
                else
                {
                    start = long.Parse(m.Groups[1].Value);
                    if (m.Groups[2].Value != "") end = Math.Min(end, long.Parse(m.Groups[2].Value));
                }
                if (start >= length || start > end)
                {
                    response.AddHeader("Content-Range", "bytes */" + length);
                    Reply(context, 416, "text/plain", "range not satisfiable");
                    return;
                }
                response.StatusCode = 206;
                response.AddHeader("Content-Range", "bytes " + start + "-" + end + "/" + length);
            }

            long count = length == 0 ? 0 : end - start + 1;
            response.ContentLength64 = count;
            if (request.HttpMethod == "HEAD") return;

            file.Seek(start, SeekOrigin.Begin);
            byte[] buffer = new byte[16 * 1024];
            while (count > 0)
            {
                int read = file.Read(buffer, 0, (int)Math.Min(buffer.Length, count));
                if (read <= 0) break;
                response.OutputStream.Write(buffer, 0, read);
                count -= read;
                if (count > 0) Thread.Sleep(16);
            }
        }
    }

    private static string ContentType(string file)
    {
        switch (Path.GetExtension(file).ToLowerInvariant())
        {
            case ".txt": case ".php": return "text/plain; charset=utf-8";
            case ".json": return "application/json; charset=utf-8";
            case ".xml": return "text/xml; charset=utf-8";
            case ".html": return "text/html; charset=utf-8";
            case ".png": return "image/png";
            case ".jpg": return "image/jpeg";
            default: return "application/octet-stream";
        }
    }

    #endregion

    #region PHP endpoints

    /// <summary>UploadScore.php: inserts or replaces the row with the posted "id", unless another id holds its "username"; the app looks for "successfully".</summary>
    private static void UploadScore(HttpListenerContext context)
    {
        Dictionary<string, string> form = ReadForm(context.Request, null);
        string id;
        if (!form.TryGetValue("id", out id) || id == "")
        {
            Reply(context, 200, "text/plain", "Error: no id");
            return;
        }
        string name;
        lock (storeLock)
        {
            if (form.TryGetValue("username", out name) && name != ""
                && users.Exists(u => u["id"] != id && u.TryGetValue("username", out string held) && held == name))
            {
                Reply(context, 200, "text/plain", "Error: username " + name + " is taken");
                return;
            }
            users.RemoveAll(u => u["id"] == id);
            users.Add(form);
        }
        Reply(context, 200, "text/plain", "New record created successfully");
    }

    /// <summary>
    /// CheckLogin.php (by "username") and DownloadScore.php (by "weixinid", or by "name", the user name
    /// that login.cs and InforPHP post). The password is not checked here: the callers compare it.
    /// </summary>
    private static void FindUsers(HttpListenerContext context, string key)
    {
        Dictionary<string, string> form = ReadForm(context.Request, null);
        string column = key, value;
        if (!form.TryGetValue(key, out value) && form.TryGetValue("name", out value)) column = "username";
        List<Dictionary<string, string>> found;
        lock (storeLock)
            found = value == null ? new List<Dictionary<string, string>>()
                : users.Where(u => u.TryGetValue(column, out string v) && v == value).ToList();
        ReplyUsers(context, found);
    }

    /// <summary>DownloadScores.php: the leaderboard, highest "scores" first; the callers hold 20 rows.</summary>
    private static void TopUsers(HttpListenerContext context)
    {
        List<Dictionary<string, string>> top;
        lock (storeLock)
            top = users.OrderByDescending(u => u.TryGetValue("scores", out string s) && long.TryParse(s, out long n) ? n : 0)
                .Take(20).ToList();
        ReplyUsers(context, top);
    }

    private static void ReplyUsers(HttpListenerContext context, List<Dictionary<string, string>> rows)
    {
        Dictionary<string, Dictionary<string, string>> reply = new Dictionary<string, Dictionary<string, string>>();
        foreach (Dictionary<string, string> row in rows) reply[row["id"]] = row;
        Reply(context, 200, "application/json; charset=utf-8", JsonSerializer.Serialize(reply, jsonOptions));
    }

    /// <summary>UpLoad/UnityUpload.php: keeps the picture in "post" under "Name"; the app only checks that no error comes back.</summary>
    private static void UploadPicture(HttpListenerContext context)
    {
        Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        Dictionary<string, string> form = ReadForm(context.Request, files);
        string name;
        byte[] picture;
        if (!form.TryGetValue("Name", out name) || name == "" || name.Contains('/') || !files.TryGetValue("post", out picture))
        {
            Reply(context, 400, "text/plain", "Error: Name and post are needed");
            return;
        }
        lock (storeLock) pictures[name] = picture;
        Reply(context, 200, "text/plain", "The file " + name + ".jpg has been uploaded");
    }

    #endregion

    #region Forms

    /// <summary>Fields of the query and of a urlencoded or multipart body (as PHP's $_REQUEST); file parts go to files.</summary>
    private static Dictionary<string, string> ReadForm(HttpListenerRequest request, Dictionary<string, byte[]> files)
    {
        Dictionary<string, string> form = new Dictionary<string, string>();
        ReadUrlEncoded(request.Url.Query.TrimStart('?'), form);
        if (!request.HasEntityBody) return form;

        byte[] body;
        using (MemoryStream memory = new MemoryStream())
        {
            request.InputStream.CopyTo(memory);
            body = memory.ToArray();
        }
        string type = request.ContentType ?? "";
        Match boundary = Regex.Match(type, @"boundary=(?:""([^""]+)""|([^;\s]+))");
        if (type.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase) && boundary.Success)
            ReadMultipart(body, boundary.Groups[1].Success ? boundary.Groups[1].Value : boundary.Groups[2].Value, form, files);
        else
            ReadUrlEncoded(Encoding.UTF8.GetString(body), form);
        return form;
    }

    private static void ReadUrlEncoded(string text, Dictionary<string, string> form)
    {
        foreach (string pair in text.Split('&'))
        {
            if (pair == "") continue;
            int eq = pair.IndexOf('=');
            string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
            form[key] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
        }
    }

    private static void ReadMultipart(byte[] body, string boundary, Dictionary<string, string> form, Dictionary<string, byte[]> files)
    {
        byte[] delimiter = Encoding.ASCII.GetBytes("--" + boundary);
        byte[] headerEnd = Encoding.ASCII.GetBytes("\r\n\r\n");
        int pos = IndexOf(body, delimiter, 0);
        while (pos >= 0)
        {
            pos += delimiter.Length;
            if (pos + 1 < body.Length && body[pos] == '-' && body[pos + 1] == '-') break;
            int head = IndexOf(body, headerEnd, pos);
            if (head < 0) break;
            string headers = Encoding.UTF8.GetString(body, pos, head - pos);
            int start = head + headerEnd.Length;
            int next = IndexOf(body, delimiter, start);
            if (next < 0) break;
            int end = next >= 2 && body[next - 2] == '\r' && body[next - 1] == '\n' ? next - 2 : next;

            Match name = Regex.Match(headers, @";\s*name=(?:""([^""]*)""|([^;\s]+))", RegexOptions.IgnoreCase);
            if (name.Success)
            {
                string key = name.Groups[1].Success ? name.Groups[1].Value : name.Groups[2].Value;
                byte[] part = body.Skip(start).Take(end - start).ToArray();
                if (Regex.IsMatch(headers, @";\s*filename\*?=", RegexOptions.IgnoreCase))
                {
                    if (files != null) files[key] = part;
                }
                else
                {
                    form[key] = Encoding.UTF8.GetString(part);
                }
            }
            pos = next;
        }
    }

    private static int IndexOf(byte[] data, byte[] pattern, int from)
    {
        for (int i = from; i <= data.Length - pattern.Length; i++)
        {
            int j = 0;
            while (j < pattern.Length && data[i + j] == pattern[j]) j++;
            if (j == pattern.Length) return i;
        }
        return -1;
    }

    #endregion

    private static void Reply(HttpListenerContext context, int status, string type, string text)
    {
        context.Response.StatusCode = status;
        SendBytes(context, Encoding.UTF8.GetBytes(text), type);
    }

    private static void SendBytes(HttpListenerContext context, byte[] bytes, string type)
    {
        context.Response.ContentType = type;
        context.Response.ContentLength64 = bytes.Length;
        if (context.Request.HttpMethod != "HEAD") context.Response.OutputStream.Write(bytes, 0, bytes.Length);
    }
}
