/*
 * Guards an insert with two optional session checks, then runs the map's Insert statement and
 * stores its result in my_state. Both checks return early with a negative my_state, so a caller
 * can tell a rejection from a real key by its sign. Without an HTTP context or a session, both
 * checks are skipped.
 */
using System;
using System.Collections;
using System.Web;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 新增记录，新主键放入context["my_state"]。
    /// ValidateKey：提交的验证码须与会话中的验证码(vpic)相同，否则my_state为-404；
    /// PostInterval：同一会话两次提交的最短秒数，过快时my_state为-1
    /// </summary>
    [Serializable]
    public class InsertAttribute : BeforehandCommonAttribute
    {
        /// <summary>
        /// Session key of the captcha code; LoginAttribute compares its image code against the same
        /// key.
        /// </summary>
        public const string ValidateCodeSession = "vpic";

        public InsertAttribute()
        {
        }

        public InsertAttribute(LogOperationType operationType, LogModuleName moduleName, LogOperationObj operationObj)
        {
        }

        public InsertAttribute(string formName, string mapping, string operation, string fields, string redirectToURL)
        {
        }

        public InsertAttribute(string table)
        {
        }

        public InsertAttribute(string table, TableJoinType joinType)
        {
        }

        public string ValidateKey { get; set; }
        public int PostInterval { get; set; }
        public string FromFields { get; set; }
        public string VarAppend { get; set; }

        public override void Beforehand(IDictionary myContext)
        {
            System.Web.SessionState.HttpSessionState session = HttpContext.Current == null ? null : HttpContext.Current.Session;
            // The captcha check applies only when a code is in the session. The comparison is
            // case-insensitive and treats null as an empty string, so a missing submitted value
            // never matches a stored code.
            if (!string.IsNullOrEmpty(ValidateKey) && session != null && session[ValidateCodeSession] != null
                && !string.Equals(session[ValidateCodeSession] + string.Empty, myContext[ValidateKey] + string.Empty, StringComparison.OrdinalIgnoreCase))
            {
                myContext["my_state"] = -404;
                return;
            }
            if (PostInterval > 0 && session != null)
            {
                // The plugin's Key is part of the session key, so different inserts are throttled
                // separately within one session.
                string intervalKey = "PostInterval." + Key;
                object last = session[intervalKey];
                // Example: with PostInterval 10 and a last post 4 seconds ago, 4 < 10, so my_state
                // becomes -1 and the stored time is not refreshed.
                if (last != null && (DateTime.Now - (DateTime)last).TotalSeconds < PostInterval)
                {
                    myContext["my_state"] = -1;
                    return;
                }
                // The time is recorded before the insert runs, so an insert that throws still
                // starts a new interval.
                session[intervalKey] = DateTime.Now;
            }
            myContext["my_state"] = GetMap().Insert(GetStatementID(), myContext);
        }
    }
}
