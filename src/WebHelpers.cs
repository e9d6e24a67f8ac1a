/*
 * Keeps login state for three back ends through HttpContext.Current. Site members use a
 * forms-authentication ticket whose user data holds JSON. The steel back end and the admin back
 * end each use two plain cookies: a '|'-separated flag cookie that the IsAuthenticated properties
 * check, and a JSON cookie that is read only after that check passes. Domain settings are static
 * fields loaded from app settings.
 */
using System;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.Configuration;

using System.Security.Cryptography;
using System.Security.Principal;

using System.Data.SqlClient;
using System.Configuration;

using System.IO;

using System.ServiceModel.Web;

namespace Comm.Helper
{
    public class WebHelpers
    {
        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="name"></param>
        /// <param name="userData"></param>
        public static void SetUserLoginCookie(string name, string userData)
        {

            // The ticket is version 1 and lasts one day. Its userData string is the JSON that
            // CurrLoginUserInfo later turns back into a PassportCookie.
            FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(1, name, DateTime.Now, DateTime.Now.AddDays(1), false, userData);
            string cookieValue = FormsAuthentication.Encrypt(ticket);
            HttpCookie cookie = new HttpCookie(FormsAuthentication.FormsCookieName);
            cookie.Domain = FormsAuthentication.CookieDomain;
            // The cookie's expiry matches the ticket's, so the browser keeps the cookie for the
            // same day.
            cookie.Expires = DateTime.Now.AddDays(1);
            cookie.Value = cookieValue;
            HttpContext.Current.Response.Cookies.Add(cookie);
        }
        /// <summary>
        /// These static fields are read once, when the class is first used. A missing key leaves
        /// the field null.
        /// </summary>
        public static  String DomainWww = System.Web.Configuration.WebConfigurationManager.AppSettings["DomainWww"];
        public static string DomainFile = System.Web.Configuration.WebConfigurationManager.AppSettings["DomainFile"];
        //钢材系统图片路径
        public static string Domainsteel = System.Web.Configuration.WebConfigurationManager.AppSettings["Domainsteel"];

        
        /// <summary>
        /// 会员退出系统
        /// </summary>
        /// <returns></returns>
        public static void UserLogOut()
        {
            FormsAuthentication.SignOut();

            // The request's auth cookie is sent back with a past expiry so the browser drops it.
            // Path and domain come from the forms settings so the response targets the same cookie
            // the browser holds.
            HttpCookie cookie = HttpContext.Current.Request.Cookies[FormsAuthentication.FormsCookieName];
            if (null != cookie)
            {
                cookie.Path = FormsAuthentication.FormsCookiePath;
                cookie.Expires = DateTime.Now.AddDays(-2);
                cookie.Domain = FormsAuthentication.CookieDomain;
                HttpContext.Current.Response.Cookies.Set(cookie);
            }
        }

        public static PassportCookie CurrLoginUserInfo()
        {
            PassportCookie userIdCookie = null;
            // Returns null when there is no authenticated user. The cast assumes the identity
            // comes from forms authentication.
            if (HttpContext.Current.User != null && HttpContext.Current.User.Identity.IsAuthenticated)
            {
                System.Web.Security.FormsIdentity id = (System.Web.Security.FormsIdentity)HttpContext.Current.User.Identity;
                userIdCookie = id.Ticket.UserData.JsonToObject<PassportCookie>(typeof(PassportCookie));
            }
            return userIdCookie;
        }
        #region 钢材系统

        /// <summary>
        /// 钢材后台 (获取管理员身份)
        /// </summary>
        /// <returns></returns>
        public static SERPUserInfoCookie CurrLoginSERPAdminInfo()
        {
            SERPUserInfoCookie idCookie = null;
            // Returns null unless the flag cookie says the user is logged in and the JSON cookie
            // is non-empty.
            if (SERPIsAuthenticated)
            {
                
                if (!string.IsNullOrEmpty(CookieHelper.GetCookie("SteelSERPCookie")))
                {
                    idCookie = CookieHelper.GetCookie("SteelSERPCookie").JsonToObject<SERPUserInfoCookie>(typeof(SERPUserInfoCookie));
                }
            }
            return idCookie;
        }
        /// <summary>
        /// 钢材后台(是否已经登录)
        /// </summary>
        public static bool SERPIsAuthenticated
        {
            get
            {
                string strCookie = CookieHelper.GetCookie("SteelSERP");
                if (string.IsNullOrEmpty(strCookie)) return false;
                // The third '|' field of the flag cookie decides the result, compared
                // case-insensitively: "x|y|true" gives true. A value with fewer than three fields
                // throws IndexOutOfRangeException.
                return string.Compare(strCookie.Split('|')[2].ToUpper(), "TRUE") == 0;
            }
        }

        public static void SERPUserLogOut()
        {
            // This only redirects to the admin login URL. Unlike AdminLogOut, it deletes no
            // cookies.
            HttpContext.Current.Response.Redirect(WebConfigurationManager.AppSettings["AdminLoginUrl"]);
        }
        #endregion
        #region 中小钢 管理后台
        /// <summary>
        /// 获取后台登录信息
        /// </summary>
        /// <returns></returns>
        public static WebHelper.AdminCookie CurrLoginAdminInfo()
        {
            WebHelper.AdminCookie adminCookie = null;
            // Follows the same pattern as the steel back end, using the "adminBriveTra" flag
            // cookie and the "adminBriveTraCookie" JSON cookie.
            if (IsAuthenticated)
            {
                if (!string.IsNullOrEmpty(CookieHelper.GetCookie("adminBriveTraCookie")))
                    adminCookie = CookieHelper.GetCookie("adminBriveTraCookie").JsonToObject<WebHelper.AdminCookie>(typeof(WebHelper.AdminCookie));
            }
            return adminCookie;
        }
        /// <summary>
        /// 是否已经登录
        /// </summary>
        public static bool IsAuthenticated
        {
            get
            {
                string strCookie = CookieHelper.GetCookie("adminBriveTra");
                if (string.IsNullOrEmpty(strCookie)) return false;
                // The flag cookie uses the same format as the steel one: its third '|' field must
                // be "TRUE" in any case.
                return string.Compare(strCookie.Split('|')[2].ToUpper(), "TRUE") == 0;
            }
        }

        /// <summary>
        /// 安全退出
        /// </summary>
        public static void AdminLogOut()
        {
            //退出
            CookieHelper.DelCookie("adminBriveTra");
            CookieHelper.DelCookie("adminBriveTraCookie");
            // Both cookies are deleted before the redirect, because Redirect with a URL alone ends
            // the response.
            HttpContext.Current.Response.Redirect(WebConfigurationManager.AppSettings["AdminLoginUrl"]);
        }
        #endregion
    }
}
