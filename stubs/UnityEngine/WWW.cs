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
        public void AddField(string name, string value) => fields.Add(new KeyValuePair<string, string>(name, value ?? ""));
        public void AddField(string name, int value) => AddField(name, value.ToString());
        internal HttpContent Content() => new FormUrlEncodedContent(fields);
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
        public void Dispose() { }
        public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "").Replace("%20", "+");
    }
}
