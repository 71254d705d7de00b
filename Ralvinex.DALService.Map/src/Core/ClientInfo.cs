/*
 * Returns the remote address of the current request; outside a request HttpContext.Current is null
 * and the call throws.
 */
using System.Web;

namespace Ralvinex.Core
{
    public static class ClientInfo
    {
        /// <summary>
        /// 客户端IP
        /// </summary>
        public static string GetIP()
        {
            return HttpContext.Current.Request.UserHostAddress;
        }
    }
}
