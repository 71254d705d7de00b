/*
 * Sets up a login check with fixed input names, keys, a login page and encrypted password
 * checking, and prepares shared data before each check. Beforehand takes a ShareData object from
 * the view cache, building and caching one when none is there. It lets that object process the
 * page context and then calls the base step.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Web;
using Ralvinex;
using System.Web.Security;
using Ralvinex.View.Plugins;
using Selberix.Controllers;

namespace Selberix.Controllers.Plugins
{
    /// <summary>
    /// 带加密验证的验证模式
    /// </summary>
    [Serializable]
    public class MyLoginAttribute : LoginAttribute
    {        
        /// <summary>
        /// 验证功能构造
        /// </summary>
        public MyLoginAttribute()
            : base()
        {
#pragma warning disable 612,618
            this.UserNameInput = "userName";
            this.PasswordInput = "pwd";
            this.RememberInput = "chkState";
            this.ValidateCodeInput = "vcode";
            this.MapKey = "Jobmate.Admin_User";
            this.GetKey = "User";
            this.LoginKey = "Login";
            this.HasMD5 = true; //使用加密验证
            LoginUrl = "~/integration/user/Login.aspx";
            ErrorHits = 0;
            HasSUO = false;
#pragma warning restore 612,618
        }

        /// <summary>
        /// 带登录模式的构造，验证方式与默认相同
        /// </summary>
        public MyLoginAttribute(string mode)
            : this()
        {
        }
        /// <summary>
        /// 在验证前的一些事件
        /// </summary>
        /// <param name="myContext">页面的数据上下文</param>
        public override void Beforehand(IDictionary myContext)
        {
            // One ShareData instance is kept in the view cache under this key, so later calls
            // reuse it instead of loading the assembly again.
            string cdKey = "ShareData";
            var cache = (ShareData)Ralvinex.View.ViewUtility.GetCache(cdKey);
            if (cache == null)
            {
                try
                {
                    // This tries the ShareData type from the controller assembly first. Any
                    // failure to load, find or cast it falls back to the base ShareData.
                    cache = (ShareData)Assembly.Load(Ralvinex.View.Const.ControllerAssemblyName).CreateInstance(Ralvinex.View.Const.ControllerAssemblyName + ".Plugins.ShareData") ?? new ShareData();
                }
                catch
                {
                    cache = new ShareData();
                }
                Ralvinex.View.ViewUtility.SaveCache(cdKey, cache);
            }
            if (cache != null)
            {
                // This runs before base.Beforehand, so whatever it puts into myContext is already
                // there when the base login step runs.
                cache.Proceed(myContext);
            }
            base.Beforehand(myContext);
        }
    }
    
}
