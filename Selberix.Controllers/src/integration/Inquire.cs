/*
 * Customer inquiry controller whose action bodies do almost nothing: each one returns either the
 * incoming context dictionary or its "my_state" entry. Everything else about an action comes from
 * the attributes stacked on it, such as role lists, logging paths and page targets. Mapping
 * supplies the fixed key this controller registers under.
 */
using System.Collections.Generic;
using System.Web;
using Ralvinex.View.Plugins;
using System.Collections;
using Selberix.Controllers.Plugins;
using Selberix.Controllers.Abstract;

namespace Selberix.Controllers.integration
{
    /// <summary>
    /// 客户查询 
    /// </summary>
    public class Inquire  : ControllerProperty
    {
        /// <summary>
        /// Overrides the base controller's mapping with a constant, so every call returns the same
        /// key.
        /// </summary>
        public override string Mapping
        {
            get
            {
                return "Jobmate.Inquires";
            }
        }

        [HasSession]
        [MyLogin,Filter,IP]
        /// <summary>
        /// 长途进入客户查询后的查询记录的前置方法  
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public virtual object CommonNewLongAction_(IDictionary context)
        {
           
            // Passes the context unchanged to the base implementation and returns whatever it
            // produces.
            return base.CommonNewLongAction_(context);
        }

        #region MyInquire 通用查询入口
        [MyLogin,MyRoleCheck(role = "client_filter,other_filter"),Pagination,QueryData]
        public virtual IDictionary MyInquire(IDictionary context)
        {
          
            // Returns the same dictionary it received, so the caller sees whatever entries were
            // placed in it around this call.
            return context;
        }
        #endregion

        [MyLogin,MyRoleCheck(role = "client_filter"),Pagination,QueryData]
        public virtual IDictionary CustomerInquireList(IDictionary context) {
            // Works the same way as MyInquire, but its role check lists only "client_filter".
            return context;
        }

        #region InquireDeleteAction 客户查询删除功能
        [UserLogger(command ="客户管理",query = "/inquire/deleteAction.htm", type = ControllerExecType.ACTION_EXEC,form = "/inquire/CustomerList.htm"),BreakRomoteURL]
        [MyRoleCheck(role = "client_filter,other_filter,d1_client_filter,v3_client_filter,service_filter"),Delete,QueryData]
        public virtual object InquireDeleteAction(IDictionary context) {
            // Returns only the "my_state" entry instead of the whole context, so the caller gets a
            // single status value.
            return context["my_state"];
        }
        #endregion
        
        #region InquireFromDeleteAction 长途查询删除功能
        [UserLogger(command ="客户管理",query = "/inquire/excel_deleteAction.htm", type = ControllerExecType.ACTION_EXEC,form = "/inquire/excel_customerList.htm"),BreakRomoteURL]
        [MyRoleCheck(role = "client_filter_long,d1_client_filter"),Delete,QueryData]
        public virtual object InquireFromDeleteAction(IDictionary context) {
            // Works the same way as InquireDeleteAction, but with different logged paths and a
            // different role list.
            return context["my_state"];
        }
        #endregion


      

        #region InquireReplay 客户查询回复
        [Get("inquire/inquireDetailNew.html")]
        [MyLogin,MyRoleCheck(role ="client_filter,d1_client_filter,other_filter,v3_client_filter,service_filter", data_scope = "DATA_SCOPE"),QueryData]
        /// <summary>
        /// 查询数据后用get跳转到回复页面
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public virtual IDictionary InquireReplay(IDictionary context)
        {
            // Differs from InquireDetail only in its Get page and in the data_scope argument on
            // its role check.
            return context;
        }
        #endregion


        #region InquireDetail 客户查询详情
        [Get("inquire/inquireDetail.html")]
        [MyLogin,MyRoleCheck(role ="client_filter,d1_client_filter,other_filter,v3_client_filter,service_filter"),QueryData]
        /// <summary>
        /// 查询数据后用get跳转到详情页面
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public virtual IDictionary InquireDetail(IDictionary context)
        {
            return context;
        }
        #endregion

        #region InquireReplayAction 客户查询回复提交

        [UserLogger(command ="客户管理",query = "/inquire/inquireReplayAction.htm", type = ControllerExecType.ACTION_EXEC,form = "/inquire/CustomerList.htm"),BreakRomoteURL]
        [MyRoleCheck(role ="client_filter,d1_client_filter,other_filter,v3_client_filter,service_filter"),LongID,FormData, Update]
        [Filter,IP]
        public virtual object InquireReplayAction(IDictionary context) {
            // Returns "my_state" like the delete actions, while its attributes add LongID,
            // FormData and Update.
            return context["my_state"];
        }
        #endregion
    }
}
