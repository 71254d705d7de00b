/*
 * Runs the insert statement chosen by Key through BeforehandCommonAttribute's static map and
 * statement-ID lookups, and stores the insert's result in my_state during the data stage.
 */
using System;
using System.Collections;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 以Key的语句新增记录及其子记录，新主键放入context["my_state"]
    /// </summary>
    [Serializable]
    public class InsertChildrenPlugin : ProceedPlugin
    {
        public string Key { get; set; }

        public override void Proceed(IDictionary myContext)
        {
            myContext["my_state"] = BeforehandCommonAttribute.GetMap(Key).Insert(BeforehandCommonAttribute.GetStatementID(Key, null), myContext);
        }
    }
}
