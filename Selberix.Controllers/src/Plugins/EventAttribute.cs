/*
 * Logs a request event by writing the request URL and client IP into the given context dictionary,
 * then inserting that dictionary through the "Jobmate.Admin_Events" map.
 */
using Ralvinex.Core;
using Ralvinex.DALService.Map;
using System;
using System.Collections;
using System.Web;

namespace Selberix.Controllers.Plugins
{
    [Serializable]
    public class EventAttribute : Ralvinex.View.Plugins.BeforehandCommonAttribute
    {
        const bool isLogWrite = true;
        public override void Beforehand(IDictionary myContext)
        {
            myContext["Action"] = HttpContext.Current.Request.Url.AbsoluteUri;
            myContext["IPAddress"] = ClientInfo.GetIP();
            Map myMap = Map.GetMap("Jobmate.Admin_Events");
            // Every entry in myContext is passed to the insert, not only the two keys set above.
            myMap.Insert("Events", myContext);
        }
    }
}
