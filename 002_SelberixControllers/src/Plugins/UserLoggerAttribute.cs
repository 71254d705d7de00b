using System;
using System.Collections.Generic;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Net;
using Ralvinex.View;
using Ralvinex.View.Plugins;
using Ralvinex.DALService.Map;
using Ralvinex.Security;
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

        public override void Proceed(IDictionary myContext)
        {
            Map map = Map.GetMap("Jobmate.Admin_Events");

            myContext["Action"] = HttpContext.Current.Request.Url.AbsoluteUri.Replace(HttpContext.Current.Request.Url.Scheme + "://" + HttpContext.Current.Request.Url.Authority, string.Empty);
            myContext["IPAddress"] = ClientInfo.GetIP();

            map.Insert("Events", myContext);
        }        
    }
}
