/*
 * Base for plugins that do their work in Proceed. By default they report
 * BeforehandCommonAttribute.DataStage as their stage, and AllowMultiple lets several of them be
 * stacked on one target.
 */
using System;
using System.Collections;
using Ralvinex.View.Interface;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 处理插件：在数据阶段执行Proceed
    /// </summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public abstract class ProceedPlugin : Attribute, IPlugin
    {
        public virtual int Stage
        {
            get { return BeforehandCommonAttribute.DataStage; }
        }

        public abstract void Proceed(IDictionary myContext);
    }
}
