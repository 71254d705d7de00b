/*
 * Runs the map's Get statement named by the statement ID, with the context as its parameters, and
 * stores the single record, or null, in the context under that same ID. When no record is found
 * and NoExistRedirect is set, the browser is sent back a page.
 */
using System;
using System.Collections;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 取一条记录，放入context[语句ID]
    /// </summary>
    [Serializable]
    public class GetAttribute : BeforehandCommonAttribute
    {
        public GetAttribute()
        {
        }

        public GetAttribute(string template)
        {
        }

        /// <summary>
        /// 记录不存在时返回上一页
        /// </summary>
        public bool NoExistRedirect { get; set; }

        public string MapKey
        {
            get { return Key; }
            set { Key = value; }
        }

        public override void Beforehand(IDictionary myContext)
        {
            string statementID = GetStatementID();
            IDictionary result = GetMap().Get(statementID, myContext);
            myContext[statementID] = result;
            // The null result is stored before this check, so the statement ID key always exists
            // in the context even when the record is missing.
            if (result == null && NoExistRedirect)
                RedirectHandle.Backward();
        }
    }
}
