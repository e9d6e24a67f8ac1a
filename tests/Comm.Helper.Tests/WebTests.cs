/*
 * Asserts the exact markup the alert helpers write to the response, and tests the member sign-in
 * cookie through issue, reading and logout. It also checks that the cookie classes survive a JSON
 * round trip. Web tests run in the shared site so that the forms settings and cookie domain come
 * from its web.config.
 */
using System;
using System.IO;
using System.Security.Principal;
using System.Web;
using System.Web.Security;
using Xunit;

namespace Comm.Helper.Tests
{
    public class WebTests
    {
        /// <summary>
        /// Holds Chinese text, a double quote and angle brackets, so that both JavaScript escaping
        /// and HTML encoding are exercised.
        /// </summary>
        private const string Message = "保存成功 \"A\" <b>";

        /// <summary>
        /// With an icon, the text written earlier is gone: the script, showFault mapped to icon
        /// 'error', the JS-encoded URL and a noscript fallback are all that is left.
        /// </summary>
        [Fact]
        public void AlertAndRedirectReplacesTheResponseWithTheIconTemplate() => Site.Run(() =>
        {
            StringWriter output = Site.Request();
            HttpContext.Current.Response.Write("page before");
            JsCommHelper.AlertAndRedirect(Message, "/list.aspx?id='1'", EnumAlertIconType.showFault);
            HttpContext.Current.Response.Flush();
            Assert.Equal("<script language=\"javascript\">parent.Comm.Success(\"" + HttpUtility.JavaScriptStringEncode(Message)
                + "\",{icon: 'error',closeFn:true});window.location.replace('" + HttpUtility.JavaScriptStringEncode("/list.aspx?id='1'") + "');</script>"
                + "\r\n\r\n<noscript>" + HttpUtility.HtmlEncode(Message) + "</noscript>", output.ToString());
        });

        [Fact]
        public void PlainAlertAndRefresh() => Site.Run(() =>
        {
            StringWriter output = Site.Request();
            // Uses single quotes around the message and reloads by assigning self.location.href to
            // itself.
            JsCommHelper.AlertAndRefresh(Message);
            HttpContext.Current.Response.Flush();
            Assert.Equal("<script language=\"javascript\">parent.Comm.Alert('" + HttpUtility.JavaScriptStringEncode(Message)
                + "');self.location.href=self.location.href;</script>\r\n\r\n<noscript>" + HttpUtility.HtmlEncode(Message) + "</noscript>", output.ToString());
        });

        /// <summary>
        /// Without an icon, the earlier text stays and the script is appended, with an unquoted
        /// language attribute, an unencoded URL and no noscript.
        /// </summary>
        [Fact]
        public void AlertAndRedirectWithoutIconAppends() => Site.Run(() =>
        {
            StringWriter output = Site.Request();
            HttpContext.Current.Response.Write("page before");
            JsCommHelper.AlertAndRedirect(Message, "/list.aspx");
            HttpContext.Current.Response.Flush();
            Assert.Equal("page before<script language=javascript>parent.Comm.Alert('" + HttpUtility.JavaScriptStringEncode(Message)
                + "');window.location.replace('/list.aspx')</script>", output.ToString());
        });

        [Fact]
        public void MemberSignInCookieCarriesTheUserData() => Site.Run(() =>
        {
            Site.Request();
            // Issues the forms cookie named in web.config, scoped to its domain and expiring about
            // one day from now.
            WebHelpers.SetUserLoginCookie("zhang", new PassportCookie { AccountName = "张三", Logins = 3 }.ToJson());
            HttpCookie cookie = HttpContext.Current.Response.Cookies[FormsAuthentication.FormsCookieName];
            Assert.Equal("PassportAuth", cookie.Name);
            Assert.Equal("site.example", cookie.Domain);
            Assert.InRange(cookie.Expires, DateTime.Now.AddHours(23), DateTime.Now.AddDays(1));

            Site.Request("PassportAuth=" + cookie.Value);
            // The cookie alone is not enough: until HttpContext.Current.User holds a
            // FormsIdentity, no user comes back, so the next line builds one from the decrypted
            // ticket.
            Assert.Null(WebHelpers.CurrLoginUserInfo());
            HttpContext.Current.User = new GenericPrincipal(new FormsIdentity(FormsAuthentication.Decrypt(cookie.Value)), new string[0]);
            PassportCookie user = WebHelpers.CurrLoginUserInfo();
            Assert.Equal("张三", user.AccountName);
            Assert.Equal(3, user.Logins);

            // Logout re-issues PassportAuth with the same domain and an expiry 1 to 3 days in the
            // past.
            WebHelpers.UserLogOut();
            Assert.InRange(HttpContext.Current.Response.Cookies["PassportAuth"].Expires, DateTime.Now.AddDays(-3), DateTime.Now.AddDays(-1));
            Assert.Equal("site.example", HttpContext.Current.Response.Cookies["PassportAuth"].Domain);
        });

        /// <summary>
        /// Round-trips a cookie class through JSON: unset nullable members come back null, an unset
        /// EntID comes back as Guid.Empty, and a local-kind time compares equal.
        /// </summary>
        [Fact]
        public void CookieClassesComeBackThroughJson()
        {
            SERPUserInfoCookie user = new SERPUserInfoCookie { UserID = Guid.NewGuid(), TrueName = "张三", OfficeID = 5, LastLoginTime = new DateTime(2026, 12, 1, 8, 30, 0, DateTimeKind.Local) };
            SERPUserInfoCookie back = user.ToJson().JsonToObject<SERPUserInfoCookie>(typeof(SERPUserInfoCookie));
            Assert.Equal(user.UserID, back.UserID);
            Assert.Equal("张三", back.TrueName);
            Assert.Null(back.DepartmentID);
            Assert.Equal(5, back.OfficeID);
            Assert.Equal(user.LastLoginTime, back.LastLoginTime);
            Assert.Null(back.Logins);
            Assert.Equal(Guid.Empty, back.EntID);

            // Input that is not JSON raises a plain Exception whose message carries a fixed
            // prefix.
            Exception error = Assert.Throws<Exception>(() => "not json".JsonToObject<SERPUserInfoCookie>(typeof(SERPUserInfoCookie)));
            Assert.StartsWith("反序列化失败", error.Message);
            // Only the first letter is changed.
            Assert.Equal("Steel", "steel".FirstToUpper());
        }
    }
}
