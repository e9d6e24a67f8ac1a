/*
 * Hosts an ASP.NET application in its own app domain so that code under test reads a generated
 * web.config as it would on a real site. Run creates that host once and hands each test action to
 * it through a MarshalByRefObject proxy; any failure comes back as text and is thrown again here.
 * Request builds an HttpContext around a fake worker request so that helpers can use Request,
 * Response and Application. All tests share one host and its application state, so test
 * parallelization is turned off for the assembly.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Web;
using System.Web.Hosting;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Comm.Helper.Tests
{
    /// <summary>
    /// 测试站点：在测试进程中承载一个 ASP.NET 应用，代码在其中像在站点里一样读取 web.config
    /// </summary>
    public class Site : MarshalByRefObject
    {
        /// <summary>
        /// Created lazily by the first Run and reused for the rest of the test process.
        /// </summary>
        private static Site host;

        /// <summary>
        /// 在测试站点中运行一段测试（不捕获变量的 lambda）
        /// </summary>
        public static void Run(Action test)
        {
            // The lock stops two first calls from each building a host.
            lock (typeof(Site))
            {
                if (host == null) host = Create();
            }
            // Invoke runs in the host's domain and returns the exception's ToString, so the
            // original exception type is lost while its message and stack trace are kept.
            string error = host.Invoke(test);
            if (error != null) throw new Exception(error);
        }

        private static Site Create()
        {
            // A new folder for each host, named with a GUID in "N" format, which is 32 hex digits
            // with no hyphens.
            string folder = Path.Combine(Path.GetTempPath(), "comm-helper-site-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "bin"));
            // Copies every dll from the test output into bin, because the host domain loads
            // assemblies from the site's bin folder.
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
            {
                File.Copy(file, Path.Combine(folder, "bin", Path.GetFileName(file)));
            }
            File.WriteAllText(Path.Combine(folder, "web.config"), string.Format(@"<?xml version=""1.0""?>
<configuration>
  <appSettings>
    <add key=""DomainFile"" value=""http://files.example/"" />
    <add key=""AdminLoginUrl"" value=""/admin/login.aspx"" />
  </appSettings>
  <system.web>
    <authentication mode=""Forms""><forms name=""PassportAuth"" domain=""site.example"" /></authentication>
  </system.web>
  <system.net>
    <mailSettings><smtp from=""site@site.example""><network host=""127.0.0.1"" port=""{0}"" /></smtp></mailSettings>
  </system.net>
</configuration>", FreePort()));
            // Returns a proxy to a Site instance created inside the new domain, with virtual root
            // "/".
            return (Site)ApplicationHost.CreateApplicationHost(typeof(Site), "/", folder);
        }

        public string Invoke(Action test)
        {
            try
            {
                test();
                return null;
            }
            catch (Exception e)
            {
                // Returned as a string, and Run throws it again as an Exception.
                return e.ToString();
            }
            finally
            {
                // Clears the request context so that it does not carry over to the next test on
                // the same thread.
                HttpContext.Current = null;
            }
        }

        /// <summary>
        /// 本机一个空闲端口
        /// </summary>
        public static int FreePort()
        {
            // Port 0 lets the OS pick a free port; the listener then stops, so another process
            // could take the port before it is used.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// 开始一个请求：带上 Cookie 头，或带上请求体（POST），返回写出响应正文的 writer
        /// </summary>
        public static StringWriter Request(string cookies = null, string contentType = null, byte[] body = null)
        {
            StringWriter output = new StringWriter();
            // Sets the context on the calling thread; the response body reaches the returned
            // writer only once the response is flushed.
            HttpContext.Current = new HttpContext(new Worker(output, cookies, contentType, body));
            return output;
        }

        /// <summary>
        /// Serves page.aspx with an empty query string and overrides only the cookie, content-type
        /// and content-length headers, the verb and the body.
        /// </summary>
        private class Worker : SimpleWorkerRequest
        {
            private readonly string cookies;
            private readonly string contentType;
            private readonly byte[] body;

            public Worker(TextWriter output, string cookies, string contentType, byte[] body) : base("page.aspx", "", output)
            {
                this.cookies = cookies;
                this.contentType = contentType;
                this.body = body;
            }

            public override string GetHttpVerbName()
            {
                // A body makes the request a POST; with no body it is a GET.
                return body == null ? "GET" : "POST";
            }

            public override string GetKnownRequestHeader(int index)
            {
                if (index == HeaderCookie) return cookies;
                if (index == HeaderContentType) return contentType;
                // Content-Length is reported only when there is a body; other headers fall through
                // to the base class.
                if (index == HeaderContentLength && body != null) return body.Length.ToString();
                return base.GetKnownRequestHeader(index);
            }

            public override byte[] GetPreloadedEntityBody()
            {
                return body;
            }
        }
    }
}
