/*
 * Picks the current application. An AppID already in the context takes precedence; otherwise the
 * AppID cookie is used. The ConfigKey statement of MapKey then loads the application record, whose
 * ID replaces AppID and which gets a Fields index attached. The record, or null when none matches,
 * is stored under ConfigKey.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 选择系统：AppID取自context或Cookie，系统配置放入context[ConfigKey]，其ID放入context["AppID"]；
    /// 系统配置的"Fields"为字段（Jobmate.Admin_Config）按ClassID及FieldName分组的列表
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
            // The cookie is used only when the context has no AppID or an empty one.
            if (string.IsNullOrEmpty(myContext["AppID"] + string.Empty) && cookie != null)
                myContext["AppID"] = cookie.Value;
            IDictionary application = GetMap(MapKey).Get(ConfigKey, myContext);
            if (application != null)
            {
                // Overwriting AppID with the record's ID replaces whatever the caller or the
                // cookie supplied; when no record matches, the supplied AppID stays.
                myContext["AppID"] = application["ID"];
                // Fields come from one cached index that does not depend on which application was
                // chosen.
                application["Fields"] = getFields();
            }
            myContext[ConfigKey] = application;
        }

        private const string FieldsKey = "Jobmate.Admin_Config.Fields";

        /// <summary>
        /// 全部类别字段（不受context中ClassID所限）按ClassID及FieldName分组；
        /// 缓存键为字段控制器的Mapping，字段增删改时清除
        /// </summary>
        private static IDictionary getFields()
        {
            IDictionary fields = (IDictionary)ViewUtility.GetCache(FieldsKey);
            if (fields == null)
            {
                fields = new Hashtable();
                // Each row is indexed twice, under its ClassID and under its FieldName, so one
                // dictionary answers both lookups; a ClassID equal to some FieldName puts both
                // sets of rows in the same list.
                foreach (IDictionary row in GetMap(FieldsKey).Select("Fields", new Hashtable()))
                {
                    foreach (string key in new[] { row["ClassID"] + string.Empty, row["FieldName"] + string.Empty })
                    {
                        // Empty ClassID or FieldName values are not indexed.
                        if (key.Length == 0)
                            continue;
                        if (!fields.Contains(key))
                            fields[key] = new List<IDictionary>();
                        ((IList<IDictionary>)fields[key]).Add(row);
                    }
                }
                // The index is built only when the cache misses, and is saved under FieldsKey, the
                // same string used to pick the map.
                ViewUtility.SaveCache(FieldsKey, fields);
            }
            return fields;
        }
    }
}
