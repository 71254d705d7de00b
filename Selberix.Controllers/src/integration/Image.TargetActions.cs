/*
 * Defines two image actions whose bodies return only the value stored under the "my_state" key of
 * the context they receive. The bodies do nothing else, so any further behaviour of either action
 * comes from the attributes placed on it. Both methods are virtual, so a subclass can replace what
 * they return.
 */
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;
using log4net;
using Selberix.Controllers.Abstract;
using Ralvinex.DALService;
using Ralvinex.AOP.MonoRPC;
using Ralvinex.AOP.Log;
using Ralvinex.AOP.Exceptions;
namespace Selberix.Controllers.integration
{
    /// <summary>
    /// 图片控制器
    /// </summary>
    public partial class Image : Selberix.Controllers.Abstract.ControllerProperty
    {
        /// <summary>
        /// 获取图片实体
        /// </summary>
        [EntityListStateTransactionAttribute]
        [Selberix.PostSharp.ActionMonitor]
        [LogDebugParametersAndReturnValue]
        [LogHandleExceptions, LogException]
        [Plugins.PostType]// 类型设置，	添加Action
        [Plugins.MyRoleCheck]
        [Ralvinex.View.Plugins.Data]
        [Ralvinex.View.Plugins.IP]
        [Ralvinex.View.Plugins.Update]
        [Ralvinex.View.Plugins.BreakRomoteURL]
        [Plugins.UserLogger]
        public virtual object TargetPhotoEditAction(IDictionary context)
        {
            // Returns whatever sits under "my_state", so the result depends on what filled the
            // context before this call; the key is not checked here.
            return context["my_state"];
        }

        /// <summary>
        /// This stack matches the edit action's, except that Delete takes the place of Update.
        /// </summary>
        [EntityListStateTransactionAttribute]
        [Selberix.PostSharp.ActionMonitor]
        [LogDebugParametersAndReturnValue]
        [LogHandleExceptions, LogException]
        [Plugins.PostType]// 类型设置，	添加Action
        [Plugins.MyRoleCheck]
        [Ralvinex.View.Plugins.Data]
        [Ralvinex.View.Plugins.IP]
        [Ralvinex.View.Plugins.Delete]
        [Ralvinex.View.Plugins.BreakRomoteURL]
        [Plugins.UserLogger]
        public virtual object TargetDeleteAction(IDictionary context)
        {
            // This is the same return as the edit action's, so the two actions differ only in
            // their attributes.
            return context["my_state"];
        }
    }
}
