/*
 * Refuses the request with 403 when the current HTTP context has no session state, so later
 * plugins that read or write the session can rely on one being there.
 */
using System;
using System.Collections;
using System.Web;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 须有会话状态
    /// </summary>
    [Serializable]
    public class HasSessionAttribute : BeforehandCommonAttribute
    {
        public override int Stage
        {
            get { return CheckStage + 3; }
        }

        public override void Beforehand(IDictionary myContext)
        {
            if (HttpContext.Current.Session == null)
                Refuse(403, "会话不存在");
        }
    }
}
