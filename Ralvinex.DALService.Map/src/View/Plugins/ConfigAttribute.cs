/*
 * At CheckStage + 2, and only when userid is non-empty, runs the ConfigKey statement of the MapKey
 * mapping. The single record is stored under ConfigKey; anonymous requests leave that entry unset.
 */
using System;
using System.Collections;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 已登录用户的配置放入context[ConfigKey]
    /// </summary>
    [Serializable]
    public class ConfigAttribute : BeforehandCommonAttribute
    {
        public string MapKey { get; set; }
        public string ConfigKey { get; set; }

        public override int Stage
        {
            get { return CheckStage + 2; }
        }

        public override void Beforehand(IDictionary myContext)
        {
            if (!string.IsNullOrEmpty(myContext["userid"] + string.Empty))
                myContext[ConfigKey] = GetMap(MapKey).Get(ConfigKey, myContext);
        }
    }
}
