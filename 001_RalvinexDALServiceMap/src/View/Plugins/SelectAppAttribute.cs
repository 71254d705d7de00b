using System;
using System.Collections;
using System.Web;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 选择系统：AppID取自context或Cookie，系统配置放入context[ConfigKey]，其ID放入context["AppID"]
    /// </summary>
    [Serializable]
    public class SelectAppAttribute : BeforehandCommonAttribute
    {
        public SelectAppAttribute()
        {
            MapKey = "Jobmate.Admin_ApplicationSite";
            ConfigKey = "Application";
        }

        public string MapKey { get; set; }
        public string ConfigKey { get; set; }
        public string Function { get; set; }
        public string Parameters { get; set; }
        public string Setionkey { get; set; }

        public override int Stage
        {
            get { return CheckStage; }
        }

        public override void Beforehand(IDictionary myContext)
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies["AppID"];
            if (string.IsNullOrEmpty(myContext["AppID"] + string.Empty) && cookie != null)
                myContext["AppID"] = cookie.Value;
            IDictionary application = GetMap(MapKey).Get(ConfigKey, myContext);
            if (application != null)
                myContext["AppID"] = application["ID"];
            myContext[ConfigKey] = application;
        }
    }
}
