/*
 * Changes a member's security question and answer. The current and new question/answer pairs are
 * each resolved (a question value of "1" selects the custom-text field) and hashed with
 * StringFactory.TMd5. The "MyAnswer" update statement of the user mapping then runs against the
 * context. Setting returns the context filled by the "Setting" Get statement.
 */
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selberix.Controllers.Abstract;
using Ralvinex.DALService.Map;
using Ralvinex.Core;

namespace Selberix.Controllers.integration
{
    /// <summary>
    /// 会员登录
    /// </summary>
    public partial class User : ControllerProperty
    {

        /// <summary>
        /// 更改会员密码问题
        /// </summary>
        /// <param name="context">变量组</param>
        /// <returns>状态信息</returns>
        [Ralvinex.View.Plugins.FormData, Ralvinex.View.Plugins.TryLogin]
        public virtual object MyAnswerUpdateAction(IDictionary context)
        {
            // A Question value of "1" marks a custom question whose text is in Question2; any
            // other value is itself the question. For example, Question="1" with Question2="pet"
            // hashes "pet", while Question="3" hashes "3".
            string question;
            // Appending string.Empty turns a missing field into "", so absent values are hashed as
            // empty strings instead of throwing.
            if ((context["Question"] + string.Empty) == "1")
                question = context["Question2"] + string.Empty; // 自定义密码问题
            else
                question = context["Question"] + string.Empty; // 系统定义密码问题
            // 密码问题，使用Md5加密保存
            context["Question"] = StringFactory.TMd5(question);
            // 密码答案使用加密保存
            context["Answer"] = StringFactory.TMd5(context["Answer"] + string.Empty);

            // The new pair follows the same rule with NewQuestion and NewQuestion2, reusing the
            // question variable.
            if ((context["NewQuestion"] + string.Empty) == "1")
                question = context["NewQuestion2"] + string.Empty; // 自定义密码问题
            else
                question = context["NewQuestion"] + string.Empty; // 系统定义密码问题
            // 密码问题，使用Md5加密保存
            context["NewQuestion"] = StringFactory.TMd5(question);
            // 密码答案使用加密保存
            context["NewAnswer"] = StringFactory.TMd5(context["NewAnswer"] + string.Empty);

            // The update result is written to my_state and returned in one expression, so the
            // caller and any later plugin see the same status.
            Map map = Map.GetMap("Jobmate.Admin_User");
            // 执行修改操作，操作结果以状态值形式回传
            return context["my_state"] = map.Update("MyAnswer", context);
        }

        /// <summary>
        /// 显示当前设置
        /// </summary>
        /// <param name="context">输入参数</param>
        /// <returns>当前会员设置信息</returns>
        [Ralvinex.View.Plugins.TryLogin, Ralvinex.View.Plugins.Get(StatementID = "Setting")]
        public virtual IDictionary Setting(IDictionary context)
        {
            return context;
        }
    }
}
