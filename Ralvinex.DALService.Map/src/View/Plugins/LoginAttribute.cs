/*
 * Handles form login and the signed-in gate for an action. Beforehand first tries a login when
 * both a user name and a password arrive, with context values taking precedence over posted form
 * fields, and records the outcome in LoginState. It then calls SignedIn, which redirects anonymous
 * users, and loads the cached user record into GetKey. A successful login sets the forms cookie
 * and the request principal in setSession, and clears that user's cache so CurrentUser reads the
 * record again. SignedIn and CurrentUser are also used by ValidateActionAttribute.
 */
using System;
using System.Collections;
using System.Security.Principal;
using System.Web;
using System.Web.Security;
using Ralvinex.Core;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 登录验证：提交了用户名和密码时按MapKey的LoginKey语句登录，结果放入context[LoginState]（1成功，0失败）；
    /// 已登录时用户ID放入context["userid"]、用户信息放入context[GetKey]；未登录时转向LoginUrl
    /// </summary>
    [Serializable]
    public class LoginAttribute : BeforehandCommonAttribute
    {
        public const string LoginState = "LoginState";
        public const string RedirectKey = "RedirectURL";

        public string UserNameInput { get; set; }
        public string PasswordInput { get; set; }
        public string RememberInput { get; set; }
        public string ValidateCodeInput { get; set; }
        public string MapKey { get; set; }
        public string GetKey { get; set; }
        public string LoginKey { get; set; }
        public bool HasMD5 { get; set; }
        public string LoginUrl { get; set; }
        public int ErrorHits { get; set; }
        public bool HasSUO { get; set; }
        public string SSOLoginApi { get; set; }
        public bool IsPwdEncrypt { get; set; }
        public bool HasValidateImage { get; set; }
        public string ValidateFailed { get; set; }
        public ActionType Action { get; set; }
        public string KeyDescription { get; set; }

        public override int Stage
        {
            get { return CheckStage + 1; }
        }

        public override void Beforehand(IDictionary myContext)
        {
            HttpRequest request = HttpContext.Current.Request;
            // Appending string.Empty turns a missing value into an empty string, so an absent user
            // name skips the login attempt.
            string userName = (myContext[UserNameInput] ?? request.Form[UserNameInput]) + string.Empty;
            object password = myContext[PasswordInput] ?? request.Form[PasswordInput];
            // A failed attempt returns before SignedIn, so no redirect happens and the page can
            // show LoginState 0.
            if (userName.Length > 0 && password != null)
            {
                if (!tryLogin(myContext, userName, password + string.Empty))
                {
                    myContext[LoginState] = 0;
                    return;
                }
                myContext[LoginState] = 1;
            }
            // Also reached after a successful login: the principal set in setSession lets SignedIn
            // see the new user within this same request.
            if (!SignedIn(myContext, LoginUrl))
                return;
            myContext[GetKey] = CurrentUser(myContext, MapKey, GetKey);
        }

        private bool tryLogin(IDictionary myContext, string userName, string password)
        {
            HttpContext http = HttpContext.Current;
            // With HasValidateImage, the submitted code is compared case-insensitively with the
            // session code that InsertAttribute also uses; a mismatch fails before any database
            // call.
            if (HasValidateImage && !string.Equals(http.Session[InsertAttribute.ValidateCodeSession] + string.Empty,
                (myContext[ValidateCodeInput] ?? http.Request.Form[ValidateCodeInput]) + string.Empty, StringComparison.OrdinalIgnoreCase))
                return false;
            // The user name, and the password (hashed with TMd5 when HasMD5 is set), are written
            // back into the context because the LoginKey statement takes its parameters from the
            // context.
            myContext[UserNameInput] = userName;
            myContext[PasswordInput] = HasMD5 ? password.TMd5() : password;
            IDictionary user = GetMap(MapKey).Get(LoginKey, myContext);
            if (user == null)
                return false;
            string remember = (myContext[RememberInput] ?? http.Request.Form[RememberInput]) + string.Empty;
            // Remember is true for any non-empty value except "0" and "false"; for example "on" or
            // "1" makes the auth cookie persistent.
            setSession(user["userid"], remember.Length > 0 && remember != "0" && remember != "false");
            return true;
        }

        /// <summary>
        /// 以用户ID登录
        /// </summary>
        public void SetSession(object userId)
        {
            // This login is never persistent. setSession clears the user's cache first, so the
            // LoginTime written next is seen the next time the user record is loaded.
            setSession(userId, false);
            // 与密码登录一样记下登录时间
            GetMap(MapKey).Update("LoginTime", new Hashtable { { "userid", userId } });
        }

        private static void setSession(object userId, bool remember)
        {
            string id = userId + string.Empty;
            // The user ID, as text, becomes the identity name; SignedIn, TryLoginAttribute and
            // ClearMemberCache all read it back from User.Identity.Name.
            FormsAuthentication.SetAuthCookie(id, remember);
            // Replacing the principal makes the login visible to the rest of this request, because
            // the auth cookie is read only on later requests.
            HttpContext.Current.User = new GenericPrincipal(new GenericIdentity(id), new string[0]);
            // 登录后重新读取用户信息（含登录时间）
            ViewUtility.ClearCacheByPrefix(UserCachePlugin.Scope(id));
        }

        /// <summary>
        /// 清除当前用户的缓存
        /// </summary>
        public void ClearMemberCache()
        {
            // The current identity name is the user ID set in setSession.
            ClearMemberCache(HttpContext.Current.User.Identity.Name);
        }

        /// <summary>
        /// 清除指定用户的缓存
        /// </summary>
        public void ClearMemberCache(string userId)
        {
            ViewUtility.ClearCacheByPrefix(UserCachePlugin.Scope(userId));
        }

        /// <summary>
        /// 当前用户信息，按用户缓存
        /// </summary>
        internal static IDictionary CurrentUser(IDictionary myContext, string mapKey, string getKey)
        {
            // Delegates to UserCachePlugin with the given map and get keys; its entries sit under
            // UserCachePlugin.Scope of the user, the prefix that setSession and ClearMemberCache
            // clear.
            return (IDictionary)new UserCachePlugin { CacheKey = mapKey, AppKey = getKey, IsGet = true }.Load(myContext);
        }

        /// <summary>
        /// 已登录时用户ID放入context["userid"]；未登录或已被踢出（用户信息中没有登录时间）时转向loginUrl
        /// </summary>
        internal static bool SignedIn(IDictionary myContext, string loginUrl)
        {
            HttpContext http = HttpContext.Current;
            // A null principal or an empty name counts as anonymous, and userid is then set to
            // null or empty.
            string userId = http.User == null ? null : http.User.Identity.Name;
            myContext["userid"] = userId;
            // Always reads the user through the fixed admin user map and its User statement,
            // whatever MapKey the calling attribute uses.
            IDictionary user = string.IsNullOrEmpty(userId) ? null : CurrentUser(myContext, "Jobmate.Admin_User", "User");
            // A record without LoginTime is treated as kicked out and redirected. A null record is
            // not, so a signed-in ID with no matching row passes.
            if (string.IsNullOrEmpty(userId) || (user != null && user["LoginTime"] == null))
            {
                // ReturnURL carries the encoded raw URL of the current request. RedirectUrl ends
                // the response, so the false return is only reached if ending does not stop
                // execution.
                RedirectHandle.RedirectUrl(loginUrl + "?ReturnURL=" + HttpUtility.UrlEncode(http.Request.RawUrl));
                return false;
            }
            return true;
        }
    }
}
