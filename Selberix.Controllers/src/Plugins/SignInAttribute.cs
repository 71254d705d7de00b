/*
 * Extends the login check. After the base MyLogin hook runs, a request without a from entry whose
 * current user has a non-empty name is redirected to OnSucceedUrl, which defaults to the user's My
 * page. A from entry always suppresses the redirect, and so does an anonymous user with an empty
 * name.
 */
using Ralvinex.View;

namespace Selberix.Controllers.Plugins
{
    [System.Serializable]
    public class SignInAttribute : MyLoginAttribute
    {
        private string onSucceedUrl = "~/integration/user/My.aspx";

        public string OnSucceedUrl
        {
            get { return onSucceedUrl; }
            set { onSucceedUrl = value; }
        }

        public override void Beforehand(System.Collections.IDictionary myContext)
        {
            base.Beforehand(myContext);
            bool skipRedirect = myContext.Contains("from");
            if (!skipRedirect)
            {
                skipRedirect = string.IsNullOrEmpty(System.Web.HttpContext.Current.User.Identity.Name);
                // the user has sigined successlly,
                if (!skipRedirect)
                {
                    RedirectHandle.RedirectUrl(OnSucceedUrl);
                }
            }
        }
    }
}
