/*
 * At InputStage + 2, after request data is copied and the URL decoded, sets ID from
 * StringFactory.GenerateComb only when none was supplied. A request that carries an ID keeps it.
 */
using System;
using System.Collections;
using Ralvinex.Core;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 新记录的GUID主键放入context["ID"]（已有值时不变）
    /// </summary>
    [Serializable]
    public class GUIDAttribute : BeforehandCommonAttribute
    {
        public override int Stage
        {
            get { return InputStage + 2; }
        }

        public override void Beforehand(IDictionary myContext)
        {
            if (string.IsNullOrEmpty(myContext["ID"] + string.Empty))
                myContext["ID"] = StringFactory.GenerateComb().ToString();
        }
    }
}
