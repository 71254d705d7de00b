/*
 * Controller for site messages on the Jobmate.Messages map: inbox and outbox lists, sending,
 * reading, deleting and per-user message counts. Most actions delegate to ControllerProperty.
 * Sending, CommonDeleteAction and CommonDetail also call MyLoginAttribute.ClearMemberCache after
 * the base call, whereas CommonDetail1 and CommonDeleteAction1 return the base result without it.
 * The attribute list on each action decides its login, role and query handling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
 using Selberix.Controllers.Abstract; 
using Selberix.Controllers.Plugins;
using Ralvinex.View.Plugins;

namespace Selberix.Controllers.integration
{
    public class Message:Selberix.Controllers.Abstract.ControllerProperty
    {
        public override string Mapping
        {
            get
            {
                return "Jobmate.Messages";
            }
        }


        /// <summary>
        /// 收件箱
        /// </summary>
        [QueryData, MyLogin, MyRoleCheck]
        public virtual IDictionary Inbox(IDictionary context)
        {
            // Inbox and SendBox both use CommonManageList and differ only in SendBox's Filter
            // attribute, which sets SendBox to 1.
            return CommonManageList(context);
        }

        #region 站内信息管理


        public virtual IDictionary CommonNew(IDictionary context)
        {
            
            return base.CommonNew(context);
        }

        public virtual IDictionary New(IDictionary context)
        {
            return base.New(context);
        }
        public virtual object NewAction(IDictionary context)
        {

            return base.NewAction(context);
        }
        public virtual object NewLongAction(IDictionary context)
        {
            return base.NewLongAction(context);
        }
        [HasSession]
        public virtual object CommonNewAction(IDictionary context)
        {
            // The base result is turned into a string. A non-empty string is passed to
            // ClearMemberCache, while an empty or null result clears nothing.
            string result = base.CommonNewAction(context) + string.Empty;

            if (!string.IsNullOrEmpty(result))
            {
                var myLogin = new Selberix.Controllers.Plugins.MyLoginAttribute();
                myLogin.ClearMemberCache(result);
            }
            return result;
        }

        public virtual object CommonDeleteAction(IDictionary context)
        {

            // Convert.ToInt32 throws if the base returns non-numeric text. Only a positive count
            // triggers the argument-less ClearMemberCache.
            var result = Convert.ToInt32(base.CommonDeleteAction(context));
            if (result > 0)
            {
                var myLogin = new Selberix.Controllers.Plugins.MyLoginAttribute();
                myLogin.ClearMemberCache();
            }
                
            return result;
        }
        public virtual IDictionary CommonDetail(IDictionary context)
        {
            base.CommonDetail(context);
            // The base call leaves the record under Common. Its ToID is lowercased before the
            // cache is cleared for it, and a missing ToID throws on ToString. The method returns
            // the context rather than the base return value.
            var item = (IDictionary)context["Common"];
            
            if (item != null)
            {
                var toId = item["ToID"].ToString().ToLower();
                var myLogin = new Selberix.Controllers.Plugins.MyLoginAttribute();
                myLogin.ClearMemberCache(toId);
            }
            return context;

        }
        #endregion
        #region 站内信息管理2
        [QueryData, MyLogin, MyRoleCheck]
        public virtual IDictionary CommonDetail1(IDictionary context)
        {


            return base.CommonDetail(context);

        }
        #endregion

        #region 发件箱

        [QueryData, MyLogin, MyRoleCheck, Filter(Key = "SendBox", Value = "1")]
        public virtual IDictionary SendBox(IDictionary context)
        {
            return CommonManageList(context);
        }


        [Delete(StatementID = "Common"), QueryData, BreakRomoteURL, MyRoleCheck, UserLogger]
        public virtual object CommonDeleteAction1(IDictionary context)
        {
            return base.CommonDeleteAction(context);

        }
        #endregion
        #region 用户查看系统消息
        [MyRoleCheck("用户查看系统消息", 1001601), MyLogin, Get(StatementID = "MessageTotal")]
        public virtual object GetMessage(IDictionary context)
        {
            // The Get attribute names the MessageTotal statement, and this method returns whatever
            // is stored under that key.
            return context["MessageTotal"];
        }

        [Select(IsShowAll = true, PageSize = 10, StatementID = "UserMessages"), MyRoleCheck("用户查看系统消息", 1001601), MyLogin]
        public virtual object GetMessages(IDictionary context)
        {
            // The UserMessages rows, with the attribute setting PageSize to 10, are serialized to
            // JSON. The cast throws if the value is not an IList of IDictionary.
            return Ralvinex.Core.StringFactory.ConvertJson((IList<IDictionary>)context["UserMessages"]);
        }
        #endregion
    }
}
