// Stand-in for the game's backend servers, in memory, on 127.0.0.1: Dataspin (vr2/prod.dataspin.io /entrypoint.php and
// prod.dataspin.io/iu.php), the connectivity pings ("/" of www.google.com, www.dataspin.io, www.facebook.com), the picture
// upload (uploads.example/store_picture.php), the play submit (scores.example/submitPlay.php) and the notification feed
// (notifications.example/getNotifs.php). The client's WWW stand-in sends those hosts' requests here, path and query
// unchanged, with the header X-Original-Host. This file: HTTP, routing, parsing, the side endpoints. Actions.cs: the
// Dataspin actions. Model.cs: the state and the seed. Relay.cs: Google Play Games' real-time rooms (/realtime/...).
using System;
using System.Collections.Generic;
using R = System.Collections.Generic.Dictionary<string, object>;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;

namespace DataspinServer;
public partial class Server
{
    HttpListener listener;
    public int Port;
    public string Url;

    // Starts on 127.0.0.1:port (0 = a free port) with the seed from DATASPIN_SEED or seed.json beside the program.
    public static Server Start(int port) => Start(port, null);

    public static Server Start(int port, string seedPath)
    {
        var s = new Server();
        s.LoadSeed(seedPath ?? Environment.GetEnvironmentVariable("DATASPIN_SEED") ?? Path.Combine(AppContext.BaseDirectory, "seed.json"));
        if (port == 0) { var probe = new TcpListener(IPAddress.Loopback, 0); probe.Start(); port = ((IPEndPoint)probe.LocalEndpoint).Port; probe.Stop(); }
        s.Port = port;
        s.Url = "http://127.0.0.1:" + port;
        s.listener = new HttpListener();
        s.listener.Prefixes.Add(s.Url + "/");
        s.listener.Start();
        new Thread(s.Loop) { IsBackground = true, Name = "DataspinServer" }.Start();
        return s;
    }

    public void Stop() { try { listener.Close(); } catch (ObjectDisposedException) { } }

    void Loop()
    {
        while (true)
        {
            HttpListenerContext c;
            try { c = listener.GetContext(); } catch (Exception) { return; }
            ThreadPool.QueueUserWorkItem(_ => Serve(c));
        }
    }

    // One request: read the fields (query, then the form body), answer under the state lock, print one line.
    void Serve(HttpListenerContext c)
    {
        var rq = c.Request;
        string path = rq.Url.AbsolutePath, host = rq.Headers["X-Original-Host"] ?? rq.Url.Authority;
        var f = new Dictionary<string, string>();
        var files = new Dictionary<string, byte[]>();
        ParseQuery(rq.Url.Query.TrimStart('?'), f);
        var ms = new MemoryStream();
        rq.InputStream.CopyTo(ms);
        if (ms.Length > 0) ParseForm(rq.ContentType, ms.ToArray(), f, files);
        int status = 200;
        string type = "application/json; charset=utf-8", what = path.Trim('/').Replace(".php", "") + " ", text = null;
        byte[] raw = null;
        lock (Gate)
        {
            Settle();
            R reply = null;
            Picture pic = null;
            if (path == "/entrypoint.php")
            {
                reply = Entrypoint(f, rq.RemoteEndPoint?.Address.ToString());
                what = Get(f, "action") + " uid=" + (Get(f, "uid") ?? "- device_id=" + Get(f, "device_id"));
            }
            else if (path == "/") { type = "text/html"; text = "<html><body>" + host + " is reachable</body></html>"; what = "ping " + host; }
            else if (path == "/store_picture.php") { reply = StorePicture(f, files, host); what += "un=" + Get(f, "un"); }
            else if (path == "/submitPlay.php") reply = SubmitPlay(f);
            else if (path == "/getNotifs.php") { type = "text/plain"; text = NotificationPackage ?? ""; }
            else if (path == "/iu.php") { reply = InvitedUser(f); what += "d=" + Get(f, "d"); }
            else if (path.StartsWith("/realtime/")) { reply = Realtime(path.Substring(10), f); what = null; }
            else if ((pic = Pictures.FirstOrDefault(x => "/pictures/" + x.Id + "." + x.Ext == path)) != null)
            { type = pic.Ext == "png" ? "image/png" : "image/jpeg"; raw = pic.Bytes; text = raw.Length + " bytes"; }
            else { status = 404; type = "text/plain"; text = "not found: " + path; }
            text ??= JsonSerializer.Serialize(reply, JsonOut);
            if (what != null) Log(what, status == 200 ? text : status + " " + text);
        }
        raw ??= Encoding.UTF8.GetBytes(text);
        try
        {
            c.Response.StatusCode = status;
            c.Response.ContentType = type;
            c.Response.ContentLength64 = raw.Length;
            c.Response.OutputStream.Write(raw, 0, raw.Length);
            c.Response.Close();
        }
        catch (Exception) { } // the client went away
    }

