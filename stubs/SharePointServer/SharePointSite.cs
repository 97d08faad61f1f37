// A stand-in for a SharePoint server (a site's lists.asmx, versions.asmx, authentication.asmx and file
// downloads), written for this project's tests and local tries. It is not SharePoint.
namespace SharePointServer
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading;
    using System.Xml.Linq;

    /// <summary>
    /// Serves a folder as a SharePoint site on http://127.0.0.1:port/: its top-level folders are the
    /// document libraries, _vti_history/&lt;major*512+minor&gt;/... holds older versions of files.
    /// </summary>
    public class SharePointSite : IDisposable
    {
        static readonly XNamespace Env = "http://schemas.xmlsoap.org/soap/envelope/", Sp = "http://schemas.microsoft.com/sharepoint/soap/", Z = "#RowsetSchema", Rs = "urn:schemas-microsoft-com:rowset";
        readonly HttpListener listener = new HttpListener();
        readonly ConcurrentDictionary<string, string> sessions = new ConcurrentDictionary<string, string>();
        readonly string root;
        readonly IDictionary<string, string> users;
        readonly bool forms;
        readonly int pageSize;
        volatile bool stopped;

        /// <param name="users">Name to password; none: every request is served without credentials.</param>
        /// <param name="forms">Whether authentication.asmx Login works (forms authentication mode).</param>
        public SharePointSite(string folder, int port, IDictionary<string, string> users = null, bool forms = false, int pageSize = 100)
        {
            root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar);
            if (!Directory.Exists(root)) throw new DirectoryNotFoundException(root);
            this.users = users ?? new Dictionary<string, string>();
            this.forms = forms;
            this.pageSize = pageSize;
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
        }

        public string Url { get; }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var context = listener.GetContext();
                        ThreadPool.QueueUserWorkItem(_ => Handle(context));
                    }
                }
                catch (Exception) when (stopped)
                {
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            stopped = true;
            listener.Close();
        }

        public void Dispose() => Stop();

        void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            string op = null;
            try
            {
                var body = new StreamReader(request.InputStream).ReadToEnd();
                var path = Uri.UnescapeDataString(request.Url.AbsolutePath);
                var service = path.StartsWith("/_vti_bin/", StringComparison.OrdinalIgnoreCase) ? path.Substring(10).ToLowerInvariant() : null;
                XElement call = null;
                if (service != null && request.HttpMethod == "POST")
                {
                    call = XDocument.Parse(body).Descendants(Env + "Body").Elements().First();
                    op = (request.Headers["SOAPAction"] ?? "").Trim('"');
                    op = op.Substring(op.LastIndexOf('/') + 1);
                }

                if (!(service == "authentication.asmx" && op == "Login") && !Allowed(request))
                {
                    response.AddHeader("WWW-Authenticate", "Basic realm=\"SharePoint\"");
                    Send(response, 401, "text/plain", "Unauthorized");
                }
                else if (op != null)
                {
                    Send(response, 200, "text/xml; charset=utf-8", Envelope(new XElement(Sp + (op + "Response"), new XElement(Sp + (op + "Result"), Answer(service + " " + op, call, request, response)))));
                }
                else
                {
                    var file = Local(path);
                    if (file != null && File.Exists(file)) Send(response, 200, "application/octet-stream", File.ReadAllBytes(file));
                    else Send(response, 404, "text/plain", "Not found");
                }
            }
            catch (Exception e)
            {
                if (op == null) Send(response, 500, "text/plain", e.Message);
                else Send(response, 500, "text/xml; charset=utf-8", Envelope(new XElement(Env + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", e.Message), new XElement("detail", new XElement(Sp + "errorstring", e.Message)))));
            }
            finally
            {
                response.Close();
            }
        }

        object Answer(string call, XElement body, HttpListenerRequest request, HttpListenerResponse response)
        {
            switch (call)
            {
                case "lists.asmx GetListCollection":
                    return new XElement(Sp + "Lists", Libraries().Select(t => new XElement(Sp + "List", new XAttribute("Title", t), new XAttribute("ID", Id(t)))));
                case "lists.asmx GetListItems":
                    return ListItems(body);
                case "versions.asmx GetVersions":
                    return Versions(Find(body, "fileName")?.Value ?? "", request.Url.GetLeftPart(UriPartial.Authority) + "/");
                case "authentication.asmx Login":
                    string password = null, user = Find(body, "username")?.Value ?? "", error = !forms ? "NotInFormsAuthenticationMode" : users.TryGetValue(user, out password) && password == Find(body, "password")?.Value ? "NoError" : "PasswordNotMatch";
                    if (error != "NoError") return new XElement(Sp + "ErrorCode", error);
                    var token = Guid.NewGuid().ToString("N");
                    sessions[token] = user;
                    response.AppendCookie(new Cookie("FedAuth", token, "/"));
                    // The result holds only ErrorCode, and the token issued here never expires,
                    // unlike SharePoint, whose LoginResult also carries CookieName and
                    // TimeoutSeconds.
                    return new XElement(Sp + "ErrorCode", error);
                default:
                    throw new InvalidOperationException("Unknown operation " + call);
            }
        }

        XElement ListItems(XElement body)
        {
            var listName = Find(body, "listName")?.Value;
            // This stub matches listName only against the MD5-derived ID, unlike SharePoint's
            // GetListItems, which also accepts the list's display name.
            var title = Libraries().FirstOrDefault(t => string.Equals(Id(t), listName, StringComparison.OrdinalIgnoreCase)) ?? throw new ArgumentException("List does not exist.");
            var options = Find(body, "queryOptions");
            var folder = (Find(options, "Folder")?.Value ?? "").Trim('/');
            if (folder != title && !folder.StartsWith(title + "/")) folder = (title + "/" + folder).TrimEnd('/');
            var dir = Local(folder);
            var all = dir == null || !Directory.Exists(dir) ? new List<string>() : Directory
                .EnumerateFileSystemEntries(dir, "*", Find(options, "ViewAttributes")?.Attribute("Scope")?.Value == "RecursiveAll" ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly)
                .Select(p => folder + "/" + p.Substring(dir.Length + 1).Replace('\\', '/')).OrderBy(p => p, StringComparer.Ordinal).ToList();
            var position = Find(options, "Paging")?.Attribute("ListItemCollectionPositionNext")?.Value;
            var start = string.IsNullOrEmpty(position) ? 0 : int.Parse(position.Substring(position.LastIndexOf('=') + 1));
            // Each page holds the constructor's pageSize rows. This stub never reads the request's
            // rowLimit or query, unlike SharePoint, where rowLimit sets the page size and the
            // query filters the rows.
            var page = all.Skip(start).Take(pageSize).ToList();
            var data = new XElement(Rs + "data", new XAttribute("ItemCount", page.Count), page.Select((p, i) =>
            {
                var id = start + i + 1 + ";#";
                var local = Local(p);
                return new XElement(Z + "row", new XAttribute("ows_FileRef", id + p), new XAttribute("ows_FSObjType", id + (Directory.Exists(local) ? 1 : 0)),
                    new XAttribute("ows_Modified", File.GetLastWriteTimeUtc(local).ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", System.Globalization.CultureInfo.InvariantCulture)));
            }));
            if (start + page.Count < all.Count) data.Add(new XAttribute("ListItemCollectionPositionNext", "Paged=TRUE&p_ID=" + (start + page.Count)));
            return new XElement(Sp + "listitems", new XAttribute(XNamespace.Xmlns + "s", "uuid:BDC6E3F0-6DA3-11d1-A2A3-00AA00C14882"),
                new XAttribute(XNamespace.Xmlns + "dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882"), new XAttribute(XNamespace.Xmlns + "rs", Rs), new XAttribute(XNamespace.Xmlns + "z", Z), data);
        }

        XElement Versions(string fileName, string site)
        {
            var name = fileName.TrimStart('/');
            var local = Local(name) ?? "";
            if (!File.Exists(local) && !Directory.Exists(local)) throw new FileNotFoundException("File not found: " + fileName);
            var history = Local("_vti_history");
            var numbers = (Directory.Exists(history) ? Directory.GetDirectories(history) : new string[0])
                .Select(d => int.TryParse(Path.GetFileName(d), out var n) && File.Exists(Local("_vti_history/" + n + "/" + name) ?? "") ? n : -1)
                .Where(n => n >= 0).OrderByDescending(n => n).ToList();
            XElement Result(int n, string prefix, string path) => new XElement(Sp + "result", new XAttribute("version", prefix + n / 512 + "." + n % 512),
                new XAttribute("url", site + string.Join("/", path.Split('/').Select(Uri.EscapeDataString))));
            return new XElement(Sp + "results", new XElement(Sp + "versioning", new XAttribute("enabled", numbers.Count > 0 ? 1 : 0)),
                numbers.Take(1).Select(n => Result(n + 1, "@", name)), numbers.Select(n => Result(n, "", "_vti_history/" + n + "/" + name)));
        }

        bool Allowed(HttpListenerRequest request)
        {
            if (users.Count == 0) return true;
            var authorization = request.Headers["Authorization"] ?? "";
            if (authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                var pair = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6).Trim())).Split(new[] { ':' }, 2);
                if (pair.Length == 2 && users.TryGetValue(pair[0], out var password) && password == pair[1]) return true;
            }

            return forms && request.Cookies["FedAuth"] is Cookie cookie && sessions.ContainsKey(cookie.Value);
        }

        IEnumerable<string> Libraries() =>
            Directory.GetDirectories(root).Select(Path.GetFileName).Where(n => n != "_vti_history").OrderBy(n => n, StringComparer.Ordinal);

        static string Id(string title) => new Guid(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(title))).ToString("B").ToUpperInvariant();

        static XElement Find(XElement parent, string localName) => parent?.Descendants().FirstOrDefault(e => e.Name.LocalName == localName);

        /// <summary>The full path of a site-relative URL path under the folder, or null when it would leave it.</summary>
        string Local(string path)
        {
            var full = Path.GetFullPath(Path.Combine(root, path.TrimStart('/')));
            return full == root || full.StartsWith(root + Path.DirectorySeparatorChar) ? full : null;
        }

        static string Envelope(XElement content) =>
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + new XElement(Env + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Env), new XElement(Env + "Body", content)).ToString(SaveOptions.DisableFormatting);

        static void Send(HttpListenerResponse response, int status, string type, object content)
        {
            var bytes = content as byte[] ?? Encoding.UTF8.GetBytes((string)content);
            response.StatusCode = status;
            response.ContentType = type;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
