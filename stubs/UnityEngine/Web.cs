// Stand-in for Unity's WWW, Caching and AssetBundle. WWW reads file paths, and http(s) with
// HttpClient; the WWW_HOST_MAP setting ("host=127.0.0.1:8080,...") sends a host name to a local
// address, fetched over plain http, so a run fetches from this machine. The download cache keeps
// each url and version as a file under Application.persistentDataPath. An asset bundle only keeps
// the bytes, which Unload drops.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        public byte[] bytes;

        public void Unload(bool unloadAllLoadedObjects)
        {
            bytes = null;
        }
    }

    public static class Caching
    {
        public static bool ready = true;

        internal static string PathOf(string url, int version)
        {
            return Path.Combine(Application.persistentDataPath, "Cache", Uri.EscapeDataString(url) + "." + version);
        }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<byte[]> download;
        public string url;

        public WWW(string url) : this(url, Fetch(url))
        {
        }

        WWW(string url, Task<byte[]> download)
        {
            this.url = url;
            this.download = download;
        }

        /// <summary>
        /// Reads the copy cached under this url and version; without one, downloads the url and
        /// caches what arrives.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            var cached = Caching.PathOf(url, version);
            if (File.Exists(cached))
            {
                return new WWW(url, Task.Run(() => File.ReadAllBytes(cached)));
            }
            return new WWW(url, Fetch(url).ContinueWith(t =>
            {
                var bytes = t.Result;
                Directory.CreateDirectory(Path.GetDirectoryName(cached));
                File.WriteAllBytes(cached, bytes);
                return bytes;
            }));
        }

        static Task<byte[]> Fetch(string url)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || uri.IsFile)
            {
                var path = uri != null && uri.IsFile ? uri.LocalPath : url;
                return Task.Run(() => File.ReadAllBytes(path));
            }
            var map = Environment.GetEnvironmentVariable("WWW_HOST_MAP") ?? string.Empty;
            foreach (var entry in map.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var pair = entry.Split('=');
                if (pair.Length == 2 && pair[0].Trim() == uri.Host)
                {
                    var local = new UriBuilder(uri);
                    var address = pair[1].Trim().Split(':');
                    local.Scheme = "http";
                    local.Host = address[0];
                    local.Port = address.Length > 1 ? int.Parse(address[1]) : 80;
                    uri = local.Uri;
                }
            }
            return client.GetByteArrayAsync(uri);
        }

        public bool isDone
        {
            get { return download.IsCompleted; }
        }

        public string error
        {
            get
            {
                if (!download.IsCompleted || !download.IsFaulted)
                {
                    return null;
                }
                return download.Exception.GetBaseException().Message;
            }
        }

        public byte[] bytes
        {
            get { return download.Status == TaskStatus.RanToCompletion ? download.Result : new byte[0]; }
        }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(bytes); }
        }

        public AssetBundle assetBundle
        {
            get { return error == null && isDone ? new AssetBundle { name = url, bytes = bytes } : null; }
        }

        public void Dispose()
        {
        }
    }
}
