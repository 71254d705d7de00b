/*
 * Sends a reminder message when the current request path matches a module's trigger action. Module
 * rows from "RemindUserModules" are grouped by their resolved action URL into a dictionary kept in
 * the view cache, built once and reused by later calls. On a match, it renders the first matching
 * module's template with the context, collects every matching AdminId as the recipient list, and
 * inserts one "Remind" row into the messages map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Web;

using Ralvinex.View;
using Ralvinex.View.Plugins;
using Ralvinex.Core;
using Ralvinex.Core.NVelocity;
using Ralvinex.DALService.Map;

namespace Selberix.Controllers.Plugins
{
    [Serializable]
    public class UserRemindAttribute : ProceedPlugin
    {
        private const string cacheKey = "Jobmate.Admin_ApplicationSite.App";

        public override void Proceed(System.Collections.IDictionary myContext)
        {
            string userid = myContext["userid"].ToString();

            IDictionary<string, IList<IDictionary>> cache = (IDictionary<string, IList<IDictionary>>)ViewUtility.GetCache(UserRemindAttribute.cacheKey);

            if (cache == null)
            {
                Map moduleMap = Map.GetMap("Jobmate.Admin_Module");
                IList<IDictionary> modules = moduleMap.Select("RemindUserModules", myContext);

                // With no rows, nothing is cached, so the next call queries again.
                if (modules == null)
                    return;

                cache = new Dictionary<string, IList<IDictionary>>();

                foreach (IDictionary module in modules)
                {
                    // Expands "~" with the application path so keys compare to AbsolutePath, e.g.
                    // "~/Job/New" with "/app" becomes "/app/Job/New".
                    string action = module["TriggerAction"].ToString().Replace("~", myContext["applicationPath"] + string.Empty);

                    if(!cache.ContainsKey(action))
                    {
                        cache[action] = new List<IDictionary>();
                    }

                    cache[action].Add(module);
                }

                ViewUtility.SaveCache(cacheKey, cache);
            }

            // AbsolutePath excludes the query string; the lookup is exact and case-sensitive.
            string triggerUrl = HttpContext.Current.Request.Url.AbsolutePath;

            if (cache.ContainsKey(triggerUrl))
            {
                StringBuilder builder = null;
                string templatePath = string.Empty;

                foreach (IDictionary module in cache[triggerUrl])
                {
                    if(builder==null)
                    {
                        builder = new StringBuilder();
                        // Only the first matching module's template is rendered.
                        templatePath = module["TemplatePath"].ToString();
                    }
                    else
                        builder.Append(",");

                    // Ids 7 and 9 give "7,9".
                    builder.Append(module["AdminId"]);

                    MyLoginAttribute myLogin = new MyLoginAttribute();
                    // Each recipient's member cache is cleared, keyed by the lower-cased id.
                    myLogin.ClearMemberCache(module["AdminId"].ToString().ToLower());
                }

                if (builder!=null)
                {
                    INVelocityEngine engine = NVelocityEngineFactory.CreateNVelocityMemoryEngine(true);

                    myContext["Context"] = engine.Process(myContext, templatePath);

                    myContext["SendUserID"] = builder;

                    myContext["MessageID"] = StringFactory.GetLongID();

                    Map map = Map.GetMap("Jobmate.Messages");
                    map.Insert("Remind", myContext);
                }
            }
        }
    }
}
