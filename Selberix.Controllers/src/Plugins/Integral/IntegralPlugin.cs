/*
 * Awards points for a request whose path and query match a configured rule, writing a row through
 * the Jobmate.IntegralLogs map. Proceed loads the rule table once into the ViewUtility cache,
 * keyed by IntegralURL with "~" replaced by the application URL, and reuses it until that cache
 * entry is cleared. A matching rule then goes through, in order, optional JSON query-equality
 * checks, a once-per-target check, a total-points upper limit and a minimum time interval before
 * the insert. Values the map queries need, such as identity, URL, TargetID and RuleID, are written
 * into the shared context dictionary before each query.
 */
using Ralvinex.View.Plugins;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvinex.DALService.Map;
using Ralvinex.View;
using Ralvinex.Core;
using System.Web;

namespace Selberix.Controllers.Plugins.Integral
{
    /// <summary>
    /// 积分插件
    /// </summary>
     [Serializable]
    public class IntegralPlugin : ProceedPlugin
    {

        /// <summary>
        /// 缓存key：积分规则的映射，规则新增、修改、删除时清除
        /// </summary>
        public const string CacheKey = "Jobmate.IntegralRules";
        /// <summary>
        /// Context key whose value Proceed copies into "identity" before any query runs; defaults
        /// to "userid".
        /// </summary>
        private string userKey = "userid";
        public string UserKey { get { return userKey; } set { userKey = value; } }
        /// <summary>
        /// Optional context key; when it is set and present in the context, any existing log row
        /// for that target makes Proceed return, so a rule awards at most once per target.
        /// </summary>
        private string targetKey;
        public string TargetKey { get { return targetKey; } set { targetKey = value; }  }

        /// <summary>
        /// 执行
        /// </summary>
        /// <param name="myContext"></param>
        public override void Proceed(IDictionary myContext)
        {

            myContext["identity"] = myContext[UserKey];
            IDictionary items = (IDictionary)ViewUtility.GetCache(CacheKey);
            Map map;
            if (items == null)
            {
                map = Map.GetMap("Jobmate.IntegralRules");
                var rules = map.Select("IntegralRules", myContext);
                items = new Hashtable();
                foreach (var i in rules)
                {
                    // Example: an IntegralURL of "~/a?b=1" with ApplicationUrl "/app" becomes
                    // "/app/a?b=1", which must equal Request.Url.PathAndQuery exactly, query
                    // string included.
                    items[i["IntegralURL"].ToString().Replace("~", ViewUtility.ApplicationUrl)] = i;
                }
                ViewUtility.SaveCache(CacheKey, items);
                
            }
            var url = HttpContext.Current.Request.Url.PathAndQuery;
            if (items.Contains(url))
            {
                var rule = (IDictionary)items[url];
                var query = (string)rule["Query"];
                bool isOk = true;
                if (!string.IsNullOrEmpty(query))
                {
                    IDictionary queryEquals = DataConvert.JsonString2IDictionary(query);
                    foreach (System.Collections.DictionaryEntry i in queryEquals)
                    {
                        // Both sides are compared as strings, so a number 1 in the JSON equals a
                        // context value "1".
                        if (myContext[i.Key] + string.Empty != i.Value + string.Empty)
                        {
                            isOk = false;
                            break;
                        }
                    }
                }
                myContext["URL"] = HttpContext.Current.Request.Url.PathAndQuery;
                // This check runs even when the query test failed, so an existing log for the
                // target ends Proceed regardless of isOk.
                if (!string.IsNullOrEmpty(TargetKey)
                    && myContext.Contains(TargetKey)
                    )
                    {
                        myContext["TargetID"] = myContext[TargetKey];
                        map = Map.GetMap("Jobmate.IntegralLogs");
                        int count = Convert.ToInt32(map.Get("LogTotal", myContext)["total"]);
                        if(count>0)//只能增一次
                            return ;
                    }

                if (isOk)
                {
                    int upperLimit = Convert.ToInt32(rule["UpperLimit"]);
                    bool isInsert = true;
                    myContext["RuleID"] =  rule["ID"];
                    // An UpperLimit of zero or less means no cap; otherwise a limit of 100 with a
                    // returned TotalIntegral of 100 blocks the insert.
                    if (upperLimit > 0)
                    {
                        map = Map.GetMap("Jobmate.IntegralLogs");
                        var count =Convert.ToInt32 (map.Get("TotalIntegral", myContext)["TotalIntegral"]);
                        if (count >= upperLimit)//是否超过总数
                        {
                            isInsert = false;
                        }
                    }
                    if (isInsert)
                    {
                        int timeInterval = Convert.ToInt32(rule["TimeInterval"]);
                        bool isTimeInsert = true;
                        if (timeInterval > 0)
                        {
                            map = Map.GetMap("Jobmate.IntegralLogs");
                            var timeData = map.Get("TimeInterval", myContext);
                            // No row back means the interval check passes; a returned TimeInterval
                            // of 3 against a rule interval of 5 blocks the insert.
                            if (timeData != null)
                            {
                                if (Convert.ToInt32(timeData["TimeInterval"]) < timeInterval)//是否超过时间间隔
                                {
                                    isTimeInsert = false;
                                }
                            }
                        }
                        if (isTimeInsert)
                        {
                            map = Map.GetMap("Jobmate.IntegralLogs");
                            myContext["Integral"] =rule["Integral"];
                            myContext["GUID"] = StringFactory.GenerateComb();
                            myContext["IPAddress"] = ClientInfo.GetIP();
                            // A Reason already supplied by the caller overrides the rule's
                            // Descript.
                            if (!myContext.Contains("Reason"))
                            myContext["Reason"] = rule["Descript"];
                            // The insert result is kept in the context under "my_state", since
                            // Proceed itself returns nothing.
                            myContext["my_state"] = map.Insert("IntegralLogs", myContext);
                        }

                    }
                  
                }
            }
        }

        public IntegralPlugin()
        {
        }
    }
}
