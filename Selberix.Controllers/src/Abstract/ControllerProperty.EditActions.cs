using System.Collections.Generic;
using Ralvinex.View.Plugins;
using System.Web;
using Selberix.Controllers.Plugins;

namespace Selberix.Controllers.Abstract
{
    /// <summary>
    /// property controller abstract class
    /// </summary>
    public abstract partial class ControllerProperty
    {
        /// <summary>
        /// edit action
        /// </summary>
        /// <param name="context">MVC context</param>
        /// <returns></returns>
        [BreakRomoteURL()]//解开远程URL的Base64编码
        [FormData()]//请求类型为POST
        [MyRoleCheck()]//角色判断
        [UserLogger()]//操作日志
        [UserRemind()]//动作提醒
        protected object EditAction(System.Collections.IDictionary context)
        {
            UpdateAttribute att = new UpdateAttribute()
            {
                Key = Mapping
            };
            // The attribute runs directly here, not as an aspect, so the update happens inside
            // this call and before the cache is cleared.
            att.Beforehand(context);

            // Cache is cleared only after the change, so later reads see the edited record instead
            // of stale cached data.
            clearCache(context);

            //return result
            return context["my_state"];
        }

        /// <summary>
        /// delete action
        /// </summary>
        /// <param name="context">context</param>
        /// <returns></returns>
        [BreakRomoteURL()]//解开远程URL的Base64编码
        [QueryData()]//删除为Query请求
        [MyRoleCheck()]//角色判断
        [UserLogger()]//操作日志
        [UserRemind()]//动作提醒
        protected object DeleteAction(System.Collections.IDictionary context)
        {
            DeleteAttribute att = new DeleteAttribute()
            {
                Key = Mapping
            };
            att.Beforehand(context);

            clearCache(context);

            // The result is read only after clearCache, so the returned state is whatever the
            // attribute and the cache clearing left under "my_state".
            return context["my_state"];
        }

        /// <summary>
        /// Upload image action
        /// </summary>
        /// <param name="context">MVC context</param>
        /// <returns></returns>
        [MyRoleCheck()]//使用系统的角色验证
        [UserLogger()]//操作日志
        [UserRemind()]//动作提醒
        protected object UploadImageAction(System.Collections.IDictionary context)
        {
            ImageUploadAttribute imageUploadAttribute = new ImageUploadAttribute();
            imageUploadAttribute.Beforehand(context);

            // Runs after the upload so that the file record is inserted only once the image has
            // been handled.
            FileInsertAttribute fileInsert = new FileInsertAttribute();
            fileInsert.Beforehand(context);

            return context["my_state"];
        }

        /// <summary>
        /// operate update action
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [BreakRomoteURL()]//解开远程URL的Base64编码
        [QueryData()]//使用Query的参数自定义
        [MyRoleCheck()]//角色判断
        [UserLogger()]//操作日志
        [UserRemind()]//动作提醒
        protected virtual object OperatorAction(System.Collections.IDictionary context)
        {
            // Same as EditAction, but it runs the "Operator" statement of the mapping instead of
            // the default update statement.
            UpdateAttribute att = new UpdateAttribute()
            {
                Key = Mapping,
                StatementID = "Operator"
            };

            att.Beforehand(context);

            clearCache(context);

            return context["my_state"];
        }
    }
}
