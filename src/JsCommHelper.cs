/*
 * Writes JavaScript into the current ASP.NET response, so that a server-side handler can show an
 * alert or dialog in the browser and then reload, go back, close or redirect. Every public method
 * except the two-argument AlertAndRedirect follows the same sequence. Header clears the buffered
 * output and opens a script element, the method writes one script body, and Footer closes the
 * element, adds a noscript fallback and ends the response. Message and URL text is
 * JavaScript-string-encoded before it goes inside quoted literals, but closeFn and yesFn fragments
 * are inserted exactly as given. The scripts call members of the parent window, such as Comm,
 * Main, art and JqueryDialog, so those members must exist there.
 */
using System.Web;

using Comm.Helper.Enum;

namespace Comm.Helper
{
    public static class JsCommHelper
    {
        private static void Header()
        {
            // Clearing first discards any page markup that is still buffered, so the response
            // carries only this script. Output that has already been flushed to the client cannot
            // be taken back.
            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.Write("<script language=\"javascript\">");
        }
        /// <summary>
        /// Must come after Header and a script body. This is the step that stops the request, so a
        /// caller writes nothing after it.
        /// </summary>
        private static void Footer(string sMessage)
        {

            HttpContext.Current.Response.Write("</script>");
            NoScript(sMessage);
            // Response.End stops the request at this point, so caller code after any JsCommHelper
            // call does not run. In ASP.NET it does this by raising ThreadAbortException, which a
            // surrounding catch-all block will also see.
            HttpContext.Current.Response.End();
        }

        private static void NoScript(string sMessage)
        {
            // Refresh, ExecJs and the Dialog methods pass null here, so their noscript block shows
            // this fixed text instead of being empty.
            if (string.IsNullOrEmpty(sMessage))
            {
                sMessage = "Javascript Error...";
            }
            HttpContext.Current.Response.Write("\r\n\r\n");
            HttpContext.Current.Response.Write("<noscript>");
            // This is HTML-encoded rather than JavaScript-encoded, because the text lands in
            // markup outside the script element.
            HttpContext.Current.Response.Write(HttpUtility.HtmlEncode(sMessage));
            HttpContext.Current.Response.Write("</noscript>");
        }

        public static void Refresh()
        {
            Header();
            // Assigning the location to itself makes the browser load the current address again.
            HttpContext.Current.Response.Write("self.location.href=self.location.href;");
            Footer(null);
        }

        public static void AlertAndRefresh(string sMessage)
        {
            Header();
            // The encoded message sits inside single quotes, so quotes, backslashes and line
            // breaks in it cannot end the literal early.
            HttpContext.Current.Response.Write("parent.Comm.Alert('" + HttpUtility.JavaScriptStringEncode(sMessage) + "');self.location.href=self.location.href;");
            Footer(sMessage);
        }

        public static void AlertAndRefresh(string sMessage, int enumAlertIconType)
        {
            Header();
            // The icon code picks a description that is used as a call template. Its {0} is
            // replaced by the encoded message and the result is prefixed with parent.Comm. The
            // reload statement is joined directly after it, so the description has to end its own
            // statement.
            HttpContext.Current.Response.Write("parent.Comm." + EnumBase.GetDescription(typeof(EnumAlertIconType), enumAlertIconType).Replace("{0}", HttpUtility.JavaScriptStringEncode(sMessage)) + "self.location.href=self.location.href;");
            Footer(sMessage);
        }

        public static void AlertAndBack(string sMessage)
        {
            Header();
            // history.go(-1) moves the window back one entry in the browser history.
            HttpContext.Current.Response.Write("parent.Comm.Alert('" + HttpUtility.JavaScriptStringEncode(sMessage) + "');self.history.go(-1);");
            Footer(sMessage);
        }

        public static void AlertAndBack(string sMessage, int enumAlertIconType)
        {
            Header();
            HttpContext.Current.Response.Write("parent.Comm." + EnumBase.GetDescription(typeof(EnumAlertIconType), enumAlertIconType).Replace("{0}", HttpUtility.JavaScriptStringEncode(sMessage)) + "self.history.go(-1);");
            Footer(sMessage);
        }

