/*
 * Security-question steps of the password workflow. MyAnswerAction hashes the submitted question
 * and answer as they are stored, runs the "MyAnswer" lookup, and returns its total column as the
 * status. MyPasswordAction and MyAnswer only hand back the state or the context.
 */
using System;
using System.Collections.Generic;
using Ralvinex.DALService.Map;
using Selberix.Controllers.Abstract;
using Ralvinex.Core;
using System.Collections;
using Ralvinex.DALService;

namespace Selberix.Controllers.integration
{
	public partial class User : ControllerProperty
	{
        #region 设置工作流
       

		#region 设置密保关卡

		/// <summary>
        /// 设置密保(控制跳转)
		/// </summary>
		public virtual object MyPasswordAction(System.Collections.IDictionary context) {
            return context["my_state"];
		}


		#endregion

		#region 填写密保答案关卡
		/// <summary>
        /// 填写密保答案(初始化)
        /// </summary>
		public virtual IDictionary MyAnswer(System.Collections.IDictionary context) {
            return context;
		}

		/// <summary>
        /// 填写密保答案(控制跳转)
		/// </summary>
		[Ralvinex.View.Plugins.FormData, Ralvinex.View.Plugins.TryLogin]
		public virtual object MyAnswerAction(System.Collections.IDictionary context) {
            String key;
            Map map;
            key = context["Question"] + string.Empty;

            // "1" means the custom question text is in Question2.
            if (key == "1")
                key = context["Question2"] + string.Empty;

            context["Question"] = StringFactory.TMd5(key);
            context["Answer"] = StringFactory.TMd5(context["Answer"]+string.Empty);

            map = Map.GetMap("Jobmate.Admin_User");
            // The whole result row is kept in the context under "MyAnswer"; a null result makes
            // the next line throw NullReferenceException.
            context["MyAnswer"] = map.Get("MyAnswer", context);
            // The row's total value becomes my_state unchanged.
            context["my_state"] = ((IDictionary)context["MyAnswer"])["total"];

            return context["my_state"];
		}

		#endregion

		#endregion
	}
}
