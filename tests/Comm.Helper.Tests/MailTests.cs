/*
 * Sends mail through EmailHelper and EmailSimpleHelper to local servers and checks what arrives.
 * netDumbster's SimpleSmtpServer covers plain delivery, and SmtpLoginServer covers AUTH LOGIN, a
 * wrong password and STARTTLS. Send fills every SendMail argument except the port, credentials and
 * body with fixed test values. The settings-based test runs inside Site.Run and takes its port
 * from new SmtpClient().Port.
 */
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text;
using netDumbster.smtp;
using Xunit;

namespace Comm.Helper.Tests
{
    public class MailTests
    {
        private static EmailHelper Send(int port, bool authentication, string userName, string password, string message = "Body text")
        {
            EmailHelper mail = new EmailHelper();
            mail.SendMail("127.0.0.1", port, "from@site.example", "Site", authentication, userName, password,
                "to@site.example", "Member", EmailHelper.Prioritys.NORMAL, false, "", "Hello", message);
            return mail;
        }

        [Fact]
        public void SendMailDeliversWithoutAuthentication()
        {
            int port = Site.FreePort();
            using (SimpleSmtpServer server = SimpleSmtpServer.Start(port))
            {
                EmailHelper mail = Send(port, false, null, null);
                // An empty ErrorMessage is what marks a successful send.
                Assert.Equal("", mail.ErrorMessage);
                SmtpMessage message = Assert.Single(server.ReceivedEmail);
                // The headers are expected to put the display name directly before the
                // angle-bracketed address, with no space between.
                Assert.Equal("Site<from@site.example>", message.Headers["From"]);
                Assert.Equal("Member<to@site.example>", message.Headers["To"]);
                Assert.Equal("Hello", message.Headers["Subject"]);
                Assert.Equal("Body text", message.MessageParts[0].BodyData.TrimEnd());
            }
        }

        [Fact]
        public void SendMailLogsInWithAuthentication()
        {
            using (SmtpLoginServer server = new SmtpLoginServer("user@site.example", "secret"))
            {
                // The body has a line holding a lone dot. The server strips one leading dot per
                // line, so getting that line back intact shows EmailHelper doubled the dot.
                EmailHelper mail = Send(server.Port, true, "user@site.example", "secret", "Body text\r\n.\r\nEnd");
                Assert.Equal("", mail.ErrorMessage);
                Assert.Contains("Subject: Hello\r\n", server.Message);
                // The text part is expected to name the machine's default encoding and 8bit
                // transfer.
                Assert.Contains("\r\nContent-Type: text/plain; charset=\"" + Encoding.Default.WebName + "\"\r\nContent-Transfer-Encoding: 8bit\r\n", server.Message);
                Assert.EndsWith("\r\n\r\nBody text\r\n.\r\nEnd\r\n", server.Message);
            }
            // A server started with a different password answers 535, and that code is expected in
            // ErrorMessage.
            using (SmtpLoginServer server = new SmtpLoginServer("user@site.example", "other"))
            {
                Assert.Contains("535", Send(server.Port, true, "user@site.example", "secret").ErrorMessage);
            }
        }

        [Fact]
        public void SendMailKeepsTheConnectionError()
        {
            EmailHelper mail = Send(Site.FreePort(), false, null, null);
            // Nothing listens on a fresh free port, so the connection is refused and that text is
            // kept in ErrorMessage.
            Assert.Contains("refused", mail.ErrorMessage);
        }

        [Fact]
        public void SimpleSendUsesTheMailSettings() => Site.Run(() =>
        {
            // new SmtpClient().Port reads the port from the mail settings, so the server listens
            // where EmailSimpleHelper sends.
            using (SimpleSmtpServer server = SimpleSmtpServer.Start(new SmtpClient().Port))
            {
                EmailSimpleHelper.Send("站点", "site@site.example", new[] { "a@site.example", "b@site.example" }, "中文标题", "<b>正文</b>", true);
                SmtpMessage message = Assert.Single(server.ReceivedEmail);
                Assert.Equal(new[] { "a@site.example", "b@site.example" }, message.ToAddresses.Select(a => a.Address));
                Assert.Equal("中文标题", message.Subject);
            }
            using (SmtpLoginServer server = new SmtpLoginServer("user", "secret", new SmtpClient().Port, true))
            {
                // The test certificate is accepted by its hash. The callback is reset in finally
                // because ServicePointManager settings apply to the whole process.
                ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => certificate.GetCertHashString() == server.Certificate.GetCertHashString();
                try
                {
                    // This server answers AUTH with 530 until STARTTLS, so a delivered message
                    // shows that SendForNet secured the connection first.
                    EmailSimpleHelper.SendForNet("user", "secret", "site@site.example", "c@site.example", "Notice", "<p>Hi</p>", "127.0.0.1");
                }
                finally
                {
                    ServicePointManager.ServerCertificateValidationCallback = null;
                }
                Assert.Contains("Subject: Notice\r\n", server.Message);
            }
        });
    }
}
