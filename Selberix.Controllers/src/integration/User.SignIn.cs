/*
 * Sign-in handlers. Onlines returns the online user list as JSON, and GetSessionKey exposes a
 * transformed copy of the validation code stored in session. LoginAction turns the SignIn plugin's
 * result into a small JSON reply, and SignOut drops the forms-authentication ticket and redirects
 * to the login page.
 */
using Ralvinex.Core;
using Ralvinex.View.Plugins;
using System;
using System.Collections;
using System.Collections.Generic;
using Selberix.Controllers.Abstract;
namespace Selberix.Controllers.integration
{
    public partial class User : ControllerProperty
    {
      
        /// <summary>
        /// 在線用戶
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [Select(StatementID = "Onlines")]
        public virtual string Onlines(IDictionary context)
        {
            // The cast requires the Select plugin to have stored an IList<IDictionary> under
            // "Onlines".
            return StringFactory.ConvertJson((IList<IDictionary>)context["Onlines"]);
        }

        //獲取會話唯一檢索碼
        [HasSession()]
        public virtual object GetSessionKey(IDictionary context){
            string marking = string.Concat(context["sn"], string.Empty);

            // An empty sn defaults to ValidateCodeSession; because the session is read only for
            // that key, any other sn returns "".
            if (string.IsNullOrEmpty(marking))
            {
                marking = InsertAttribute.ValidateCodeSession;
            }
            //獲取登錄標識（只答驗證碼）
            object keyobj = marking == InsertAttribute.ValidateCodeSession ? System.Web.HttpContext.Current.Session[marking] : null;
             string key = string.Concat(keyobj, string.Empty);
             // A missing or empty session value gives string.Empty; otherwise the value passes
             // through StringAsciiAdd.
             return !string.IsNullOrEmpty(key) ? (object)StringFactory.StringAsciiAdd(key) : string.Empty;
        }
        /// <summary>
        /// 登錄
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [HasSession()]
        [FormData]
        [Plugins.SignIn]
        public virtual object LoginAction(IDictionary context)
        {
            
                // With a redirect, for example state 1 and "/home", the reply is
                // {"s":1,"r":"/home"}; without one, r is "". The state is inserted unquoted as a
                // bare value.
                if(context.Contains(LoginAttribute.RedirectKey))
                {
                    return "{\"s\":" + context[LoginAttribute.LoginState] + ",\"r\":\"" + context[LoginAttribute.RedirectKey] + "\"}";
                }
                return "{\"s\":" + context[LoginAttribute.LoginState] + ",\"r\":\"\"}";
            
        }
        public virtual void SignOut(IDictionary context)
        {
            System.Web.Security.FormsAuthentication.SignOut();
            // LoginUrl comes from the forms-authentication configuration.
            Ralvinex.View.RedirectHandle.RedirectUrl(System.Web.Security.FormsAuthentication.LoginUrl);
        }
    }
}
