// Stand-in for Unity's WWW and WWWForm: real HTTP through HttpClient (GET, POST form, text, bytes, error, texture).
// Every request for a host the game names goes to the stand-in server that StandInSettings.ServerUrl points at, with the
// original host in the X-Original-Host header; with no server set the phone is offline and every request fails.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        internal readonly List<(string field, byte[] data, string file, string mime)> files = new List<(string, byte[], string, string)>();
        public void AddField(string name, string value) => fields.Add(new KeyValuePair<string, string>(name, value ?? ""));
        public void AddField(string name, int value) => AddField(name, value.ToString());
        public void AddBinaryData(string name, byte[] data) => AddBinaryData(name, data, "file.dat", "application/octet-stream");
        public void AddBinaryData(string name, byte[] data, string fileName) => AddBinaryData(name, data, fileName, "application/octet-stream");
        public void AddBinaryData(string name, byte[] data, string fileName, string mime) => files.Add((name, data, fileName, mime));
        internal HttpContent Content()
        {
            if (files.Count == 0) return new FormUrlEncodedContent(fields);
            var m = new MultipartFormDataContent();
            foreach (var f in fields) m.Add(new StringContent(f.Value), f.Key);
            foreach (var f in files)
            {
                var b = new ByteArrayContent(f.data);
                b.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(f.mime ?? "application/octet-stream");
                m.Add(b, f.field, f.file);
            }
            return m;
        }
        public byte[] data => Content().ReadAsByteArrayAsync().Result;
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
        readonly Task task;
        string body;
        byte[] raw;
        string failure;
        public readonly string url;
        public Dictionary<string, string> responseHeaders = new Dictionary<string, string>();

        public WWW(string url) : this(url, (WWWForm)null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            task = Run(() => form == null ? new HttpRequestMessage(HttpMethod.Get, Target(url)) : new HttpRequestMessage(HttpMethod.Post, Target(url)) { Content = form.Content() });
        }
        public WWW(string url, byte[] postData)
        {
            this.url = url;
            task = Run(() => new HttpRequestMessage(HttpMethod.Post, Target(url)) { Content = new ByteArrayContent(postData ?? new byte[0]) });
        }

        static Uri Target(string url)
        {
            var uri = new Uri(url);
            if (StandInSettings.ServerUrl == null) throw new HttpRequestException("Could not resolve host: " + uri.Host);
            return new Uri(StandInSettings.ServerUrl.TrimEnd('/') + uri.PathAndQuery);
        }
        Task Run(Func<HttpRequestMessage> request)
        {
            HttpRequestMessage message;
            try { message = request(); }
            catch (Exception e) { failure = e.Message; return Task.CompletedTask; }
            message.Headers.Add("X-Original-Host", new Uri(url).Host);
            return Task.Run(async () =>
            {
                try
                {
                    using var r = await client.SendAsync(message);
                    raw = await r.Content.ReadAsByteArrayAsync();
                    foreach (var h in r.Headers.Concat(r.Content.Headers)) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                    if (!r.IsSuccessStatusCode) failure = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
                catch (Exception e) { failure = e.InnerException?.Message ?? e.Message; }
            });
        }
        // The phone's network answers within the frame that asks: the loop waits for it rather than running on.
        internal bool WaitDone()
        {
            task.Wait(TimeSpan.FromSeconds(20));
            if (!task.IsCompleted && failure == null) failure = "Request timeout";
            return true;
        }
        public bool isDone => WaitDone();
        public float progress => isDone ? 1f : 0f;
        public float uploadProgress => progress;
        public string error { get { WaitDone(); return failure; } }
        public byte[] bytes { get { WaitDone(); return raw ?? new byte[0]; } }
        public string text { get { WaitDone(); return body ?? (body = raw == null ? "" : Encoding.UTF8.GetString(raw)); } }
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                if (failure == null) t.LoadImage(bytes);
                return t;
            }
        }
        public void LoadImageIntoTexture(Texture2D t) { if (error == null) t.LoadImage(bytes); }
        public void Dispose() { }
        public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "").Replace("%20", "+");
        public static string UnEscapeURL(string s) => Uri.UnescapeDataString((s ?? "").Replace("+", " "));
    }
}