        public static void AlertAndClose(string sMessage, int enumAlertIconType)
        {
            Header();
            HttpContext.Current.Response.Write("parent.Comm." + EnumBase.GetDescription(typeof(EnumAlertIconType), enumAlertIconType).Replace("{0}", HttpUtility.JavaScriptStringEncode(sMessage)) + "window.opener=null;window.close();");
            Footer(sMessage);
        }

        public static void AlertAndClose(string sMessage)
        {
            Header();
            HttpContext.Current.Response.Write("parent.Comm.Alert('" + HttpUtility.JavaScriptStringEncode(sMessage) + "');window.opener=null;window.close();");
            Footer(sMessage);
        }

        public static void AlertAndCloseForDialog(string sMessage, int enumAlertIconType)
        {
            Header();
            // The hosting dialog is closed before the alert template runs, and nothing is joined
            // after the template here.
            HttpContext.Current.Response.Write("parent.Main.DialogClose(true);parent.Comm." + EnumBase.GetDescription(typeof(EnumAlertIconType), enumAlertIconType).Replace("{0}", HttpUtility.JavaScriptStringEncode(sMessage)));
            Footer(sMessage);
        }
        /// <summary>
        /// 提示并传递URL和参数
        /// </summary>
        public static void AlertAndCloseForDialog(string sMessage, int enumAlertIconType, string noURL, string Param)
        {
            Header();
            // noURL and Param are encoded separately and passed as two string arguments to
            // parent.Main.SendUrlAndParam before the alert template runs.
            HttpContext.Current.Response.Write("parent.Main.SendUrlAndParam('" + HttpUtility.JavaScriptStringEncode(noURL) + "','" + HttpUtility.JavaScriptStringEncode(Param) + "');parent.Comm." + EnumBase.GetDescription(typeof(EnumAlertIconType), enumAlertIconType).Replace("{0}", HttpUtility.JavaScriptStringEncode(sMessage)));
            Footer(sMessage);
        }
        /// <summary>
        /// 提示并关闭窗口
        /// </summary>
        public static void AlertAndCloseForDialog(string sMessage)
        {
            Header();
            HttpContext.Current.Response.Write("parent.Comm.Alert('" + HttpUtility.JavaScriptStringEncode(sMessage) + "');parent.Main.DialogClose(true);");
            Footer(sMessage);
        }

        public static void SucceedAndIsContinue(string sMessage, string yesURL, string noURL)
        {
            // The object literal first sets yesFn and noFn to true and then repeats both keys. In
            // a JavaScript object literal the later key wins, so the dialog receives the functions
            // joined below. A null or empty yesURL makes the yes button reload the current page
            // instead of navigating.
            ExecJs("parent.art.dialog({content: '" + HttpUtility.JavaScriptStringEncode(sMessage)
                + "', icon: 'succeed',lock: true, opacity: 0.3,yesText: '是', yesFn: true,noText: '否', noFn: true,"
                    + (string.IsNullOrEmpty(yesURL) ? "yesFn: function() { self.location.href=self.location.href; }," : "yesFn: function() { location.href='" + HttpUtility.JavaScriptStringEncode(yesURL) + "'; },")
                    + "noFn: function() { location.href='" + HttpUtility.JavaScriptStringEncode(noURL) + "';} });");
        }

        public static void SucceedAndIsContinue(string sMessage, string yesURL)
        {          
            // Differs from the three-URL form only in the no button, which closes the hosting
            // dialog instead of navigating anywhere.
            ExecJs("parent.art.dialog({content: '" + HttpUtility.JavaScriptStringEncode(sMessage)
                + "', icon: 'succeed',lock: true, opacity: 0.3,yesText: '是', yesFn: true,noText: '否', noFn: true,"
                    + (string.IsNullOrEmpty(yesURL) ? "yesFn: function() { self.location.href=self.location.href; }," : "yesFn: function() { location.href='" + HttpUtility.JavaScriptStringEncode(yesURL) + "'; },")
                    + "noFn: function() {parent.Main.DialogClose(true); }});");
        }
        /// <summary>
        /// 提示并传递URL和参数
        /// </summary>
        public static void SucceedAndIsContinue(string sMessage, string yesURL, string noURL,string Param)
        {
            ExecJs("parent.art.dialog({content: '" + HttpUtility.JavaScriptStringEncode(sMessage)
                + "', icon: 'succeed',lock: true, opacity: 0.3,yesText: '是', yesFn: true,noText: '否', noFn: true,"
                    + (string.IsNullOrEmpty(yesURL) ? "yesFn: function() { self.location.href=self.location.href; }," : "yesFn: function() { location.href='" + HttpUtility.JavaScriptStringEncode(yesURL) + "'; },")
                    + "noFn: function() {parent.Main.SendUrlAndParam('" + HttpUtility.JavaScriptStringEncode(noURL) + "','" + HttpUtility.JavaScriptStringEncode(Param) + "'); }});");
        }

