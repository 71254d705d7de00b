/*
 * Optional counterpart of LoginAttribute at the same stage. It copies a signed-in user's name into
 * userid and does nothing else: an anonymous request leaves userid untouched, with no redirect and
 * no user lookup.
 */
using System;
using System.Collections;
using System.Web;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 可选登录：已登录时用户ID放入context["userid"]，未登录时不转向
    /// </summary>
    [Serializable]
    public class TryLoginAttribute : BeforehandCommonAttribute
    {
        public override int Stage
        {
            get { return CheckStage + 1; }
        }

        public override void Beforehand(IDictionary myContext)
        {
            if (HttpContext.Current.User != null && !string.IsNullOrEmpty(HttpContext.Current.User.Identity.Name))
                myContext["userid"] = HttpContext.Current.User.Identity.Name;
        }
    }
}
