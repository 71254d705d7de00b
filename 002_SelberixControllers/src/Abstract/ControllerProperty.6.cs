using System.Collections;
using System.Collections.Generic;

using Ralvinex.Core.Resource;
using Ralvinex.Core.Extension;
using Ralvinex.Core.Extension.Encode;
using Ralvinex.View.Plugins;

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
        protected object CommonNewAction_(IDictionary context)
        {
            // HasSession and Insert gate this action: a logged-in session, 30 seconds since the
            // last post, and a matching "code" value. The "Common_" statement differs from the
            // "Common" used by edit and delete.
            return context["my_state"];
        }
    }
}
