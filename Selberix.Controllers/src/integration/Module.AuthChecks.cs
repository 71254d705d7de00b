/*
 * Authorization checkpoints for module maintenance. Two submit handlers report the status string
 * that the authorize and role plugins leave in "my_state". A detail page returns the context
 * filled by the template and QueryData plugins for rendering.
 */
using System.Collections;
using System.Collections.Generic;
using Ralvinex;
using Selberix.Controllers.Abstract;
using System.Reflection;
using System.Web;
using Ralvinex.View.Plugins;
using Selberix.Controllers.Plugins;


namespace Selberix.Controllers.integration
{
    public partial class Module : ControllerProperty
    {
        /// <summary>
        /// Module 更新前検査
        /// </summary>
        [FormData]
        [UserLogger]
        [BreakRomoteURL]
        [IP("HTTP_X_FORWARDED_FOR", new string[]{"*"})]
        [AuthorizePlugin]
        [MyRoleCheck]
        public virtual object AuthEditAction(IDictionary context)
        {
            // ToString throws NullReferenceException when no plugin has set "my_state", so this
            // handler relies on the chain always filling it.
            return context["my_state"].ToString();
        }

        /// <summary>
        /// Module 登録前検査
        /// </summary>
        [Ralvinex.View.Plugins.Data]
        [UserLogger]
        [IP("HTTP_X_FORWARDED_FOR", new string[]{"*"})]
        [AuthorizePlugin]
        [MyRoleCheck]
        public virtual object AuthOptAction(IDictionary context)
        {
            // This has the same contract as AuthEditAction, but the request values come from the
            // Data plugin instead of FormData, and there is no BreakRomoteURL step.
            return context["my_state"].ToString();
        }

        /// <summary>
        /// モジュール情報下表示の実装
        /// </summary>
        [MyLogin]
        [TemplateFolder]
        [AuthorizePlugin]
        [MyRoleCheck]
        [QueryData]
        public virtual IDictionary AuthMinDetail(IDictionary context)
        {
            // The page renders whatever TemplateFolder and QueryData put into the context.
            return context;
        }
    }
}
