using System;
using System.Web;

namespace Comm.Helper
{
    /// <summary>
    /// Cookie 操作类
    /// </summary>
    public static class CookieHelper
    {
        /// <summary>
        /// 获取当前请求中指定名称的 Cookie 值（URL 解码后），没有该 Cookie 时返回 null
        /// </summary>
        public static string GetCookie(string name)
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies[name];
            return cookie == null ? null : HttpUtility.UrlDecode(cookie.Value);
        }

        /// <summary>
        /// 删除 Cookie：向响应写入一个已过期的同名 Cookie
        /// </summary>
        public static void DelCookie(string name)
        {
            HttpCookie cookie = new HttpCookie(name);
            cookie.Expires = DateTime.Now.AddDays(-1);
            HttpContext.Current.Response.Cookies.Add(cookie);
        }
    }
}
