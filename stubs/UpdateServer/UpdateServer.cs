// Stand-in for the update and bug-report servers: answers the update check, serves the update package and takes bug reports.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace Stubs.UpdateServer
{
    /// <summary>
    /// Serves one folder on a loopback address. GET /confupdate.php answers "&lt;version&gt;;&lt;download url&gt;" from the
    /// folder's version.txt and its one *.msi; GET /&lt;file&gt; sends that file; POST /confreport.php stores the posted
    /// report in the folder's reports/ and answers "OK", or names the first missing field.
    /// </summary>
    public class UpdateServer : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        readonly string _folder;

        public UpdateServer(string folder, int port)
        {
            _folder = folder;
            BaseUrl = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(BaseUrl);
        }

        public string BaseUrl { get; private set; }

        public void Start()
        {
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                try { Answer(context); }
                catch (Exception e) { Send(context.Response, 500, e.Message); }
            }
        }

        void Answer(HttpListenerContext context)
        {
            string name = context.Request.Url.AbsolutePath.TrimStart('/');
            if (context.Request.HttpMethod == "POST" && name == "confreport.php")
            {
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                var form = HttpUtility.ParseQueryString(body);
                foreach (string field in new[] { "name", "email", "msg" })
                {
                    if (string.IsNullOrEmpty(form[field]))
                    {
                        Send(context.Response, 200, "Missing field: " + field);
                        return;
                    }
                }
                string reports = Path.Combine(_folder, "reports");
                Directory.CreateDirectory(reports);
                File.WriteAllLines(Path.Combine(reports, Guid.NewGuid().ToString("N") + ".txt"),
                    new[] { form["name"], form["email"], form["msg"], form["errorData"] }, Encoding.UTF8);
                Send(context.Response, 200, "OK");
            }
            else if (name == "confupdate.php")
            {
                string versionFile = Path.Combine(_folder, "version.txt");
                string[] packages = Directory.GetFiles(_folder, "*.msi");
                if (!File.Exists(versionFile) || packages.Length == 0)
                {
                    Send(context.Response, 500, "No update is published");
                    return;
                }
                Send(context.Response, 200, File.ReadAllText(versionFile).Trim() + ";" + BaseUrl + Path.GetFileName(packages[0]));
            }
            else
            {
                string file = Path.Combine(_folder, Path.GetFileName(name));
                if (name.Length == 0 || !File.Exists(file))
                {
                    Send(context.Response, 404, "Not found");
                    return;
                }
                byte[] data = File.ReadAllBytes(file);
                context.Response.ContentLength64 = data.Length;
                context.Response.OutputStream.Write(data, 0, data.Length);
                context.Response.Close();
            }
        }

        static void Send(HttpListenerResponse response, int status, string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            response.StatusCode = status;
            response.ContentLength64 = data.Length;
            response.OutputStream.Write(data, 0, data.Length);
            response.Close();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        /// <summary>UpdateServer FOLDER PORT: serves FOLDER on 127.0.0.1:PORT until Enter is pressed.</summary>
        static void Main(string[] args)
        {
            using (var server = new UpdateServer(args[0], int.Parse(args[1])))
            {
                server.Start();
                Console.WriteLine("Serving " + args[0] + " at " + server.BaseUrl);
                Console.ReadLine();
            }
        }
    }
}
