/*
 * Ends the current response, either with an HTTP redirect or with a short script that shows an
 * alert and navigates, or goes back in history. A URL starting with ~ has the ~ replaced by the
 * application URL.
 */
using System.Web;

namespace Ralvinex.View
{
    /// <summary>
    /// 转向，结束当前请求
    /// </summary>
    public static class RedirectHandle
    {
        public static void RedirectUrl(string url)
        {
            HttpContext.Current.Response.Redirect(resolve(url), true);
        }

        /// <summary>
        /// 先提示信息再转向
        /// </summary>
        public static void RedirectUrl(string url, string message)
        {
            // The message and the URL are written as JSON string literals inside the script.
            write("alert(" + Ralvinex.Core.StringFactory.ConvertJson(message) + ");location.href=" + Ralvinex.Core.StringFactory.ConvertJson(resolve(url)) + ";");
        }

        /// <summary>
        /// 返回上一页
        /// </summary>
        public static void Backward()
        {
            write("history.back();");
        }

        private static string resolve(string url)
        {
            // Example: "~/login.aspx" becomes ApplicationUrl + "/login.aspx"; null and other URLs
            // pass through unchanged.
            return url != null && url.StartsWith("~") ? ViewUtility.ApplicationUrl + url.Substring(1) : url;
        }

        private static void write(string script)
        {
            HttpResponse response = HttpContext.Current.Response;
            response.ContentType = "text/html";
            response.Write("<script type=\"text/javascript\">" + script + "</script>");
            // End stops the request, so code after a redirect or script call in a plugin does not
            // run.
            response.End();
        }
    }
}
