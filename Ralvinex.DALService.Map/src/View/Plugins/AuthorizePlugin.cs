/*
 * Runs one statement of the Key mapping, picked by the suffix of the decorated action's name.
 * Write results (insert, delete, update) go to my_state, and read results go under the statement
 * ID.
 */
using System;
using System.Collections;
using Ralvinex.DALService.Map;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 授权数据：按所修饰的动作名运行Key（默认控制器的Mapping）的Auth语句（StatementID可改）。
    /// …NewAction新增、…DeleteAction删除、其它…Action修改，结果放入context["my_state"]；
    /// …Edit、…Detail取一条，…New不取数，其它页面取列表，放入context[语句ID]
    /// </summary>
    [Serializable]
    public class AuthorizePlugin : BeforehandCommonAttribute
    {
        public override void Beforehand(IDictionary myContext)
        {
            Map map = GetMap();
            // Without a StatementID the statement is always Auth, never the third segment of Key.
            string statementID = StatementID ?? "Auth";
            string name = MethodName ?? string.Empty;
            // Order matters: NewAction and DeleteAction also end in Action, so they are tested
            // before the general Action case. For example, SaveAction runs Update, UserEdit runs
            // Get, UserNew queries nothing, and UserList runs Select.
            if (name.EndsWith("NewAction"))
                myContext["my_state"] = map.Insert(statementID, myContext);
            else if (name.EndsWith("DeleteAction"))
                myContext["my_state"] = map.Delete(statementID, myContext);
            else if (name.EndsWith("Action"))
                myContext["my_state"] = map.Update(statementID, myContext);
            else if (name.EndsWith("Edit") || name.EndsWith("Detail"))
                myContext[statementID] = map.Get(statementID, myContext);
            else if (!name.EndsWith("New"))
                myContext[statementID] = map.Select(statementID, myContext);
        }
    }
}
