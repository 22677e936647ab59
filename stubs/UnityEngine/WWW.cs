// Stands in for Unity's WWW and WWWForm: a GET (or a POST of the form) over HTTP through HttpClient
// on a background task, or a file:// read; a coroutine yielding it waits until it is done.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        readonly List<(string field, byte[] data, string file, string mime)> m_Files = new List<(string, byte[], string, string)>();
        readonly string m_Boundary = "unity-" + Guid.NewGuid().ToString("N");

        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
        {
            m_Files.Add((fieldName, contents, fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));
        }

        // Fields alone go url-encoded; with binary data the form goes as multipart/form-data.
        public Dictionary<string, string> headers
        {
            get
            {
                return new Dictionary<string, string>
                {
                    ["Content-Type"] = m_Files.Count == 0 ? "application/x-www-form-urlencoded" : "multipart/form-data; boundary=" + m_Boundary
                };
            }
        }

        public byte[] data
        {
            get
            {
                var body = new MemoryStream();
                void Write(string s) { byte[] b = Encoding.UTF8.GetBytes(s); body.Write(b, 0, b.Length); }
                if (m_Files.Count == 0)
                {
                    var parts = new List<string>();
                    foreach (var f in m_Fields) parts.Add(Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value ?? ""));
                    Write(string.Join("&", parts));
                    return body.ToArray();
                }
                foreach (var f in m_Fields)
                    Write("--" + m_Boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\nContent-Type: text/plain; charset=\"utf-8\"\r\n\r\n" + f.Value + "\r\n");
                foreach (var f in m_Files)
                {
                    Write("--" + m_Boundary + "\r\nContent-Disposition: form-data; name=\"" + f.field + "\"; filename=\"" + f.file + "\"\r\nContent-Type: " + f.mime + "\r\n\r\n");
                    body.Write(f.data, 0, f.data.Length);
                    Write("\r\n");
                }
                Write("--" + m_Boundary + "--\r\n");
                return body.ToArray();
            }
        }
    }

    public sealed class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient();
        static readonly List<WWW> s_Pending = new List<WWW>();

        readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        readonly Task m_Task;
        readonly int m_Frame = Time.frameCount;
        volatile bool m_Done;
        volatile float m_Progress;
        byte[] m_Bytes = new byte[0];
        string m_Error;

        public string url { get; private set; }

        static WWW() { EngineHost.Frame += Pace; }

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            m_Task = Task.Run(() => Fetch(postData, headers));
            lock (s_Pending) s_Pending.Add(this);
        }

        // Done at the earliest in the frame after the one that made it, as in Unity.
        public bool isDone { get { return m_Done && Time.frameCount != m_Frame; } }
        public float progress { get { return isDone ? 1f : m_Progress; } }
        public string error { get { return isDone ? m_Error : null; } }
        public byte[] bytes { get { return isDone ? m_Bytes : new byte[0]; } }
        public string text { get { return isDone ? Encoding.UTF8.GetString(m_Bytes) : ""; } }
        /// <summary>A new texture of the downloaded image each time it is read.</summary>
        public Texture2D texture
        {
            get
            {
                var tex = new Texture2D(2, 2);
                if (isDone) tex.LoadImage(m_Bytes);
                return tex;
            }
        }

        public override bool keepWaiting { get { return !isDone; } }

        // A frame of the host's loop stands for its deltaTime of real time while requests are under
        // way: each frame gives them up to that long, so N seconds of frames let the network work
        // about N seconds.
        static void Pace()
        {
            Task[] tasks;
            lock (s_Pending)
            {
                s_Pending.RemoveAll(w => w.m_Done);
                tasks = s_Pending.ConvertAll(w => w.m_Task).ToArray();
            }
            if (tasks.Length > 0) Task.WaitAll(tasks, TimeSpan.FromSeconds(Math.Min(Math.Max(Time.unscaledDeltaTime, 0.001f), 0.25f)));
        }

        async Task Fetch(byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    string path = url.Substring(7);
                    if (File.Exists(path)) m_Bytes = File.ReadAllBytes(path);
                    else m_Error = "Couldn't open file " + path;
                    return;
                }
                var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                // Headers go out only with a body: a request with null postData is sent as a GET
                // without the given headers, whereas Unity's WWW sets them on a GET too.
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                    foreach (var h in headers ?? new Dictionary<string, string>())
                        if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value)) request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
                using (HttpResponseMessage response = await s_Client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, m_Cancel.Token))
                {
                    long total = response.Content.Headers.ContentLength ?? -1;
                    var body = new MemoryStream();
                    using (Stream stream = await response.Content.ReadAsStreamAsync(m_Cancel.Token))
                    {
                        var buffer = new byte[16384];
                        int n;
                        while ((n = await stream.ReadAsync(buffer, 0, buffer.Length, m_Cancel.Token)) > 0)
                        {
                            body.Write(buffer, 0, n);
                            if (total > 0) m_Progress = Math.Min(0.99f, (float)body.Length / total);
                        }
                    }
                    m_Bytes = body.ToArray();
                    if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception ex)
            {
                m_Error = ex is OperationCanceledException ? "Request aborted" : ex.GetBaseException().Message;
            }
            finally { m_Done = true; }
        }

        public void Dispose() { m_Cancel.Cancel(); }
    }
}
