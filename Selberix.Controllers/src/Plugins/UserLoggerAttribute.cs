/*
 * Records each request as an event row. Stage returns the last stage, so Proceed runs after the
 * data reads and writes, then stores the request path and client IP in the context and inserts the
 * whole context through the "Events" statement of the events map.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Net;
using Ralvinex.View.Plugins;
using Ralvinex.DALService.Map;
using Ralvinex.Core;
using Ralvinex.DALService;
using System.Security.Cryptography;

namespace Selberix.Controllers.Plugins
{
    [Serializable]
    public class UserLoggerAttribute : ProceedPlugin
    {
        public UserLoggerAttribute()
            : base()
        {
        }

        public UserLoggerAttribute(string table, string _fields, string _action)
            : this()
        {
        }

        public string Action { get; set; }
        public string command { get; set; }
        public string query { get; set; }
        public ControllerExecType type { get; set; }
        public string form { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// 在数据读写之后记录
        /// </summary>
        public override int Stage
        {
            get { return BeforehandCommonAttribute.LastStage; }
        }

        public override void Proceed(IDictionary myContext)
        {
            Map map = Map.GetMap("Jobmate.Admin_Events");

            myContext["Action"] = HttpContext.Current.Request.Url.AbsoluteUri.Replace(HttpContext.Current.Request.Url.Scheme + "://" + HttpContext.Current.Request.Url.Authority, string.Empty);
            myContext["IPAddress"] = ClientInfo.GetIP();

            // The full context is passed, so the insert can draw on any context value besides
            // Action and IPAddress.
            map.Insert("Events", myContext);
        }        
    }
}
