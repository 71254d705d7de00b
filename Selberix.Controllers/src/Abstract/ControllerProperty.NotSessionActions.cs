/*
 * Two protected insert actions run an InsertAttribute with this controller's Mapping and the
 * "Common" statement against the request context, then return the context's "my_state" entry.
 */
using System.Collections;
using Ralvinex.View.Plugins;
using Selberix.Controllers.Plugins;
namespace Selberix.Controllers.Abstract
{
    public abstract partial class ControllerProperty
    {
        /// <summary>
        /// Same body as CommonNewLongNotSessionAction; only the GUID attribute here differs from
        /// LongID there.
        /// </summary>
        [BreakRomoteURL()]//解开远程URL的Base64编码
        [GUID()]//使用GUID的特性
        [FormData()]//请求类型为POST
        [MyRoleCheck()]//角色验证
        [UserLogger()]//操作日志
        [UserRemind()]//动作提醒
        [IP()]//IP限制
        protected object CommonNewNotSessionAction(IDictionary context)
        {
            // Called inline because Key takes this instance's Mapping, which an attribute argument
            // cannot hold.
            new InsertAttribute() { Key = this.Mapping, StatementID = "Common" }.Beforehand(context);
            // Read after Beforehand, so any "my_state" value it stored is returned.
            return context["my_state"];
        }

        [BreakRomoteURL()]//解开远程URL的Base64编码
        [LongID()]//使用LongID(10000000000~1000000000)
        [FormData()]//提供POST数据的支持
        [MyRoleCheck()]//系统角色验证验证
        [UserLogger()]//操作日志
        [UserRemind()]//动作提醒
        [IP()]//IP限制
        protected object CommonNewLongNotSessionAction(IDictionary context)
        {
            // Same insert call as CommonNewNotSessionAction.
            new InsertAttribute() { Key = this.Mapping, StatementID = "Common" }.Beforehand(context);
            return context["my_state"];
        }
    }
}
