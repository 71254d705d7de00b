using System.Collections;
using System.Collections.Generic;

using Ralvinex.View.Plugins;
using Selberix.Controllers.Plugins;

namespace Selberix.Controllers.Abstract
{
    /// <summary>
    /// 控制器处理请求和执行操子类
    /// </summary>
    public abstract partial class ControllerProperty
    {
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [Update(StatementID = "Common")]
        [BreakRomoteURL()]//解开远程URL的Base64编码
        [FormData()]//请求类型为POST
        [MyRoleCheck()]//角色判断
        [UserLogger()]//操作日志
        [UserRemind()]//动作提醒
        protected object CommonEditAction(IDictionary context)
        {
            // The body only reads back "my_state"; the Update attribute is expected to run the
            // "Common" statement first and store the outcome under that key, so renaming the key
            // here or there breaks the returned state.
            return context["my_state"];
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [Delete(StatementID = "Common")]
        [QueryData()]//删除为Query请求
        [BreakRomoteURL()]//解开远程URL的Base64编码
        [MyRoleCheck()]//角色判断
        [UserLogger()]//操作日志
        [UserRemind()]//动作提醒
        protected object CommonDeleteAction(IDictionary context)
        {
            return context["my_state"];
        }

        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [HasSession]
        [Insert(PostInterval = 30, ValidateKey = "code", StatementID = "Common_")]
        [BreakRomoteURL()]//解开远程URL的Base64编码
        [GUID()]//使用GUID的特性
        [SelectApp()]//选择系统
        [Data()]//使用URL传递的参数
        protected object CommonNewAction_(IDictionary context)
        {
            // HasSession and Insert gate this action: a logged-in session, 30 seconds since the
            // last post, and a matching "code" value. The "Common_" statement differs from the
            // "Common" used by edit and delete.
            return context["my_state"];
        }
    }
}
