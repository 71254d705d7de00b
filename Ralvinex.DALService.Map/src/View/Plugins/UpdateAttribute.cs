/*
 * Runs the map's Update statement named by the statement ID, with the context as its parameters,
 * and stores its result, the affected row count, in my_state. MapKey is an alias for the base Key,
 * which selects the map.
 */
using System;
using System.Collections;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 修改记录，影响行数放入context["my_state"]
    /// </summary>
    [Serializable]
    public class UpdateAttribute : BeforehandCommonAttribute
    {
        public UpdateAttribute()
        {
        }

        public UpdateAttribute(LogOperationType operationType, LogModuleName moduleName, LogOperationObj operationObj)
        {
        }

        public string Table { get; set; }

        public string MapKey
        {
            get { return Key; }
            set { Key = value; }
        }

        public override void Beforehand(IDictionary myContext)
        {
            myContext["my_state"] = GetMap().Update(GetStatementID(), myContext);
        }
    }
}
