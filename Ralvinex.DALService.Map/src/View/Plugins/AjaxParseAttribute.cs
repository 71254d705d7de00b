/*
 * Before the action runs, renders the request context through the current action's template and
 * stores the rendered output under TempleteKey.
 */
using System;
using System.Collections;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 以当前动作的模板渲染context，结果放入context["TempleteKey"]
    /// </summary>
    [Serializable]
    public class AjaxParseAttribute : BeforehandCommonAttribute
    {
        public override void Beforehand(IDictionary myContext)
        {
            myContext["TempleteKey"] = TemplateProcess.Output(myContext, ControllerHandler.TemplateName(null));
        }
    }
}
