/*
 * Gathers what a redirect to another system carries: the logged-in user name from context's nested
 * "User" dictionary, a random 32-hex-digit flag made once per adapter, and a copy of context with
 * that flag added. Service.Set stores the flag in the session.
 */
using System;
using System.Collections;
using System.Web;

namespace Selberix.Controllers.utils
{
    /// <summary>
    /// 跳转对接：登录用户名与跳转标志
    /// </summary>
    public class YunQieMiAdapter
    {
        private readonly IDictionary context;
        private readonly string cryptoFlag = Guid.NewGuid().ToString("N");

        public YunQieMiAdapter(IDictionary context)
        {
            this.context = context;
        }

        /// <summary>
        /// 跳转标志：每次跳转新生成的随机串（存入会话，并随跳转数据交给对接的系统）
        /// </summary>
        public object CryptoFlag
        {
            get { return cryptoFlag; }
        }

        /// <summary>
        /// 登录用户的用户名
        /// </summary>
        public string UserName
        {
            get
            {
                IDictionary user = context["User"] as IDictionary;
                return user == null ? null : user["UserName"] as string;
            }
        }

        /// <summary>
        /// 跳转数据：context加上跳转标志CryptoFlag
        /// </summary>
        public IDictionary ContextFull
        {
            get
            {
                // Copying into a new table leaves the caller's context unchanged. Keys compare
                // ignoring case, so two context keys that differ only in case make this copy
                // throw, and an existing "cryptoflag" entry in any case is overwritten.
                IDictionary full = new Hashtable(context, StringComparer.OrdinalIgnoreCase);
                full["CryptoFlag"] = cryptoFlag;
                return full;
            }
        }
    }

    public static class Flag<T>
    {
        public static bool NotEmpty(T value)
        {
            // A value of 0 or false counts as not empty; only null or an empty ToString() gives
            // false.
            return value != null && value.ToString().Length > 0;
        }
    }

    public static class Service
    {
        /// <summary>
        /// 跳转标志存入会话
        /// </summary>
        public static void Set(object flag)
        {
            // This throws outside an HTTP request or when session state is off, because
            // HttpContext.Current or its Session is then null.
            HttpContext.Current.Session["CryptoFlag"] = flag;
        }

        public static void Set(IDictionary context, string key, object value)
        {
            context[key] = value;
        }
    }
}
