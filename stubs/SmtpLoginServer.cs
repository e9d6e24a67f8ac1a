// Stand-in for a mail provider's SMTP server that takes AUTH LOGIN after HELO, for the tests of
// EmailHelper's authentication branch (no served test server does: see README). It serves one
// connection on a free port of 127.0.0.1: 220 greeting, HELO, AUTH LOGIN with its two 334
// challenges checked against the user name and password it was started with, MAIL, RCPT, DATA up
// to the lone "." (kept in Message), and QUIT.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Comm.Helper.Tests
{
    /// <summary>
    /// 需要 AUTH LOGIN 验证的 SMTP 服务器（测试用）
    /// </summary>
    public class SmtpLoginServer : IDisposable
    {
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly string userName;
        private readonly string password;

        public int Port { get; private set; }

        /// <summary>
        /// 收到的邮件（DATA 的内容）
        /// </summary>
        public string Message { get; private set; }

        public SmtpLoginServer(string userName, string password)
        {
            this.userName = userName;
            this.password = password;
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            using (TcpClient client = listener.AcceptTcpClient())
            {
                StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8);
                StreamWriter writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                writer.WriteLine("220 ready");
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string command = line.ToUpper();
                    if (command.StartsWith("HELO") || command.StartsWith("MAIL FROM:") || command.StartsWith("RCPT TO:"))
                    {
                        writer.WriteLine("250 OK");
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
                            data.Append(line).Append("\r\n");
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
