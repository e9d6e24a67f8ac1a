using System;
using System.Net.Sockets;
using System.Text;

namespace Comm.Helper
{
    /// <summary>
    /// Adds SMTP helpers to a TcpClient. Each call opens the stream through GetStream, which throws
    /// if the client is not connected.
    /// </summary>
    public class SMTPClient: System.Net.Sockets.TcpClient
    {
        public SMTPClient()
        {
        }
        /// <summary>
        /// 判断是否链接成功
        /// </summary>
        /// <returns>成功为true,失败为false</returns>
        public bool isConnected()
        {
            // Active shows that Connect succeeded; it does not show whether the server is still
            // connected afterwards.
            return Active;
        }

        /// <summary>
        /// 向服务器发送一条命令
        /// </summary>
        /// <param name="Command">命令内容</param>
        public void SendCommandToServer(string Command)
        {
            NetworkStream stream = GetStream();
            Byte[] WriteBuffer = Encoding.Default.GetBytes(Command);
            stream.Write(WriteBuffer, 0, WriteBuffer.Length);
        }

        /// <summary>
        /// 获取从服务器查询字符串返回的消息
        /// </summary>
        /// <returns>返回字符串</returns>
        public string GetServerResponse()
        {
            Int32 bytes;
            string ServerMessage = "";
            Byte[] ReadBuffer;
            NetworkStream stream = GetStream();
            ReadBuffer = new Byte[1024];
            // Reads at most 1024 bytes in one call. A closed connection returns "".
            bytes = stream.Read(ReadBuffer, 0, ReadBuffer.Length);
            if (bytes == 0)
            {
                return ServerMessage;
            }
            ServerMessage = Encoding.Default.GetString(ReadBuffer, 0, bytes);
            return ServerMessage;
        }

        /// <summary>
        /// 从服务器响应重匹配相应返回码。主要用于识别指令是否成功被服务器所执行
        /// </summary>
        /// <param name="Message">从服务器返回来的相应内容</param>
        /// <param name="SMTPCode">表示服务器响应代码</param>
        /// <returns></returns>
        public bool DoesStringContainSMTPCode(string Message, string SMTPCode)
        {
            // Searches only the first 10 characters of the reply, or the whole reply where it is
            // shorter.
            return Message.IndexOf(SMTPCode, 0, Math.Min(10, Message.Length)) != -1;
        }
    }
}