        /// <summary>
        /// The text is written unencoded as the script body, so it must already be valid
        /// JavaScript. Any user text inside it needs its own encoding, as the SucceedAndIsContinue
        /// overloads apply.
        /// </summary>
        public static void ExecJs(string sMessage)
        {
            Header();
            HttpContext.Current.Response.Write(sMessage);
            Footer(null);
        }

        public static void AlertAndRedirect(string message, string toURL)
        {
            // This overload writes a complete script element without Clear or End. It is therefore
            // added to whatever the page has buffered, and the request goes on to run and render.
            // location.replace swaps out the current history entry, so Back does not return to the
            // alerting page.
            string script = @"<script language=javascript>parent.Comm.Alert('{0}');window.location.replace('{1}')</script>";
            HttpContext.Current.Response.Write(string.Format(script, HttpUtility.JavaScriptStringEncode(message), HttpUtility.JavaScriptStringEncode(toURL)));
        }

        public static void AlertAndRedirect(string sMessage, string toURL, int enumAlertIconType)
        {
            Header();

            HttpContext.Current.Response.Write("parent.Comm." + EnumBase.GetDescription(typeof(EnumAlertIconType), enumAlertIconType).Replace("{0}", HttpUtility.JavaScriptStringEncode(sMessage)) + "window.location.replace('" + HttpUtility.JavaScriptStringEncode(toURL) + "');");

            Footer(sMessage);
        }

        public static void DialogInitValidateError(string msg)
        {
            Header();
            // Braces inside the message do not disturb string.Format, because the message is
            // passed as an argument and is not part of the format string.
            HttpContext.Current.Response.Write(string.Format("parent.Comm.Alert('{0}'); parent.JqueryDialog.Close();", HttpUtility.JavaScriptStringEncode(msg)));

            Footer(null);
        }
        public static void DialogInitValidateError(string msg, string closeFn)
        {
            Header();
            // closeFn is inserted verbatim between the alert and the dialog close, so it must be
            // complete statements. A null value is formatted as empty text.
            HttpContext.Current.Response.Write(string.Format("parent.Comm.Alert('{0}'); {1} parent.JqueryDialog.Close();", HttpUtility.JavaScriptStringEncode(msg), closeFn));

            Footer(null);
        }

        public static void DialogSuccess(string msg)
        {
            Header();
            // The dialog close is placed inside the closeFn option given to parent.Comm.Success,
            // not run straight after the call.
            HttpContext.Current.Response.Write("parent.Comm.Success('" + HttpUtility.JavaScriptStringEncode(msg) + "',{ closeFn: function() { parent.JqueryDialog.Close(); } });");

            Footer(null);
        }
        public static void DialogSuccess(string msg, string closeFn)
        {
            Header();
            // closeFn is joined in raw, ahead of the close call inside the callback, so it runs
            // before the dialog closes. A null string is joined in as nothing.
            HttpContext.Current.Response.Write("parent.Comm.Success('" + HttpUtility.JavaScriptStringEncode(msg) + "',{ closeFn: function() { " + closeFn + " parent.JqueryDialog.Close(); } });");

            Footer(null);
        }
        public static void DialogSuccess(string msg, string yesFn, string closeFn)
        {
            Header();
            // Builds a parent.Comm.Confirm call with two raw function bodies. yesFn becomes the
            // first body, and closeFn followed by the dialog close becomes the second, so only the
            // second path closes the dialog.
            HttpContext.Current.Response.Write("parent.Comm.Confirm('" + HttpUtility.JavaScriptStringEncode(msg) + "',function() { " + yesFn + " } , function() { " + closeFn + " parent.JqueryDialog.Close(); });");

            Footer(null);
        }

     
    }
}
