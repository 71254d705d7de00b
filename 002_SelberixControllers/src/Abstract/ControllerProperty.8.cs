using System.Collections;
using System.Web;
using System.Web.Security;
using Ralvinex.DataAssistant;
using Ralvinex.View;
using Ralvinex.View.Plugins;
using Selberix.Controllers.Plugins;
using Selberix.Models;
using Ralvinex;
using System.Collections.Generic;
using JmDAL;

namespace Selberix.Controllers.Abstract
{
    /// <summary>
    /// 控制器调用类，实现在指定目录下的对应网页调用对应的类
    /// </summary>
    public abstract partial class ControllerProperty
    {

        #region MyLoginAttribute

        /// <summary>
        /// Empty hook for a subclass to override. The attributes run around the call, so an
        /// override keeps the query-data, login and role checks without repeating them.
        /// </summary>
        [QueryData()]//使用Query的参数自定义
        [MyLoginAttribute()]//使用加密验证
        [MyRoleCheck()]
        protected virtual void ManageList(IDictionary myContext)
        {
            
        }

        [QueryData()]
        [MyLoginAttribute()]//使用加密验证
        [MyRoleCheck()]
        protected virtual void New(IDictionary myContext)
        {
            
        }

        [QueryData()]
        [MyLoginAttribute()]//使用加密验证
        [MyRoleCheck()]
        protected virtual void Edit(IDictionary myContext)
        {
            
        }

        [QueryData()]//使用Query的参数自定义
        [MyLoginAttribute()]//使用加密验证
        [MyRoleCheck()]
        protected virtual void Detail(IDictionary myContext)
        {
            
        }

        [QueryData()]
        [MyLoginAttribute()]//使用加密验证
        [MyRoleCheck()]
        protected virtual void CommonManageList(IDictionary myContext)
        {
            
        }

        [QueryData()]
        [MyLoginAttribute()]//使用加密验证
        [MyRoleCheck()]
        protected virtual void CommonNew(IDictionary myContext)
        {

        }

        [QueryData()]
        [MyLoginAttribute()]//使用加密验证
        [MyRoleCheck()]
        protected virtual void CommonEdit(IDictionary myContext)
        {
            
        }

        [QueryData()]//使用Query的参数自定义
        [MyLoginAttribute()]//使用加密验证
        [MyRoleCheck()]
        protected virtual void CommonDetail(IDictionary myContext)
        {
            
        }

        /// <summary>
        /// The trailing-underscore variants keep the login check but drop the role check, so any
        /// signed-in user reaches them.
        /// </summary>
        [QueryData()]
        [Selberix.Controllers.Plugins.MyLoginAttribute()]//使用加密验证
        protected virtual void CommonManageList_(IDictionary myContext)
        {
            
        }

        [QueryData()]
        [Selberix.Controllers.Plugins.MyLoginAttribute()]//使用加密验证
        protected virtual void CommonNew_(IDictionary myContext)
        {
            
        }

        [QueryData()]
        [Selberix.Controllers.Plugins.MyLoginAttribute()]//使用加密验证
        protected virtual void CommonDetail_(IDictionary myContext)
        {
            
        }
        #endregion

        #region MyRoleCheckAttribute

        /// <summary>
        /// On this hook the logger is listed first, while on most other action hooks it comes after
        /// the role check. Keep that difference in mind if the attribute order sets the order in
        /// which they run.
        /// </summary>
        [UserLogger()] //用户操作日志
        [GUID()]//使用GUID的特性
        [BreakRomoteURL()]//解开远程URL的Base64编码
        [FormData()]//请求类型为POST
        [MyRoleCheck()]//角色验证
        protected virtual void NewAction(IDictionary myContext)
        {

        }

        /// <summary>
        /// Same checks as NewAction, but the new record gets a LongID instead of a GUID. This hook
        /// has no IP check.
        /// </summary>
        [BreakRomoteURL()]//解开远程URL的Base64编码
        [LongID()]//使用LongID(10000000000~1000000000)
        [FormData()]//提供POST数据的支持
        [MyRoleCheck()]//系统角色验证验证
        [UserLogger()]//操作日志
        protected virtual void NewLongAction(IDictionary myContext)
        {

        }

        [BreakRomoteURL()]//解开远程URL的Base64编码
        [FormData()]//请求类型为POST
        [MyRoleCheck()]//角色判断
        [UserLogger()]//操作日志
        protected virtual void EditAction(IDictionary myContext)
        {
            
        }

        /// <summary>
        /// Delete arrives as query data, not form data, so it goes through the same query binding
        /// as the list pages.
        /// </summary>
        [BreakRomoteURL()]//解开远程URL的Base64编码
        [QueryData()]//删除为Query请求
        [MyRoleCheck()]//角色判断
        [UserLogger()]//操作日志
        protected virtual void DeleteAction(IDictionary myContext)
        {
            
        }

