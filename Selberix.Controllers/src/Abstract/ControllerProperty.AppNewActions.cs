/*
 * Three insert actions differ mainly in their attributes; each builds an InsertAttribute keyed by
 * the controller's Mapping with statement ID Common_, runs Beforehand on the context, then returns
 * the context's my_state entry.
 */
using Ralvinex.View.Plugins;
using System.Collections;

namespace Selberix.Controllers.Abstract
{
    public abstract partial class ControllerProperty
    {
        /// <summary>
        /// 通常新增操作
        /// </summary>
        /// <param name="context">上下文信息</param>
        /// <returns>返回对象</returns>
        [HasSession]
        [BreakRomoteURL()]//解开远程URL的Base64编码
        [LongID()]//使用LongID(10000000000~1000000000)
        [IP()]//IP限制
        [SelectApp()]//选择系统
        [Data()]//使用URL传递的参数
        protected object CommonNewLongAction_(IDictionary context)
        {
            InsertAttribute insert = new InsertAttribute();
            insert.Key = Mapping;
            // Only this session-bound variant sets PostInterval to 30 and ValidateKey to code; the
            // other two keep InsertAttribute's defaults.
            insert.PostInterval = 30;
            insert.ValidateKey = "code";
            insert.StatementID = "Common_";
            // The my_state entry is read only after Beforehand returns, so it reflects the context
            // as Beforehand leaves it.
            insert.Beforehand(context);
            return context["my_state"];
        }

        /// <summary>
        /// 通常新增操作
        /// </summary>
        /// <param name="context">上下文信息</param>
        /// <returns>返回对象</returns>
        [BreakRomoteURL()]//解开远程URL的Base64编码
        [GUID()]//使用GUID的特性
        [IP()]//IP限制
        [SelectApp()]//选择系统
        [Data()]//使用URL传递的参数
        protected object CommonNewNotSessionAction_(IDictionary context)
        {
            // Same steps as above, but with no HasSession attribute and with GUID in place of
            // LongID.
            InsertAttribute insert = new InsertAttribute();
            insert.Key = Mapping;
            insert.StatementID = "Common_";
            insert.Beforehand(context);
            return context["my_state"];
        }

        /// <summary>
        /// 通常新增操作
        /// </summary>
        /// <param name="context">上下文信息</param>
        /// <returns>返回对象</returns>
        [BreakRomoteURL()]//解开远程URL的Base64编码
        [LongID()]//使用LongID(10000000000~1000000000)
        [IP()]//IP限制
        [SelectApp()]//选择系统
        [Data()]//使用URL传递的参数
        protected object CommonNewLongNotSessionAction_(IDictionary context)
        {
            // Matches the first action without HasSession and without the interval and
            // validate-key settings.
            InsertAttribute insert = new InsertAttribute();
            insert.Key = Mapping;
            insert.StatementID = "Common_";
            insert.Beforehand(context);
            return context["my_state"];
        }
    }
}
