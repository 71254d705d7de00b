/*
 * Counts each IP at most once per day per object. The cache key joins today's date, ID, context
 * TableKey, context ID and the client IP. The first request of the day saves that key and sets
 * IPHitKey; repeats return early and leave IPHitKey unset.
 */
using System;
using System.Collections;
using Ralvinex.Core;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 同一IP每天对同一对象（ID类别 + context["ID"]）只计一次：计数时context["IPHitKey"]为命中键
    /// </summary>
    [Serializable]
    public class IPHitAttribute : BeforehandCommonAttribute
    {
        public string ID { get; set; }

        public override void Beforehand(IDictionary myContext)
        {
            string key = "IPHit|" + DateTime.Today.ToString("yyyyMMdd") + "|" + ID + "|" + myContext["TableKey"] + "|" + myContext["ID"] + "|" + ClientInfo.GetIP();
            if (ViewUtility.GetCache(key) != null)
                return;
            ViewUtility.SaveCache(key, true);
            myContext["IPHitKey"] = key;
        }
    }
}
