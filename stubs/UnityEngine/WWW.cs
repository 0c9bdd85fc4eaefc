// Stand-in for Unity (UnityEngine.WWW, WWWForm): real HTTP through HttpClient. The environment variable GAME_HOST_MAP
// ("host=127.0.0.1:port,other=...") sends a URL's host to another address of this machine, so a run or a test can serve it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_client = new HttpClient();
        readonly CancellationTokenSource m_cancel = new CancellationTokenSource();
        readonly Task<byte[]> m_task;
        AssetBundle m_bundle;

        public WWW(string url, WWWForm form)
            : this(cancel => Fetch(url, form == null ? null : new FormUrlEncodedContent(form.fields), cancel)) { }

        WWW(Func<CancellationToken, Task<byte[]>> start)
        {
            m_task = start(m_cancel.Token);
        }

        // A cached bundle of that version loads from the cache; otherwise it is downloaded and cached.
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            string file = Caching.PathOf(url, version);
            if (File.Exists(file))
            {
                byte[] cached = File.ReadAllBytes(file);
                return new WWW(cancel => Task.FromResult(cached));
            }
            return new WWW(async cancel =>
            {
                byte[] data = await Fetch(url, null, cancel);
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllBytes(file, data);
                return data;
            });
        }

        static async Task<byte[]> Fetch(string url, HttpContent content, CancellationToken cancel)
        {
            UriBuilder uri = new UriBuilder(url);
            string map = Environment.GetEnvironmentVariable("GAME_HOST_MAP") ?? "";
            foreach (string entry in map.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                string[] pair = entry.Split('=');
                if (pair.Length != 2 || !string.Equals(pair[0], uri.Host, StringComparison.OrdinalIgnoreCase)) continue;
                string[] hostPort = pair[1].Split(':');
                uri.Host = hostPort[0];
                // An entry with no port keeps the URL's own port; Unity's WWW does no such host
                // rewriting.
                if (hostPort.Length > 1) uri.Port = int.Parse(hostPort[1]);
            }
            HttpResponseMessage response = content == null
                ? await s_client.GetAsync(uri.Uri, cancel)
                : await s_client.PostAsync(uri.Uri, content, cancel);
            if (!response.IsSuccessStatusCode) throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
            return await response.Content.ReadAsByteArrayAsync(cancel);
        }

        public bool isDone { get { return m_task.IsCompleted; } }
        public float progress { get { return isDone ? 1f : 0f; } }
        public override bool keepWaiting { get { return !isDone; } }

        public string error
        {
            get
            {
                if (!isDone || m_task.IsCompletedSuccessfully) return null;
                if (m_task.IsCanceled) return "Request aborted";
                Exception e = m_task.Exception.GetBaseException();
                return e.Message;
            }
        }

        public byte[] bytes { get { return m_task.IsCompletedSuccessfully ? m_task.Result : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        public AssetBundle assetBundle
        {
            get
            {
                // Builds the stub's bundle from the response read as UTF-8 text and keeps it for
                // later reads, unlike Unity, which loads a binary asset bundle.
                if (m_bundle == null && m_task.IsCompletedSuccessfully) m_bundle = new AssetBundle(text);
                return m_bundle;
            }
        }

        public void Dispose() { m_cancel.Cancel(); }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
    }
}
