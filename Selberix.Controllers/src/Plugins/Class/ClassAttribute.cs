/*
 * Adapts category plugins to the pre-action hook. Each Beforehand call creates a fresh plugin and
 * passes it the request context through Proceed, so no plugin state carries between requests.
 * ClassAttribute picks its plugin by Type; built with the parameterless constructor, Type keeps
 * its enum default. CommonClassTreeAttribute always runs the common tree plugin.
 */
using System;
using System.Collections;
using Ralvinex.View.Plugins;

namespace Selberix.Controllers.Plugins.Class
{
    /// <summary>
    /// 类别插件：Type为Tree时读取类别树（ClassTreePlugin），否则读取类别（ClassPlugin）
    /// </summary>
    [Serializable]
    public class ClassAttribute : BeforehandCommonAttribute
    {
        public ClassAttribute()
        {
        }

        public ClassAttribute(ClassType type)
        {
            Type = type;
        }

        public ActionType Action { get; set; }
        public ClassType Type { get; set; }

        public override void Beforehand(IDictionary myContext)
        {
            if (Type == ClassType.Tree)
                new ClassTreePlugin().Proceed(myContext);
            else
                new ClassPlugin().Proceed(myContext);
        }
    }

    /// <summary>
    /// 通用类别树插件（CommonClassTreePlugin）
    /// </summary>
    [Serializable]
    public class CommonClassTreeAttribute : BeforehandCommonAttribute
    {
        public ActionType Action { get; set; }

        public override void Beforehand(IDictionary myContext)
        {
            new CommonClassTreePlugin().Proceed(myContext);
        }
    }
}
