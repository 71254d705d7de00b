/*
 * At DataStage, runs the delete statement chosen by Key and StatementID and stores the affected
 * row count in my_state.
 */
using System;
using System.Collections;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 删除记录，影响行数放入context["my_state"]
    /// </summary>
    [Serializable]
    public class DeleteAttribute : BeforehandCommonAttribute
    {
        public override void Beforehand(IDictionary myContext)
        {
            myContext["my_state"] = GetMap().Delete(GetStatementID(), myContext);
        }
    }
}
