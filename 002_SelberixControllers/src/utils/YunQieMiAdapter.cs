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

        public YunQieMiAdapter(IDictionary context)
        {
            this.context = context;
        }

        /// <summary>
        /// 跳转标志：当前会话的标识
        /// </summary>
        public object CryptoFlag
        {
            get { return HttpContext.Current.Session.SessionID; }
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

        public IDictionary ContextFull
        {
            get { return context; }
        }
    }

    public static class Flag<T>
    {
        public static bool NotEmpty(T value)
        {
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
            HttpContext.Current.Session["CryptoFlag"] = flag;
        }

        public static void Set(IDictionary context, string key, object value)
        {
            context[key] = value;
        }
    }
}
