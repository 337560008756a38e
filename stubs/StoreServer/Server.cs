// Stand-in for the store server the template store and the goods store talk to: an HTTP server on
// 127.0.0.1 that answers from a catalog folder. Routes live in a table; each area adds its own in a
// partial file (Samples.cs: template samples; the goods area implements AddGoodsRoutes, calling
// Route(path, handler) / RoutePrefix(prefix, handler)). Anything no route takes is served as a file
// of the catalog. Errors: HttpError(status, message) becomes that status with {"error": message}.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace StoreServer
{
    public sealed partial class Server : IDisposable
    {
        public string Root { get; private set; }          // http://127.0.0.1:PORT/
        public string CatalogDir { get; private set; }
        readonly HttpListener listener = new HttpListener();
        readonly Action<string> log;
        readonly Dictionary<string, Func<Request, Reply>> routes = new Dictionary<string, Func<Request, Reply>>();
        readonly List<KeyValuePair<string, Func<Request, Reply>>> prefixRoutes = new List<KeyValuePair<string, Func<Request, Reply>>>();

        /// <summary>Starts serving catalogDir on 127.0.0.1:port; Dispose stops it.</summary>
        public static Server Start(int port, string catalogDir, Action<string> log = null)
        {
            Server server = new Server(port, catalogDir, log);
            server.listener.Start();
            Task.Run(server.Loop);
            return server;
        }

        Server(int port, string catalogDir, Action<string> log)
        {
            this.log = log;
            CatalogDir = Path.GetFullPath(catalogDir);
            if (!Directory.Exists(CatalogDir))
            {
                throw new DirectoryNotFoundException(CatalogDir);
            }
            Root = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Root);
            AddSampleRoutes();
            AddGoodsRoutes();
        }

        partial void AddSampleRoutes();
        partial void AddGoodsRoutes();

        /// <summary>A route for one path (no leading '/'), any method.</summary>
        void Route(string path, Func<Request, Reply> handler)
        {
            routes[path] = handler;
        }

        /// <summary>A route for every path under prefix; the handler gets the rest in Request.Rest.</summary>
        void RoutePrefix(string prefix, Func<Request, Reply> handler)
        {
            prefixRoutes.Add(new KeyValuePair<string, Func<Request, Reply>>(prefix, handler));
        }

        public void Dispose()
        {
            try { listener.Stop(); listener.Close(); } catch (ObjectDisposedException) { }
        }

        async Task Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                Task unused = Task.Run(() => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            Reply reply;
            Request request = null;
            try
            {
                request = Request.Read(context.Request);
                reply = Dispatch(request);
            }
            catch (HttpError e)
            {
                reply = Reply.Error(e.Status, e.Message);
            }
            catch (Exception e)
            {
                reply = Reply.Error(500, e.Message);
            }
            if (log != null)
            {
                log(context.Request.HttpMethod + " /" + (request == null ? "?" : request.Path) + " " + reply.Status);
            }
            try
            {
                context.Response.StatusCode = reply.Status;
                context.Response.ContentType = reply.ContentType;
                context.Response.ContentLength64 = reply.Body.Length;
                context.Response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
                context.Response.Close();
            }
            catch (Exception) { }   // the client went away
        }

        Reply Dispatch(Request request)
        {
            Func<Request, Reply> handler;
            if (routes.TryGetValue(request.Path, out handler))
            {
                return handler(request);
            }
            foreach (KeyValuePair<string, Func<Request, Reply>> route in prefixRoutes)
            {
                if (request.Path.StartsWith(route.Key, StringComparison.Ordinal))
                {
                    request.Rest = request.Path.Substring(route.Key.Length);
                    return route.Value(request);
                }
            }
            return Reply.File(CatalogFile(request.Path));
        }

        /// <summary>Full path of a file inside the catalog; 404 when it is outside or missing.</summary>
        public string CatalogFile(string relative)
        {
            string full = Path.GetFullPath(Path.Combine(CatalogDir, relative));
            if (!full.StartsWith(CatalogDir + Path.DirectorySeparatorChar, StringComparison.Ordinal) || !File.Exists(full))
            {
                throw new HttpError(404, "not found: " + relative);
            }
            return full;
        }
    }

    public sealed class HttpError : Exception
    {
        public readonly int Status;
        public HttpError(int status, string message) : base(message) { Status = status; }
    }

    /// <summary>One request: path without the leading '/', and its form fields (url-encoded body and query).</summary>
    public sealed class Request
    {
        public string Method;
        public string Path;
        public string Rest;
        public readonly Dictionary<string, string> Form = new Dictionary<string, string>();

        /// <summary>A field's value, or null when absent.</summary>
        public string Field(string name)
        {
            string value;
            return Form.TryGetValue(name, out value) ? value : null;
        }

        /// <summary>A whole-number field; 400 when absent or not a number.</summary>
        public int Int(string name)
        {
            int value;
            if (!int.TryParse(Field(name), out value))
            {
                throw new HttpError(400, "field " + name + " must be a number");
            }
            return value;
        }

        internal static Request Read(HttpListenerRequest http)
        {
            Request request = new Request();
            request.Method = http.HttpMethod;
            request.Path = Uri.UnescapeDataString(http.Url.AbsolutePath.TrimStart('/'));
            AddPairs(request.Form, http.Url.Query.TrimStart('?'));
            if (http.HasEntityBody)
            {
                using (StreamReader reader = new StreamReader(http.InputStream, Encoding.UTF8))
                {
                    AddPairs(request.Form, reader.ReadToEnd());
                }
            }
            return request;
        }

        static void AddPairs(Dictionary<string, string> form, string text)
        {
            foreach (string pair in text.Split('&'))
            {
                if (pair.Length == 0)
                {
                    continue;
                }
                int eq = pair.IndexOf('=');
                string key = eq < 0 ? pair : pair.Substring(0, eq);
                string value = eq < 0 ? string.Empty : pair.Substring(eq + 1);
                form[WebUtility.UrlDecode(key)] = WebUtility.UrlDecode(value);
            }
        }
    }

    public sealed class Reply
    {
        public int Status = 200;
        public string ContentType;
        public byte[] Body;

        /// <summary>A JSON answer; null members are written as null, as the clients test keys for null.</summary>
        public static Reply Json(object value)
        {
            return new Reply { ContentType = "application/json; charset=utf-8", Body = JsonSerializer.SerializeToUtf8Bytes(value) };
        }

        public static Reply Error(int status, string message)
        {
            Reply reply = Json(new Dictionary<string, object> { { "error", message } });
            reply.Status = status;
            return reply;
        }

        public static Reply Bytes(byte[] body, string name)
        {
            string type;
            switch (System.IO.Path.GetExtension(name).ToLowerInvariant())
            {
                case ".png": type = "image/png"; break;
                case ".jpg": case ".jpeg": type = "image/jpeg"; break;
                case ".zip": type = "application/zip"; break;
                case ".json": type = "application/json; charset=utf-8"; break;
                case ".txt": type = "text/plain; charset=utf-8"; break;
                default: type = "application/octet-stream"; break;
            }
            return new Reply { ContentType = type, Body = body };
        }

        public static Reply File(string path)
        {
            return Bytes(System.IO.File.ReadAllBytes(path), path);
        }
    }
}
