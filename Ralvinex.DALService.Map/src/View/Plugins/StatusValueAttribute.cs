/*
 * Marks an action whose result is a context key and reports LastStage as its stage. It overrides
 * no Beforehand, so when it runs it does whatever the base class does.
 */
using System;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 标明动作以context[contextKey]为结果
    /// </summary>
    [Serializable]
    public class StatusValueAttribute : BeforehandCommonAttribute
    {
        public StatusValueAttribute(string contextKey)
        {
        }

        public override int Stage
        {
            get { return LastStage; }
        }
    }
}
