/*
 * Guards a controller action before it runs. It always loads the application site configuration.
 * On pages flagged by AuthorizePage it can let a cached open action through anonymously. For a
 * request with no authenticated user it runs a single sign-on round trip when an SSID endpoint is
 * configured: first redirecting out to obtain an ssid, then exchanging the returned ssid for
 * credentials, logging in through MyLoginAttribute and redirecting back without the ssid. The base
 * role validation and the user configuration load run last, on every path except the anonymous
 * early return.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Web;
using System.Web.Security;
using Ralvinex.View;
using Ralvinex.View.Plugins;
using Ralvinex.DALService.Map;
using Ralvinex.Core;
using Ralvinex.DALService;
using System.Security.Cryptography;

namespace Selberix.Controllers.Plugins
{
    [Serializable]
    public class MyRoleCheckAttribute : ValidateActionAttribute
    {
        public MyRoleCheckAttribute()
            : base()
        {
        }

        /// <summary>
        /// 指定角色，code为权限编号，message为无权限时的提示
        /// </summary>
        public MyRoleCheckAttribute(string role, int code = 0, string message = null)
            : this()
        {
            Role = role;
            NoCanViewMessage = message;
        }

        /// <summary>
        /// Filled lazily from the "SSOGetSSIDApi" config entry. Because an empty value counts as
        /// unset, the config is read again on every access while it stays empty, and a value
        /// assigned through the setter wins over config.
        /// </summary>
        private string sSOGetSSIDApi = null;
        public string SSOGetSSIDApi
        {
            get
            {
                if (string.IsNullOrEmpty(sSOGetSSIDApi))
                {
                    sSOGetSSIDApi = ConfigUtil.GetStr("SSOGetSSIDApi");
                }
                return sSOGetSSIDApi;
            }
            set
            {
                sSOGetSSIDApi = value;
            }
        }

        /// <summary>
        /// Loaded lazily from "SSOGetUserApi" in the same way; its "$1" placeholder is replaced by
        /// the escaped ssid when the user is fetched.
        /// </summary>
        private string sSOGetUserApi = null;
        public string SSOGetUserApi
        {
            get
            {
                if (string.IsNullOrEmpty(sSOGetUserApi))
                {
                    sSOGetUserApi = ConfigUtil.GetStr("SSOGetUserApi");
                }
                return sSOGetUserApi;
            }
            set
            {
                sSOGetUserApi = value;
            }
        }

        /// <summary>
        /// When true, Beforehand checks the request's ActionID against cached action rules before
        /// requiring any login; it is off by default.
        /// </summary>
        private bool authorizePage = false;
        public bool AuthorizePage
        {
            get
            {
                return authorizePage;
            }
            set
            {
                authorizePage = value;
            }
        }

        public override void Beforehand(IDictionary myContext)
        {
            // Runs first on every path, including the anonymous early return below.
            new SelectAppAttribute()
            {
                MapKey = "Jobmate.Admin_ApplicationSite",
                ConfigKey = "Application"
            }.Beforehand(myContext);

            if (AuthorizePage)
            {
                string actionID =  System.Web.HttpContext.Current.Request.QueryString["ActionID"];
                if (!string.IsNullOrEmpty(actionID))
                {
                    myContext["ActionID"] = actionID;
                    // Looks up the cached action record keyed by the ActionID just stored in the
                    // context and places it under "CheckActions".
                    AppCachePlugin cacheRule = new AppCachePlugin()
                    {
                        CacheKey = "Jobmate.Admin_Actions",
                        AppKey = "CheckActions",
                        AdditionalKey = "ActionID"
                    };
                    cacheRule.Proceed(myContext);
                    if (myContext.Contains(cacheRule.AppKey))
                    {
                        IDictionary myActionInfo = (IDictionary)myContext[cacheRule.AppKey];
                        // An IsLoginChecked of 0 marks an open action: the context gets the
                        // "_anonymous" marker and the method returns, skipping SSO, base
                        // validation and user config.
                        if (Convert.ToInt16(myActionInfo["IsLoginChecked"]) == 0)
                        {
                            myContext["_anonymous"] = "'anonymous";
                            return;
                        }
                    }
                }
            }

            // SSO is attempted only for a request with no authenticated user name, and only when
            // an SSID endpoint is configured.
            if (string.IsNullOrEmpty(HttpContext.Current.User.Identity.Name))
            {
                if(!string.IsNullOrEmpty(SSOGetSSIDApi))
                {
                    string ssid = HttpContext.Current.Request.QueryString["ssid"];
                    // With no ssid parameter, the request goes to the SSID endpoint with the
                    // escaped current URL as ReturnURL, so it can come back here carrying an ssid;
                    // an ssid that is present but empty skips the login.
                    if (ssid == null) RedirectHandle.RedirectUrl(ViewUtility.getURLParams(SSOGetSSIDApi, "ReturnURL=" + Uri.EscapeDataString(HttpContext.Current.Request.Url.AbsoluteUri)));
                    else 
                    {
                        if (ssid.Length > 0) 
                        {
                            if (!string.IsNullOrEmpty(SSOGetUserApi))
                            {
                                string rtnUser = RestfulApi.Get(SSOGetUserApi.Replace("$1", Uri.EscapeDataString(ssid)));
                                if (!string.IsNullOrEmpty(rtnUser))
                                {
                                    // The JSON reply must use the same key names as the login
                                    // attribute's UserNameInput and PasswordInput, because those
                                    // keys are used to read it.
                                    IDictionary obj = Json.Convert<Hashtable>(rtnUser);

                                    MyLoginAttribute login = new MyLoginAttribute();

                                    IDictionary context = new Hashtable();
                                    context.Add(login.UserNameInput, obj[login.UserNameInput]);
                                    context.Add(login.PasswordInput, obj[login.PasswordInput]);

                                    // SSO, password encryption, MD5 and the captcha are switched
                                    // off so the credentials from the reply are checked as
                                    // received.
                                    login.SSOLoginApi = null;
                                    login.IsPwdEncrypt = false;
                                    login.HasMD5 = false;
                                    login.HasValidateImage = false;

                                    login.Beforehand(context);
                                    // Redirects to the same path with only ssid removed, e.g.
                                    // "?ssid=abc&x=1" becomes "?x=1", and no "?" remains when ssid
                                    // was the only parameter.
                                    var query = HttpUtility.ParseQueryString(HttpContext.Current.Request.Url.Query);
                                    query.Remove("ssid");
                                    RedirectHandle.RedirectUrl(HttpContext.Current.Request.Url.GetLeftPart(UriPartial.Path) + (query.Count > 0 ? "?" + query : string.Empty));
                                }
                            }
                        }
                    }
                }
            }

            // Role validation runs after any SSO attempt, for every request not let through
            // anonymously.
            base.Beforehand(myContext);

            new ConfigAttribute()
            {
                MapKey = "Jobmate.Admin_User",
                ConfigKey = "UserConfig"
            }.Beforehand(myContext);
        }        
    }
}
