/*
 * Fills context ID with a new long ID from StringFactory when it is missing or empty, and leaves
 * an ID that is already there alone. Its stage is two above InputStage, the stage at which
 * QueryDataAttribute copies query values.
 */
using System;
using System.Collections;
using Ralvinex.Core;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 新记录的长整型主键放入context["ID"]（已有值时不变）
    /// </summary>
    [Serializable]
    public class LongIDAttribute : BeforehandCommonAttribute
    {
        public override int Stage
        {
            get { return InputStage + 2; }
        }

        public override void Beforehand(IDictionary myContext)
        {
            if (string.IsNullOrEmpty(myContext["ID"] + string.Empty))
                myContext["ID"] = StringFactory.GetLongID();
        }
    }
}
