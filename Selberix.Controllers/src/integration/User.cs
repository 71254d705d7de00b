/*
 * Holds the core of the user controller: it names the data map that the other parts of this class
 * use, redirects after sign-in, registers users and checks whether a user ID exists.
 * TopLoginAction only redirects and returns nothing. RegisterAction adds its own keys to the
 * context before the shared insert runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Selberix.Controllers.Abstract;
using Ralvinex.View;

using Ralvinex.Core;
using Ralvinex.View.Plugins;
using System.Security.Cryptography;
using System.Net.Mail;

namespace Selberix.Controllers.integration
{
    public partial class User : ControllerProperty
    {
        /// <summary>
        /// RegVerify looks up its Verify statement through Map.GetMap(this.Mapping), so this name
        /// decides which map it reads.
        /// </summary>
        public override string Mapping
        {
            get
            {
                return "Zenrilia.Admin_User";
            }
        }
        

        #region 登录
        [HasSession()]
        [Plugins.MyLogin]
        public virtual void TopLoginAction(IDictionary context)
        {
            int _status = Convert.ToInt32(context[LoginAttribute.LoginState]);
            // A signed-in user (state above 0) goes back to the source link. Otherwise the target
            // is an explicit "link" entry, or else the login page.
            string _link = _status > 0 ? RequestUtil.GetSrcLink()
                : context.Contains("link") ? context["link"] + string.Empty : (ViewUtility.ApplicationUrl + "/integration/user/Login.aspx");
            // 只转向本站地址
            Uri _uri, _site = System.Web.HttpContext.Current.Request.Url;
            // A relative link such as "/x" resolves against the current URL and is kept. A link to
            // another host or port fails the Authority test and falls back to the site root.
            if (!Uri.TryCreate(_site, _link, out _uri) || !string.Equals(_uri.Authority, _site.Authority, StringComparison.OrdinalIgnoreCase))
                _link = ViewUtility.ApplicationUrl + "/";
            if ((context.Contains(LoginAttribute.RedirectKey)))
            {
                // With a redirect key of "a.aspx?x=1", the target becomes "a.aspx?x=1&ReturnURL="
                // followed by the encoded link.
                string _target = context[LoginAttribute.RedirectKey] + "&ReturnURL=" + System.Web.HttpUtility.UrlEncode(_link);
                RedirectHandle.RedirectUrl(_target);
            }
            RedirectHandle.RedirectUrl(_link);
        }
        #endregion

        /// <summary>
        /// 注册用户
        /// </summary>
        public virtual IDictionary Register(IDictionary context)
        {
            return context;
        }


        [HasSession()]
        [Data, GUID, SelectApp]
        public virtual object RegisterAction(IDictionary context)
        {
            // IDictionary.Add throws if the context already holds either key.
            context.Add("verifycode", Guid.NewGuid());
            context.Add("_PwdConfirm", (System.Web.HttpContext.Current.Request.Form["PwdConfirm"] + string.Empty).TMd5());
            // CommonNewAction_的新增由特性完成，被调用时不执行；CommonNewLongAction_在方法内新增
            return this.CommonNewLongAction_(context);
        }

        /// <summary>
        /// 是否已经存在用户ID
        /// </summary>
        [QueryData, Get(StatementID = "UserIDReady")]
        public virtual bool UserIDReady(IDictionary context)
        {
            // True only when a row exists and its total is above 0. This is the opposite sense to
            // UserReady, which is true when its entry is absent.
            return context["UserIDReady"] == null ? false : Convert.ToInt32(((IDictionary)context["UserIDReady"])["total"]) > 0;
        }
    }
}
