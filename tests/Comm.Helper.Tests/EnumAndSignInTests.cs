/*
 * Checks EnumBase.GetDescription against shipped enum classes and against a local class with two
 * culture labels. It also checks the admin and SERP sign-in helpers of WebHelpers against cookies.
 * Each web test runs inside Site.Run and builds its request with Site.Request from a cookie string
 * before reading HttpContext.Current.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Web;
using Comm.Helper.Enum;
using Comm.Helper.WebHelper;
using Xunit;

namespace Comm.Helper.Tests
{
    public class EnumAndSignInTests
    {
        /// <summary>
        /// One neutral label and one en-US label sit on the same code, so the culture test can
        /// switch between them.
        /// </summary>
        private class Labels : EnumBase
        {
            [Enum("默认")]
            [Enum("English", "en-US")]
            public const int One = 1;
        }

        [Fact]
        public void GetDescriptionGivesTheLabelOfACode()
        {
            Assert.Equal("交易成功", EnumBase.GetDescription(typeof(EnumDeliveryState), EnumDeliveryState.Success));
            Assert.Equal("Alert(\"{0}\");", EnumBase.GetDescription(typeof(EnumAlertIconType), EnumAlertIconType.Alert));
            // The test expects an empty string for code 0, which is what GetDescription gives when
            // no constant or no suitable label matches.
            Assert.Equal(string.Empty, EnumBase.GetDescription(typeof(EnumSellPaymentReceiveTerm), 0));
        }

        [Fact]
        public void GetDescriptionPrefersTheCurrentUICulture()
        {
            // The UI culture belongs to the thread and later tests on this thread would see it, so
            // it is restored in finally.
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                Assert.Equal("English", EnumBase.GetDescription(typeof(Labels), Labels.One));
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CN");
                // zh-CN has no label of its own, so the neutral one is the fallback.
                Assert.Equal("默认", EnumBase.GetDescription(typeof(Labels), Labels.One));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void AdminSignInStateComesFromItsCookies() => Site.Run(() =>
        {
            // The JSON is URL-encoded so its characters survive inside a cookie value;
            // CookieHelper.GetCookie decodes such values.
            string json = HttpUtility.UrlEncode(new AdminCookie { ManagerID = 7, AccountName = "管理员", RoleID = 2 }.ToJson());
            // The third pipe-separated part of adminBriveTra is expected to decide
            // IsAuthenticated: true signs in, while false does not, even when the info cookie is
            // present.
            Site.Request("adminBriveTra=1|admin|true; adminBriveTraCookie=" + json);
            Assert.True(WebHelpers.IsAuthenticated);
            AdminCookie admin = WebHelpers.CurrLoginAdminInfo();
            Assert.Equal(7, admin.ManagerID);
            Assert.Equal("管理员", admin.AccountName);
            Assert.Equal(2, admin.RoleID);

            Site.Request("adminBriveTra=1|admin|false; adminBriveTraCookie=" + json);
            Assert.False(WebHelpers.IsAuthenticated);
            Assert.Null(WebHelpers.CurrLoginAdminInfo());
            // With no cookies at all, both the flag and the admin info are expected to be absent.
            Site.Request();
            Assert.False(WebHelpers.IsAuthenticated);
            Assert.Null(WebHelpers.CurrLoginAdminInfo());
        });

        [Fact]
        public void AdminLogOutExpiresBothCookiesAndRedirects() => Site.Run(() =>
        {
            // Both cookies are expected to come back expired, even though only adminBriveTra was
            // sent.
            Site.Request("adminBriveTra=1|admin|true");
            WebHelpers.AdminLogOut();
            HttpResponse response = HttpContext.Current.Response;
            foreach (string name in new[] { "adminBriveTra", "adminBriveTraCookie" })
            {
                // The window from two days back to now accepts an Expires value set one day in the
                // past, as CookieHelper.DelCookie writes it.
                Assert.InRange(response.Cookies[name].Expires, DateTime.Now.AddDays(-2), DateTime.Now);
            }
            Assert.Equal("/admin/login.aspx", response.RedirectLocation);
        });

        [Fact]
        public void SERPSignInStateComesFromItsCookies() => Site.Run(() =>
        {
            Guid id = Guid.NewGuid();
            string json = HttpUtility.UrlEncode(new SERPUserInfoCookie { UserID = id, UserName = "张三" }.ToJson());
            // Upper-case TRUE is expected to count as signed in, so the flag must be compared
            // without regard to case.
            Site.Request("SteelSERP=1|zhang|TRUE; SteelSERPCookie=" + json);
            Assert.True(WebHelpers.SERPIsAuthenticated);
            Assert.Equal(id, WebHelpers.CurrLoginSERPAdminInfo().UserID);
            Assert.Equal("张三", WebHelpers.CurrLoginSERPAdminInfo().UserName);

            Site.Request("SteelSERP=1|zhang|false; SteelSERPCookie=" + json);
            Assert.False(WebHelpers.SERPIsAuthenticated);
            Assert.Null(WebHelpers.CurrLoginSERPAdminInfo());
            // SERP log-out is expected to redirect to the same admin login page.
            WebHelpers.SERPUserLogOut();
            Assert.Equal("/admin/login.aspx", HttpContext.Current.Response.RedirectLocation);
        });
    }
}
