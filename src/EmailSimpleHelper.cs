using System;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;

namespace Comm.Helper
{
    /// <summary>
    /// Sends mail through System.Net.Mail. Errors surface as exceptions; a malformed address throws
    /// FormatException while the message is being built.
    /// </summary>
    public class EmailSimpleHelper
    {
        /// <summary>
        /// 发送邮件
        /// </summary>
        /// <param name="FromUserName">发件人请写，可空</param>
        /// <param name="FromEmail">发件人邮箱地址</param>
        /// <param name="ToEmail">邮件收件人地址</param>
        /// <param name="MailTitle">邮件标题</param>
        /// <param name="MailBody">邮件内容</param>
        public static void Send(string FromUserName, string FromEmail, string ToEmail,
            string MailTitle, string MailBody, bool isHTML)
        {
            string[] ToEmails = { ToEmail };
            Send(FromUserName, FromEmail, ToEmails, MailTitle, MailBody, isHTML);
        }


        public static void Send(string FromUserName, string FromEmail, string[] ToEmails,
            string MailTitle, string MailBody, bool isHTML)
        {
            using (MailMessage message = new MailMessage())
            {
                foreach (string ToEmail in ToEmails)
                {
                    message.To.Add(new MailAddress(ToEmail));//收件人
                }

                message.From = new MailAddress(FromEmail, FromUserName);//发件人
                message.Subject = MailTitle;//邮件标题
                message.SubjectEncoding = Encoding.UTF8;//邮件标题编码
                message.Body = MailBody;//邮件内容
                message.BodyEncoding = Encoding.UTF8;//邮件内容编码
                message.IsBodyHtml = isHTML;//是否是HTML邮件

                // With no arguments, SmtpClient takes its host, port and credentials from the
                // system.net/mailSettings section of the application configuration.
                using (SmtpClient client = new SmtpClient())
                {
                    client.Send(message);
                }
            }
        }

        /// <summary>
        /// 支持窗口系统以及控制台外部调用
        /// </summary>
        /// <param name="userName">登陆stmp服务器的用户名</param>
        /// <param name="password">登陆stmp服务器的密码</param>
        /// <param name="From">发件人地址</param>
        /// <param name="mailTo">收件人地址</param>
        /// <param name="subject">标题</param>
        /// <param name="body">内容</param>
        /// <param name="smtpServerName">跟发送与接受人对应的stmp服务器地址如   smtp.gmail.com</param>
        public static void SendForNet(string userName, string password, string From, string mailTo, String subject, string body, String smtpServerName)
        {
            // The body is always sent as HTML. The client uses the default port 25 and secures
            // the connection (STARTTLS) before it logs in.
            MailAddress from = new MailAddress(From);
            MailAddress to = new MailAddress(mailTo);
            using (MailMessage message = new MailMessage(from, to))
            {
                message.Subject = subject;
                message.Body = body;
                message.IsBodyHtml = true;

                using (SmtpClient client = new SmtpClient(smtpServerName))
                {
                    client.EnableSsl = true;
                    client.Credentials = new System.Net.NetworkCredential(userName, password);

                    client.Send(message);
                }
            }
        }
    }
}
