// Stand-in for Unity's WWW, WWWForm, Ping, AssetBundle and Caching: real HTTP through System.Net.Http, local files for file:// URLs, bundles without assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        static readonly HttpClient s_Http = new HttpClient();
        volatile bool m_Done;
        byte[] m_Bytes = new byte[0];
        string m_Error;
        Texture2D m_Texture;

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            responseHeaders = new Dictionary<string, string>();
            Task.Run(() => Fetch(url, postData, headers));
        }

        async Task Fetch(string url, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    m_Bytes = File.ReadAllBytes(new Uri(url).LocalPath);
                    bytesDownloaded = m_Bytes.Length;
                    return;
                }
                var req = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url);
                if (postData != null) req.Content = new ByteArrayContent(postData);
                if (headers != null)
                    foreach (var h in headers)
                    {
                        if (h.Key.Equals("Content-Length", StringComparison.OrdinalIgnoreCase)) continue;
                        if (req.Content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase)) req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                using (var resp = await s_Http.SendAsync(req))
                {
                    var rh = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { ["STATUS"] = "HTTP/1.1 " + (int)resp.StatusCode + " " + resp.ReasonPhrase };
                    foreach (var h in resp.Headers.Concat(resp.Content.Headers)) rh[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    responseHeaders = rh;
                    m_Bytes = await resp.Content.ReadAsByteArrayAsync();
                    bytesDownloaded = m_Bytes.Length;
                    if (!resp.IsSuccessStatusCode) m_Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (Exception e) { m_Error = e.InnerException?.Message ?? e.Message; }
            finally
            {
                if (m_Error == null && m_CacheVersion.HasValue) Caching.Add(url, m_CacheVersion.Value);
                m_Done = true;
            }
        }

        public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s);

        // Downloads as usual and marks the URL's version as cached once the bytes are in.
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            var www = new WWW(url);
            www.m_CacheVersion = version;
            return www;
        }
        int? m_CacheVersion;

        public string url { get; }
        public bool isDone => m_Done;
        public float progress => m_Done ? 1f : 0f;
        public int bytesDownloaded { get; private set; }
        public string error => m_Done ? m_Error : null;
        public Dictionary<string, string> responseHeaders { get; private set; }
        public byte[] bytes => m_Done ? m_Bytes : new byte[0];
        public string text
        {
            get
            {
                if (!m_Done) return "";
                var b = m_Bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }
        // A texture of the downloaded image's size, keeping its bytes.
        public Texture2D texture
        {
            get
            {
                if (m_Texture == null) { m_Texture = new Texture2D(2, 2); if (m_Done) m_Texture.LoadImage(m_Bytes); }
                return m_Texture;
            }
        }
        /// <summary>
        /// Each read gives a new, empty bundle that is never built from the downloaded bytes. Unity
        /// instead loads and returns the bundle that the download holds.
        /// </summary>
        public AssetBundle assetBundle => m_Done && m_Error == null ? new AssetBundle() : null;
        public void Dispose() { }
    }

    // Fields only: url-encoded; with binary data: multipart/form-data.
    public sealed class WWWForm
    {
        readonly List<(string name, byte[] data, string file, string type)> m_Parts = new List<(string, byte[], string, string)>();
        readonly string m_Boundary = "unity-" + Guid.NewGuid().ToString("N");

        public void AddField(string fieldName, string value) => m_Parts.Add((fieldName, Encoding.UTF8.GetBytes(value ?? ""), null, null));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null) =>
            m_Parts.Add((fieldName, contents, fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));

        bool Multipart => m_Parts.Any(p => p.file != null);

        internal Dictionary<string, string> headers => new Dictionary<string, string>
        {
            ["Content-Type"] = Multipart ? "multipart/form-data; boundary=\"" + m_Boundary + "\"" : "application/x-www-form-urlencoded"
        };

        public byte[] data
        {
            get
            {
                if (!Multipart)
                    return Encoding.UTF8.GetBytes(string.Join("&", m_Parts.Select(p => WWW.EscapeURL(p.name) + "=" + WWW.EscapeURL(Encoding.UTF8.GetString(p.data)))));
                var ms = new MemoryStream();
                void W(string s) { var b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); }
                foreach (var p in m_Parts)
                {
                    W("--" + m_Boundary + "\r\n");
                    if (p.file == null) W("Content-Disposition: form-data; name=\"" + p.name + "\"\r\nContent-Type: text/plain; charset=\"utf-8\"\r\n\r\n");
                    else W("Content-Disposition: form-data; name=\"" + p.name + "\"; filename=\"" + p.file + "\"\r\nContent-Type: " + p.type + "\r\n\r\n");
                    ms.Write(p.data, 0, p.data.Length);
                    W("\r\n");
                }
                W("--" + m_Boundary + "--\r\n");
                return ms.ToArray();
            }
        }
    }

    // Answers with the round trip time of a real ICMP echo, -1 until done or when unreachable.
    public sealed class Ping
    {
        volatile int m_Time = -1;
        volatile bool m_Done;
        public Ping(string address)
        {
            Task.Run(async () =>
            {
                try
                {
                    using (var p = new System.Net.NetworkInformation.Ping())
                    {
                        var r = await p.SendPingAsync(address, 2000);
                        if (r.Status == System.Net.NetworkInformation.IPStatus.Success) m_Time = (int)r.RoundtripTime;
                    }
                }
                catch (Exception) { }
                finally { m_Done = true; }
            });
        }
        public bool isDone => m_Done;
        public int time => m_Time;
        /// <summary>
        /// An empty body in this stub; in Unity, DestroyPing releases the ping.
        /// </summary>
        public void DestroyPing() { }
    }

    // Bundles hold no assets here: an asset asked for is a blank placeholder of the asked type.
    public sealed class AssetBundle : Object
    {
        public Object LoadAsset(string name) => Resources.Placeholder(typeof(Object), name);
        public Object LoadAsset(string name, Type type) => Resources.Placeholder(type, name);
        /// <summary>
        /// An empty body in this stub. Unity's Unload frees the bundle's data, and with the
        /// argument true it also destroys the objects loaded from it.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    // The versions of the URLs that LoadFromCacheOrDownload fetched in this run.
    public static class Caching
    {
        static readonly HashSet<(string, int)> s_Cached = new HashSet<(string, int)>();
        internal static void Add(string url, int version) { lock (s_Cached) s_Cached.Add((url, version)); }
        /// <summary>
        /// Fixed to true in this stub, whereas Unity reports whether its cache has finished
        /// initializing.
        /// </summary>
        public static bool ready => true;
        public static bool IsVersionCached(string url, int version) { lock (s_Cached) return s_Cached.Contains((url, version)); }
        public static bool DeleteFromCache(string url) { lock (s_Cached) return s_Cached.RemoveWhere(c => c.Item1 == url) > 0; }
    }
}
