/*
 * Runs the map's Select statement named by the statement ID, with the context as its parameters,
 * and stores the resulting list under that same ID, where a later plugin such as
 * UnlimitedClassAttribute can read it by key.
 */
using System;
using System.Collections;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 取列表，放入context[语句ID]
    /// </summary>
    [Serializable]
    public class SelectAttribute : BeforehandCommonAttribute
    {
        public string UpdateView { get; set; }
        public bool IsShowAll { get; set; }
        public int PageSize { get; set; }

        public override void Beforehand(IDictionary myContext)
        {
            string statementID = GetStatementID();
            myContext[statementID] = GetMap().Select(statementID, myContext);
        }
    }
}
