// Stand-in of Unity's WWW (UnityEngine): http(s) through HttpClient on a background task (GET, or a
// POST of a WWWForm); file:// URLs and bare paths read the file. It completes on its own, off the
// frame loop, so a busy-wait on isDone ends; a coroutine yielding it waits until it is done.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(30) };

        private readonly CancellationTokenSource cancel = new CancellationTokenSource();
        private volatile bool done;
        private volatile float got;
        private byte[] data = new byte[0];
        private string fail;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            if (url != null && (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)))
            {
                HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (form != null)
                {
                    request.Content = new ByteArrayContent(form.data);
                    request.Content.Headers.TryAddWithoutValidation("Content-Type", form.headers["Content-Type"]);
                }
                Task.Run(() => Fetch(request));
            }
            else
            {
                ReadFile(url);
            }
        }

        public bool isDone { get { return done; } }

        public float progress { get { return done ? 1f : got; } }

        // Null on success; the failure or the HTTP status ("404 Not Found") otherwise.
        public string error { get { return done ? fail : null; } }

        public byte[] bytes { get { return done ? data : new byte[0]; } }

        // The body as UTF-8, without a byte-order mark.
        public string text { get { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); } }

        // A new texture from the body each time; not an image gives Unity's 8x8 stand-in texture.
        public Texture2D texture
        {
            get { return Texture2D.FromBytes(bytes, string.Empty) ?? new Texture2D(8, 8); }
        }

        public override bool keepWaiting { get { return !done; } }

        public void Dispose()
        {
            cancel.Cancel();
        }

        private void ReadFile(string path)
        {
            path = path ?? string.Empty;
            if (path.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                path = path.Substring(7);
                if (!File.Exists(path))
                {
                    path = Uri.UnescapeDataString(path);
                }
            }
            try
            {
                data = File.ReadAllBytes(path);
            }
            catch (Exception e)
            {
                fail = "Couldn't open file " + path + ": " + e.Message;
            }
            done = true;
        }

        private async Task Fetch(HttpRequestMessage request)
        {
            try
            {
                using (HttpResponseMessage response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancel.Token))
                using (Stream body = await response.Content.ReadAsStreamAsync(cancel.Token))
                {
                    long total = response.Content.Headers.ContentLength ?? -1;
                    MemoryStream ms = new MemoryStream();
                    byte[] buf = new byte[16384];
                    int n;
                    while ((n = await body.ReadAsync(buf, 0, buf.Length, cancel.Token)) > 0)
                    {
                        ms.Write(buf, 0, n);
                        if (total > 0)
                        {
                            got = Math.Min(0.99f, (float)ms.Length / total);
                        }
                    }
                    data = ms.ToArray();
                    if (!response.IsSuccessStatusCode)
                    {
                        fail = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                fail = e is OperationCanceledException ? "Request aborted" : e.Message;
            }
            finally
            {
                request.Dispose();
                done = true;
            }
        }
    }
}