        /// <summary>
        /// This upload hook carries no login, form-data or remote-URL attributes, only the role
        /// check and the log.
        /// </summary>
        [MyRoleCheck()]//使用系统的角色验证
        [UserLogger()]//操作日志
        protected virtual void UploadImageAction(IDictionary myContext)
        {

        }

        [BreakRomoteURL()]//解开远程URL的Base64编码
        [QueryData()]//使用Query的参数自定义
        [MyRoleCheck()]//角色判断
        [UserLogger()]//操作日志
        protected virtual void OperatorAction(IDictionary myContext)
        {

        }

        /// <summary>
        /// The int argument is passed to the override as given; nothing here reads or limits it.
        /// </summary>
        [MyRoleCheck()]//角色判断
        [UserLogger()]//操作日志
        protected virtual void UploadImageWidthAction(IDictionary myContext, int Intvar)
        {

        }

        /// <summary>
        /// The Common* create hooks add an IP check on top of the same checks as NewAction.
        /// </summary>
        [BreakRomoteURL()]//解开远程URL的Base64编码
        [GUID()]//使用GUID的特性
        [FormData()]//请求类型为POST
        [MyRoleCheck()]//角色验证
        [UserLogger()]//操作日志
        [IP()]//IP限制
        protected virtual void CommonNewAction(IDictionary myContext)
        {

        }

        [BreakRomoteURL()]//解开远程URL的Base64编码
        [LongID()]//使用LongID(10000000000~1000000000)
        [FormData()]//提供POST数据的支持
        [MyRoleCheck()]//系统角色验证验证
        [UserLogger()]//操作日志
        [IP()]//IP限制
        protected virtual void CommonNewLongAction(IDictionary myContext)
        {

        }
        /// <summary>
        /// Despite the NotSession name, these attributes match CommonNewAction exactly, so any
        /// difference in session handling has to come from the override.
        /// </summary>
        [BreakRomoteURL()]//解开远程URL的Base64编码
        [GUID()]//使用GUID的特性
        [FormData()]//请求类型为POST
        [MyRoleCheck()]//角色验证
        [UserLogger()]//操作日志
        [IP()]//IP限制
        protected virtual void CommonNewNotSessionAction(IDictionary myContext)
        {

        }

        [BreakRomoteURL()]//解开远程URL的Base64编码
        [LongID()]//使用LongID(10000000000~1000000000)
        [FormData()]//提供POST数据的支持
        [MyRoleCheck()]//系统角色验证验证
        [UserLogger()]//操作日志
        [IP()]//IP限制
        protected virtual void CommonNewLongNotSessionAction(IDictionary myContext)
        {

        }
        [BreakRomoteURL()]//解开远程URL的Base64编码
        [FormData()]//请求类型为POST
        [MyRoleCheck()]//角色判断
        [UserLogger()]//操作日志
        protected virtual void CommonEditAction(IDictionary myContext)
        {

        }

        [QueryData()]//删除为Query请求
        [BreakRomoteURL()]//解开远程URL的Base64编码
        [MyRoleCheck()]//角色判断
        [UserLogger()]//操作日志
        protected virtual void CommonDeleteAction(IDictionary myContext)
        {

        }

        /// <summary>
        /// These underscore action hooks carry no role, login or log attributes. They pick the
        /// system and read URL parameters instead of form data.
        /// </summary>
        [BreakRomoteURL()]//解开远程URL的Base64编码
        [GUID()]//使用GUID的特性
        [SelectApp()]//选择系统
        [Data()]//使用URL传递的参数
        protected virtual void CommonNewAction_(IDictionary myContext)
        {

        }

        /// <summary>
        /// Unlike CommonNewAction_, this one also carries the IP check.
        /// </summary>
        [BreakRomoteURL()]//解开远程URL的Base64编码
        [LongID()]//使用LongID(10000000000~1000000000)
        [IP()]//IP限制
        [SelectApp()]//选择系统
        [Data()]//使用URL传递的参数
        protected virtual void CommonNewLongAction_(IDictionary myContext)
        {

        }
        [BreakRomoteURL()]//解开远程URL的Base64编码
        [GUID()]//使用GUID的特性
        [IP()]//IP限制
        [SelectApp()]//选择系统
        [Data()]//使用URL传递的参数
        protected virtual void CommonNewNotSessionAction_(IDictionary myContext)
        {
            
        }

        [BreakRomoteURL()]//解开远程URL的Base64编码
        [LongID()]//使用LongID(10000000000~1000000000)
        [IP()]//IP限制
        [SelectApp()]//选择系统
        [Data()]//使用URL传递的参数
        protected virtual void CommonNewLongNotSessionAction_(IDictionary myContext)
        {

        }
        #endregion

    }
}
