/*
 * Sends one mail message by speaking SMTP directly over a TCP socket through SMTPClient, and
 * reports the outcome through two text properties instead of a return value. SendMail connects and
 * checks the 220 greeting. It then builds the whole command sequence in an array up front: HELO,
 * the optional AUTH LOGIN exchange, MAIL FROM, RCPT TO, DATA, the headers and body ending in the
 * dot line, and QUIT. Next it sends the commands one at a time, reading one reply after each and
 * testing it against a list of accepted codes. Accepted replies are gathered in ServerResponse,
 * and the first rejected reply or any caught exception goes to ErrorMessage.
 */
using System;
using System.Net.Sockets;
using System.Web;
using System.Text;

namespace Comm.Helper
{
    public class EmailHelper
    {
        //声明自定义变量
        private string strResponse;			//服务器返回值
        /// <summary>
        /// Holds the reason for a failure: SendMail assigns it when a step is rejected and appends
        /// exception text to it, so on a fresh instance an empty value after the call means no step
        /// failed.
        /// </summary>
        private string strErrMessage = null;		//错误信息

        /// <summary>
        /// 邮件优先级
        /// </summary>
        public enum Prioritys
        {
            //高
            HIGH = 1,
            //一般
            NORMAL = 3,
            //低
            LOW = 5,
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public EmailHelper()
        {
            // Both fields start empty here. ServerResponse is only ever appended to after this, so
            // calls on one instance add to the same text.
            strErrMessage = "";
            strResponse = "";
        }

        /// <summary>
        /// Read after SendMail returns to tell success from failure, since SendMail returns nothing
        /// and catches exceptions from its own steps.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return strErrMessage;
            }
        }

        /// <summary>
        /// Holds the greeting followed by each accepted command reply, each of those replies
        /// followed by "&lt;br&gt;".
        /// </summary>
        public string ServerResponse
        {
            get
            {
                return strResponse;
            }
        }

        /// <summary>
        /// base64编码
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        private string Encode(string Data)
        {
            // Used for the AUTH LOGIN user name and password, which are sent as base64 lines; the
            // bytes come from Encoding.Default, the same encoding SMTPClient uses to write
            // commands.
            byte[] bytData = System.Text.Encoding.Default.GetBytes(Data);
            return Convert.ToBase64String(bytData);
        }

        /// <summary>
        /// base64解码
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        private string Decode(string Data)
        {
            byte[] bytData = Convert.FromBase64String(Data);
            return System.Text.Encoding.Default.GetString(bytData);
        }

