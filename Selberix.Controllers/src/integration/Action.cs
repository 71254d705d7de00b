/*
 * Admin controller for action records of the Jobmate.Admin_Actions mapping, built on
 * ControllerProperty. Page methods return the context, and the Action methods return my_state or
 * the base result, with the listed attributes supplying the rest. Edit and delete delegate to the
 * base implementations, and clearCache only adds UserCachePlugin around the base call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using Ralvinex.View;
using Ralvinex.View.Plugins;
using Selberix.Controllers.Abstract;
using Selberix.Controllers.Plugins;
using Selberix.Controllers.Plugins.Class;

namespace Selberix.Controllers.integration {
    [Serializable]
    public class Action : ControllerProperty {
        public override string Mapping { get { return "Jobmate.Admin_Actions"; } }
        [UserCachePlugin] protected override void clearCache(IDictionary context) {
            base.clearCache(context);
        }
        /// <summary>
        ///    分享链接
        /// </summary>
        /// <QueryKeys>
        ///    q:检索关键字
        ///    userID:用户Id
        /// </QueryKeys>
        /// <ResultKey>
        ///     ID:主键
        /// </ResultKey>
        [MyLogin, MyRoleCheck, ClassPlugin, Pagination, QueryData]
        public virtual IDictionary ChooseShare(IDictionary context) {
            return context;
        }

        /// <summary>
        ///    我的好友和群组
        /// </summary>
        /// <QueryKeys>
        ///    userID:用户Id
        ///    q:检索关键字
        /// </QueryKeys>
        [MyRoleCheck, Insert, UserLogger, BreakRomoteURL, Data]
        public virtual object ChooseShareAction(IDictionary context) {
            // Returns my_state as found in the context; this method sets nothing itself.
            return context["my_state"];
        }
        /// <summary>
        ///    分享列表
        /// </summary>
        /// <QueryKeys>
        ///    q:检索关键字
        ///    userID:用户Id
        /// </QueryKeys>
        /// <ResultKey>
        ///     ID:主键
        /// </ResultKey>
        [MyLogin, MyRoleCheck, Get, Pagination, QueryData]
        public virtual IDictionary ManageList(IDictionary context) {
            return context;
        }

        /// <summary>
        /// 添加友情链接
        /// </summary>
        /// <QueryKeys>
        /// </QueryKeys>
        [MyLogin, MyRoleCheck, ClassPlugin, Select, QueryData, GUID]
        public virtual IDictionary New(IDictionary context) {
            // Adds the controller assembly name so that it travels with the returned context to
            // the new-record page.
            context["ControllerAssemblyName"] = Const.ControllerAssemblyName;
            return context;
        }
        /// <summary>
        /// 添加友情链接
        /// </summary>
        /// <QueryKeys>
        /// </QueryKeys>
        [MyRoleCheck, Insert, UserLogger, BreakRomoteURL, FormData, Filter]
        public virtual object NewAction(IDictionary context) {
            return context["my_state"];
        }
        /// <summary>
        /// 编辑友情链接
        /// </summary>
        /// <QueryKeys>
        ///    ID:编辑的记录的主键
        /// </QueryKeys>
        [ClassPlugin, Get, QueryData]
        public virtual IDictionary Edit(IDictionary context) {
            // Adds the controller assembly name before returning the context, the same way New
            // does.
            context["ControllerAssemblyName"] = Const.ControllerAssemblyName;
            return context;
        }
        /// <summary>
        /// 编辑友情链接
        /// </summary>
        /// <QueryKeys>
        ///    ID:编辑的记录的主键        
        /// </QueryKeys>
        [AppCachePlugin(CacheKey = "Jobmate.Admin_Actions", AdditionalKey = "ID")]
        [Filter]
        public virtual object EditAction(IDictionary context) {

            return base.EditAction(context);
        }
        /// <summary>
        /// 删除记录
        /// </summary>
        /// <QueryKeys>
        ///    ID:删除的记录的主键（多条记录用逗号分隔）        
        /// </QueryKeys>
        public virtual object DeleteAction(IDictionary context) {
            return base.DeleteAction(context);
        }
    }
}
