// Stand-in for UnityEngine.WWW (Unity's old download class; a coroutine waits on it while it loads).
// file:// URLs are read from disk at once. http(s) URLs are fetched for real on a background thread, but only from
// this machine: without GAME_SERVER the device has no network, and a host other than 127.0.0.1/localhost/::1 is
// never reached; both fail at once as a device without a route to that host would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        const string NoHost = "Cannot resolve destination host";

        static readonly HttpClient s_Client = new HttpClient(new SocketsHttpHandler
        {
            UseProxy = false,
            // The one place where connections are made: loopback only (also after a redirect).
            ConnectCallback = async (context, token) =>
            {
                if (!IsLoopback(context.DnsEndPoint.Host)) throw new HttpRequestException(NoHost);
                var socket = new Socket(SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
                try
                {
                    await socket.ConnectAsync(context.DnsEndPoint, token).ConfigureAwait(false);
                    return new NetworkStream(socket, true);
                }
                catch
                {
                    socket.Dispose();
                    throw;
                }
            }
        }) { Timeout = Timeout.InfiniteTimeSpan };

        readonly string m_Url;
        string m_FilePath;
        readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        volatile bool m_IsDone;
        byte[] m_Bytes = new byte[0];
        string m_Error;
        AssetBundle m_AssetBundle;

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

        WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            m_Url = url;
            Uri uri;
            if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                ReadFile(url);
            else if (url == null || !Uri.TryCreate(url, UriKind.Absolute, out uri))
                Finish(null, "URL is malformed: " + url);
            else if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
                Finish(null, "Unsupported URL scheme: " + url);
            else if (Application.internetReachability == NetworkReachability.NotReachable || !IsLoopback(uri.Host))
                Finish(null, NoHost);
            else
                System.Threading.Tasks.Task.Run(() => Fetch(uri, postData, headers));
        }

        static bool IsLoopback(string host)
        {
            host = host.Trim('[', ']');
            if (string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase)) return true;
            IPAddress address;
            return IPAddress.TryParse(host, out address) && IPAddress.IsLoopback(address);
        }

        void ReadFile(string url)
        {
            // "file://" + an absolute path, or "file:///" + a path.
            string path = url.Substring("file://".Length);
            if (!File.Exists(path) && File.Exists(Uri.UnescapeDataString(path))) path = Uri.UnescapeDataString(path);
            m_FilePath = path;
            try
            {
                Finish(File.ReadAllBytes(path), null);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                Finish(null, "Couldn't open file " + path);
            }
        }

        async System.Threading.Tasks.Task Fetch(Uri uri, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                var request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, uri);
                if (postData != null) request.Content = new ByteArrayContent(postData);
                if (headers != null)
                {
                    foreach (KeyValuePair<string, string> h in headers)
                    {
                        if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
                            request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                }
                using (HttpResponseMessage response = await s_Client.SendAsync(request, m_Cancel.Token).ConfigureAwait(false))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync(m_Cancel.Token).ConfigureAwait(false);
                    Finish(body, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
                }
            }
            catch (OperationCanceledException)
            {
                Finish(null, "Aborted");
            }
            catch (HttpRequestException e)
            {
                Exception inner = e.InnerException;
                Finish(null, inner is SocketException ? "Cannot connect to destination host" : inner != null ? inner.Message : e.Message);
            }
        }

        void Finish(byte[] bytes, string error)
        {
            m_Bytes = bytes ?? new byte[0];
            m_Error = error;
            m_IsDone = true;
        }

        public override bool keepWaiting => !m_IsDone;

        public bool isDone => m_IsDone;

        /// <summary>Null while loading and on success.</summary>
        public string error => m_IsDone ? m_Error : null;

        public byte[] bytes => m_IsDone ? m_Bytes : new byte[0];

        public string text => m_IsDone ? Encoding.UTF8.GetString(m_Bytes) : "";

        /// <summary>A new texture from the downloaded image on each call.</summary>
        public Texture2D texture
        {
            get
            {
                var tex = new Texture2D(2, 2);
                if (m_IsDone && m_Bytes.Length > 0)
                {
                    tex.LoadImage(m_Bytes);
                    // Named after its file, as a placeholder for missing art is named after what was asked for.
                    tex.name = Path.GetFileNameWithoutExtension(m_FilePath ?? new Uri(m_Url).AbsolutePath);
                }
                return tex;
            }
        }

        /// <summary>The downloaded bundle (loaded once per WWW); null while loading or on error.</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (!m_IsDone || m_Error != null) return null;
                if (ReferenceEquals(m_AssetBundle, null))
                    m_AssetBundle = AssetBundle.Open(m_FilePath != null ? Path.GetFullPath(m_FilePath) : m_Url, m_Bytes);
                return m_AssetBundle;
            }
        }

        public void Dispose()
        {
            if (!m_IsDone) m_Cancel.Cancel();
        }
    }
}