        /// <summary>
        /// 发送邮件
        /// </summary>
        /// <param name="SmtpHost">邮件服务器地址</param>
        /// <param name="Port">端口。一般为25</param>
        /// <param name="From">发件人邮箱地址</param>
        /// <param name="DisplayFromName">发件人真实姓名</param>
        /// <param name="Authentication">是否smtp验证</param>
        /// <param name="UserName">用户名</param>
        /// <param name="Password">密码</param>
        /// <param name="To">收件人邮箱地址</param>
        /// <param name="DisplayToName">收件人真实姓名</param>
        /// <param name="Priority">邮件级别</param>
        /// <param name="Html">是否是html类型的邮件，内容是否带有html标记</param>
        /// <param name="Base">相对了路径</param>
        /// <param name="Subject">邮件标题</param>
        /// <param name="Message">邮件信息</param>
        public void SendMail(string SmtpHost, int Port, string From, string DisplayFromName,
            bool Authentication, string UserName, string Password, string To, string DisplayToName,
            Prioritys Priority, bool Html, string Base, string Subject, string Message)
        {
            // Declared outside the try so the finally block can close it after a return or an
            // exception.
            SMTPClient client = null;
            try
            {
                //判断用何种方式发送，是否用smtp验证
                client = new SMTPClient();
                //连接邮件服务器
                client.Connect(SmtpHost, Port);
                //判断是否连接成功
                bool bConnected = client.isConnected();
                // Both early returns leave only ErrorMessage set.
                if (!bConnected)
                {
                    strErrMessage = "Smtp服务器连接失败...";
                    return;
                }
                // A server sends its greeting unasked once the connection opens. It must be read
                // before the first command so that each later read pairs with the command it
                // answers.
                string strResponse1 = client.GetServerResponse();
                //返回码为220则连接成功
                if (client.DoesStringContainSMTPCode(strResponse1, "220"))
                {
                    strResponse += strResponse1;
                }
                else
                {
                    strErrMessage = "连接失败" + strResponse1;
                    return;
                }
                //初始化参数
                string[] Commands;
                // i first holds the command count. HELO, MAIL FROM, RCPT TO, DATA, message and
                // QUIT make 6, and the three AUTH LOGIN lines raise it to 9; the array must be
                // filled exactly, since the send loop walks all of it.
                int i = 0;
                int iCommand = 0;
                if (Authentication)
                {
                    i = 9;
                }
                else
                {
                    i = 6;
                }
                Commands = new string[i];
                // A reply is accepted if it holds any one of these codes, whatever command it
                // answers: 250 for HELO, MAIL and RCPT, 334 for AUTH LOGIN and the user name, 235
                // for the password, 354 for DATA and 221 for QUIT.
                string[] rstrExpectedCodes = { "220", "250", "251", "354", "221", "334", "235" };
                string strCommand;

                strCommand = "";
                strCommand = "HELO " + SmtpHost;
                strCommand += "\r\n";
                Commands[iCommand] = strCommand;
                iCommand++;

                if (Authentication)
                {
                    //验证身份
                    strCommand = "";
                    // After AUTH LOGIN the user name and password go as two separate lines, each
                    // answered by its own reply.
                    strCommand = "AUTH LOGIN" + "\r\n";
                    Commands[iCommand] = strCommand;
                    iCommand++;

                    strCommand = "";
                    strCommand = Encode(UserName) + "\r\n";
                    Commands[iCommand] = strCommand;
                    iCommand++;

                    strCommand = "";
                    strCommand = Encode(Password) + "\r\n";
                    Commands[iCommand] = strCommand;
                    iCommand++;
                }
                strCommand = "";
                strCommand = "MAIL FROM: " + "<" + From + ">" + " AUTH=" + From;
                strCommand += "\r\n";
                Commands[iCommand] = strCommand;
                iCommand++;

                strCommand = "";
                strCommand = "RCPT TO: " + "<" + To + ">";
                strCommand += "\r\n";
                Commands[iCommand] = strCommand;
                iCommand++;

                strCommand = "";
                strCommand = "DATA" + "\r\n";
                Commands[iCommand] = strCommand;
                iCommand++;

                //邮件内容
                strCommand = "";
                // From here to the dot line the text is one array entry, written in a single send
                // after DATA is accepted. The headers come first, and the blank line after
                // Content-Base marks where the body starts.
                strCommand = "From: " + DisplayFromName + "<" + From + ">";
                strCommand += "\r\n";
                strCommand += "To: ";
                strCommand += DisplayToName + "<" + To + ">";
                strCommand += "\r\n";
                strCommand += "Subject: ";
                strCommand += Subject;
                strCommand += "\r\n";
                strCommand += "MIME-Version: 1.0";
                strCommand += "\r\n";

                // X-Priority takes the number (HIGH is 1), X-MSMail-Priority the name.
                strCommand += "X-Priority: " + (int)Priority;
                strCommand += "\r\n";
                strCommand += "X-MSMail-Priority: " + Priority;
                strCommand += "\r\n";
                if (Html)
                {
                    strCommand += "Content-Type: text/html;";
                }
                else
                {
                    strCommand += "Content-Type: text/plain;";
                }
                strCommand += " ";
                // The body is sent in the ANSI code page through SendCommandToServer, so the
                // charset parameter names that code page, and the text goes as 8bit.
                strCommand += "charset=\"" + Encoding.Default.WebName + "\"";
                strCommand += "\r\n";
                strCommand += "Content-Transfer-Encoding: 8bit";
                strCommand += "\r\n";
                strCommand += "Content-Base: " + "\"" + Base + "\"";
                strCommand += "\r\n\r\n";
                //邮件正文
                strCommand += Message;
                // A line that starts with "." gets a second "." so that only the lone "." below
                // ends the DATA section.
                strCommand = strCommand.Replace("\n.", "\n..");
                // CRLF, a lone dot and CRLF end the DATA section. Because the body follows the
                // blank header line, a dot at the very start of Message comes after "\n" and is
                // doubled as well.
                strCommand += "\r\n" + "." + "\r\n";
                Commands[iCommand] = strCommand;
                iCommand++;

                //退出
                strCommand = "";
                // QUIT goes through the same loop, and its 221 reply is in the accepted list, so a
                // run with no rejected reply ends with ErrorMessage unchanged.
                strCommand += "QUIT" + "\r\n";
                Commands[iCommand] = strCommand;
                iCommand++;

                // Sends each prepared command in order and reads exactly one reply after it; i and
                // iCommand are reused here as loop counters, so their earlier values no longer
                // matter.
                for (i = 0; i < Commands.Length; i++)
                {
                    //连接成功，匹配将要发送的信息
                    client.SendCommandToServer(Commands[i]);
                    strResponse1 = client.GetServerResponse();
                    // The failure branch sits inside this loop and runs only on the last pass,
                    // after all seven accepted codes have missed.
                    for (iCommand = 0; iCommand < rstrExpectedCodes.Length; iCommand++)
                    {
                        if (client.DoesStringContainSMTPCode(strResponse1, rstrExpectedCodes[iCommand]))
                        {
                            strResponse += strResponse1;
                            strResponse += "<br>";
                            break;
                        }
                        // When no code in the list matches, the message is chosen from the codes
                        // below, and sending stops before QUIT. A code not listed, or no reply, gives
                        // "发送失败" with the server's reply.
                        if (iCommand == rstrExpectedCodes.Length - 1)
                        {
                            // The codes are tested in this order, and the first one found within
                            // the first ten characters of the reply picks the message.
                            if (client.DoesStringContainSMTPCode(strResponse1, "500"))
                            {
                                strErrMessage = "邮箱地址错误";
                            }
                            else if (client.DoesStringContainSMTPCode(strResponse1, "501"))
                            {
                                strErrMessage = "参数格式错误";
                            }
                            else if (client.DoesStringContainSMTPCode(strResponse1, "502"))
                            {
                                strErrMessage = "命令不可实现";
                            }
                            else if (client.DoesStringContainSMTPCode(strResponse1, "503"))
                            {
                                strErrMessage = "服务器需要SMTP验证";
                            }
                            else if (client.DoesStringContainSMTPCode(strResponse1, "504"))
                            {
                                strErrMessage = "命令参数不可实现";
                            }
                            else if (client.DoesStringContainSMTPCode(strResponse1, "421"))
                            {
                                strErrMessage = "服务未就绪，关闭传输信道";
                            }
                            else if (client.DoesStringContainSMTPCode(strResponse1, "450"))
                            {
                                strErrMessage = "要求的邮件操作未完成，邮箱不可用（例如，邮箱忙）";
                            }
                            else if (client.DoesStringContainSMTPCode(strResponse1, "550"))
                            {
                                strErrMessage = "要求的邮件操作未完成，邮箱不可用（例如，邮箱未找到，或不可访问）";
                            }
                            else if (client.DoesStringContainSMTPCode(strResponse1, "451"))
                            {
                                strErrMessage = "放弃要求的操作；处理过程中出错";
                            }
                            else if (client.DoesStringContainSMTPCode(strResponse1, "551"))
                            {
                                strErrMessage = "用户非本地，请尝试<forward-path>";
                            }
                            else if (client.DoesStringContainSMTPCode(strResponse1, "452"))
                            {
                                strErrMessage = "系统存储不足，要求的操作未执行";
                            }
                            else if (client.DoesStringContainSMTPCode(strResponse1, "552"))
                            {
                                strErrMessage = "过量的存储分配，要求的操作未执行";
                            }
                            else if (client.DoesStringContainSMTPCode(strResponse1, "553"))
                            {
                                strErrMessage = "邮箱名不可用，要求的操作未执行（例如邮箱格式错误）";
                            }
                            else if (client.DoesStringContainSMTPCode(strResponse1, "432"))
                            {
                                strErrMessage = "需要一个密码转换";
                            }
                            else if (client.DoesStringContainSMTPCode(strResponse1, "534"))
                            {
                                strErrMessage = "认证机制过于简单";
                            }
                            else if (client.DoesStringContainSMTPCode(strResponse1, "538"))
                            {
                                strErrMessage = "当前请求的认证机制需要加密";
                            }
                            else if (client.DoesStringContainSMTPCode(strResponse1, "454"))
                            {
                                strErrMessage = "临时认证失败";
                            }
                            else if (client.DoesStringContainSMTPCode(strResponse1, "530"))
                            {
                                strErrMessage = "需要认证";
                            }
                            else
                            {
                                strErrMessage = "发送失败" + strResponse1;
                            }
                            // The finally block still closes the connection after this return.
                            return;
                        }
                    }
                }
            }
            catch (SocketException e)
            {
                // Connect and stream errors land here; the exception message and stack trace are
                // appended to any text already held, not substituted for it.
                strErrMessage = strErrMessage + e.Message + " " + e.StackTrace;
            }
            catch (Exception ex)
            {
                // Any other exception is kept as text the same way, so exceptions from the try
                // block do not reach the caller.
                strErrMessage = strErrMessage + ex.Message + " " + ex.StackTrace;
            }
            finally
            {
                // client is null only when the SMTPClient constructor itself threw.
                if (client != null) client.Close();
            }
        }
    }
}