    static void Log(string what, string result) =>
        Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + what + " -> " + (result.Length > 220 ? result.Substring(0, 220) + "..." : result));

    static readonly JsonSerializerOptions JsonOut = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    // ---- parsing ----

    static string Get(Dictionary<string, string> f, string k) => f.TryGetValue(k, out var v) ? v : null;

    static void ParseQuery(string q, Dictionary<string, string> f)
    {
        foreach (var pair in q.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int i = pair.IndexOf('=');
            f[WebUtility.UrlDecode(i < 0 ? pair : pair.Substring(0, i))] = i < 0 ? "" : WebUtility.UrlDecode(pair.Substring(i + 1));
        }
    }

    // application/x-www-form-urlencoded (or no type) and multipart/form-data; file parts also go to files.
    static void ParseForm(string contentType, byte[] body, Dictionary<string, string> f, Dictionary<string, byte[]> files)
    {
        var m = Regex.Match(contentType ?? "", @"multipart/form-data.*boundary=""?([^"";]+)""?", RegexOptions.IgnoreCase);
        if (!m.Success) { ParseQuery(Encoding.UTF8.GetString(body), f); return; }
        string all = Encoding.Latin1.GetString(body); // one char per byte, so parts cut back to the exact bytes
        foreach (var part in all.Split("--" + m.Groups[1].Value))
        {
            int h = part.IndexOf("\r\n\r\n");
            if (h < 0) continue;
            string head = part.Substring(0, h), val = part.Substring(h + 4);
            if (val.EndsWith("\r\n")) val = val.Substring(0, val.Length - 2);
            var name = Regex.Match(head, @"[;\s]name=""?([^"";\r\n]*)""?", RegexOptions.IgnoreCase);
            if (!name.Success) continue;
            byte[] bytes = Encoding.Latin1.GetBytes(val);
            if (Regex.IsMatch(head, @"filename=", RegexOptions.IgnoreCase)) files[name.Groups[1].Value] = bytes;
            else f[name.Groups[1].Value] = Encoding.UTF8.GetString(bytes);
        }
    }

    // The data payload: base64url (RFC 4648 §5, no padding) of the UTF-8 JSON text, a flat object of "k" : "v"
    // pairs whose values are not escaped, so it is read with a tolerant pattern, not a JSON parser.
    static readonly Regex Pair = new Regex(@"""(\w+)""\s*:\s*(?:""(.*?)""|(-?[\w.]+))\s*(?=,\s*""\w+""\s*:|}\s*$)", RegexOptions.Singleline);

    public static Dictionary<string, string> DecodePayload(string data)
    {
        string b = data.Trim().Replace('-', '+').Replace('_', '/').Replace(' ', '+');
        b = b.PadRight(b.Length + (4 - b.Length % 4) % 4, '=');
        string json = Encoding.UTF8.GetString(Convert.FromBase64String(b)).Trim();
        if (!json.StartsWith("{") || !json.EndsWith("}")) throw new FormatException("not a JSON object");
        var f = new Dictionary<string, string>();
        foreach (Match m in Pair.Matches(json)) f[m.Groups[1].Value] = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value;
        return f;
    }

    // ---- the side endpoints ----

    // uploads.example/store_picture.php: bd = base64 picture (or a file part), un = name, e = extension, c = upload key.
    // Replies {"result":"OK","link":"http://<host>/pictures/<id>.<e>"} (the link is served back by GET), else result "FAIL".
    R StorePicture(Dictionary<string, string> f, Dictionary<string, byte[]> files, string host)
    {
        if (Get(f, "c") != UploadKey) return J("result", "FAIL", "message", "bad upload key");
        byte[] bytes = files.Values.FirstOrDefault();
        try { bytes ??= Convert.FromBase64String((Get(f, "bd") ?? "").Replace(' ', '+')); }
        catch (FormatException) { return J("result", "FAIL", "message", "bd is not base64"); }
        if (bytes.Length == 0) return J("result", "FAIL", "message", "empty picture");
        string ext = Regex.IsMatch(Get(f, "e") ?? "", @"^\w{1,5}$") ? f["e"] : "jpg";
        var p = new Picture { Id = Pictures.Count + 1, Name = Get(f, "un"), Ext = ext, Bytes = bytes, Time = Now };
        Pictures.Add(p);
        return J("result", "OK", "link", "http://" + host + "/pictures/" + p.Id + "." + ext, "size", bytes.Length.ToString());
    }

    // scores.example/submitPlay.php: every field posted is kept. (The client's submitPlay.Submit sends nothing yet.)
    R SubmitPlay(Dictionary<string, string> f)
    {
        var p = new Play { Id = Plays.Count + 1, Fields = new Dictionary<string, string>(f), Time = Now };
        Plays.Add(p);
        return J("error_code", 0, "play_id", p.Id, "fields", f.Count);
    }

    // prod.dataspin.io/iu.php?a=<app>&d=<referrer device_id>&c=<campaign>&p=<platform>: a friend followed a player's
    // invitation link; the referring player's invitations go up. (sharingIntent writes "%26d=", so d may sit inside a.)
    R InvitedUser(Dictionary<string, string> f)
    {
        if (Get(f, "d") == null && Get(f, "a") != null) ParseQuery(f["a"].Replace("?", "&"), f);
        string d = Get(f, "d");
        var u = Users.Values.FirstOrDefault(x => x.Devices.Contains(d));
        if (string.IsNullOrEmpty(d) || u == null) return J("error_code", 1, "message", "unknown referrer");
        u.Invitations++;
        Invites.Add(new Invite { ReferrerUid = u.Uid, Campaign = Get(f, "c"), Platform = Get(f, "p"), Time = Now });
        return J("error_code", 0, "invitations", u.Invitations);
    }

    static R J(params object[] kv) { var d = new R(); for (int i = 0; i + 1 < kv.Length; i += 2) d[(string)kv[i]] = kv[i + 1]; return d; }
}
