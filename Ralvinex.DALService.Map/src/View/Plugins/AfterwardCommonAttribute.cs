/*
 * Adds an after-action hook to the before-action plugin, so one attribute can act on both sides of
 * an action. The base Afterward only copies ResultValue into my_state.
 */
using System;
using System.Collections;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 在动作之后执行的插件；ResultValue不为空时作为my_state
    /// </summary>
    [Serializable]
    public class AfterwardCommonAttribute : BeforehandCommonAttribute
    {
        public string ResultValue { get; set; }

        public virtual void Afterward(IDictionary myContext)
        {
            // Only null leaves my_state untouched; an empty string still overwrites it.
            if (ResultValue != null)
                myContext["my_state"] = ResultValue;
        }
    }
}
