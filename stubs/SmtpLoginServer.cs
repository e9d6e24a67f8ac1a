// Stand-in for a mail provider's SMTP server that takes AUTH LOGIN after HELO, for the tests of
// EmailHelper's authentication branch (no served test server does: see README). It serves one
// connection on 127.0.0.1 (a free port unless one is given): 220 greeting, HELO or EHLO, AUTH LOGIN
// with its two 334 challenges checked against the user name and password it was started with,
// MAIL (501 where a parameter is not set off by a space), RCPT, DATA up to the lone "." (kept in
// Message, with the "." that starts a line taken off again), and QUIT. Started with requireTls, it
// offers STARTTLS with the test certificate SmtpLoginServer.pfx (CN=localhost, embedded in the test
// assembly) and answers AUTH with 530 until the connection is secure, as servers that require a
// secure connection do.
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace Comm.Helper.Tests
{
    /// <summary>
    /// 需要 AUTH LOGIN 验证的 SMTP 服务器（测试用）
    /// </summary>
    public class SmtpLoginServer : IDisposable
    {
        private readonly TcpListener listener;
        private readonly string userName;
        private readonly string password;

        public int Port { get; private set; }

        /// <summary>
        /// STARTTLS 用的证书，不要求安全连接时为 null
        /// </summary>
        public X509Certificate2 Certificate { get; private set; }

        /// <summary>
        /// 收到的邮件（DATA 的内容）
        /// </summary>
        public string Message { get; private set; }

        public SmtpLoginServer(string userName, string password, int port = 0, bool requireTls = false)
        {
            this.userName = userName;
            this.password = password;
            if (requireTls)
            {
                using (Stream pfx = Assembly.GetExecutingAssembly().GetManifestResourceStream("SmtpLoginServer.pfx"))
                using (MemoryStream bytes = new MemoryStream())
                {
                    pfx.CopyTo(bytes);
                    Certificate = new X509Certificate2(bytes.ToArray(), "");
                }
            }
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            using (TcpClient client = listener.AcceptTcpClient())
            {
                Stream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream, Encoding.UTF8);
                StreamWriter writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                writer.WriteLine("220 ready");
                bool secure = false;
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string command = line.ToUpper();
                    if (command.StartsWith("HELO") || command.StartsWith("RCPT TO:"))
                    {
                        writer.WriteLine("250 OK");
                    }
                    else if (command.StartsWith("EHLO"))
                    {
                        writer.WriteLine("250-localhost");
                        if (Certificate != null && !secure) writer.WriteLine("250-STARTTLS");
                        writer.WriteLine("250 AUTH LOGIN");
                    }
                    else if (command == "STARTTLS" && Certificate != null)
                    {
                        writer.WriteLine("220 ready to start TLS");
                        SslStream ssl = new SslStream(stream);
                        ssl.AuthenticateAsServer(Certificate);
                        reader = new StreamReader(ssl, Encoding.UTF8);
                        writer = new StreamWriter(ssl, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                        secure = true;
                    }
                    else if (command.StartsWith("MAIL FROM:"))
                    {
                        string parameters = line.Substring(line.IndexOf('>') + 1);
                        writer.WriteLine(parameters == "" || parameters.StartsWith(" ") ? "250 OK" : "501 syntax error in parameters");
                    }
                    else if (command == "AUTH LOGIN" && Certificate != null && !secure)
                    {
                        writer.WriteLine("530 must issue a STARTTLS command first");
                    }
                    else if (command == "AUTH LOGIN")
                    {
                        writer.WriteLine("334 VXNlcm5hbWU6");
                        string user = Decode(reader.ReadLine());
                        writer.WriteLine("334 UGFzc3dvcmQ6");
                        string pass = Decode(reader.ReadLine());
                        writer.WriteLine(user == userName && pass == password ? "235 OK" : "535 authentication failed");
                    }
                    else if (command == "DATA")
                    {
                        writer.WriteLine("354 end with .");
                        StringBuilder data = new StringBuilder();
                        while ((line = reader.ReadLine()) != null && line != ".")
                        {
                            data.Append(line.StartsWith(".") ? line.Substring(1) : line).Append("\r\n");
                        }
                        Message = data.ToString();
                        writer.WriteLine("250 OK");
                    }
                    else if (command == "QUIT")
                    {
                        writer.WriteLine("221 bye");
                        break;
                    }
                    else
                    {
                        writer.WriteLine("500 unknown command");
                    }
                }
            }
        }

        private static string Decode(string line)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(line ?? ""));
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
