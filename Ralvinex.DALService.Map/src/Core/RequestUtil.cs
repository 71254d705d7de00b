/*
 * Reads the current request's raw URL and picks a link to return to; both need an active
 * HttpContext.
 */
using System.Web;
using Ralvinex.View;

namespace Ralvinex.Core
{
    public static class RequestUtil
    {
        public static string GetRequestUrl()
        {
            return HttpContext.Current.Request.RawUrl;
        }

        /// <summary>
        /// 来源地址：ReturnURL参数，否则上一页，否则站点首页
        /// </summary>
        public static string GetSrcLink()
        {
            HttpRequest request = HttpContext.Current.Request;
            // request[...] searches the query string, form, cookies and server variables in that
            // order, so a posted ReturnURL also counts.
            if (!string.IsNullOrEmpty(request["ReturnURL"]))
                return request["ReturnURL"];
            if (request.UrlReferrer != null)
                return request.UrlReferrer.ToString();
            return ViewUtility.ApplicationUrl + "/";
        }
    }
}
