/*
 * Renders a template file: each call builds a file engine rooted at Const.TemplatePath and
 * processes templatePath plus ".shtml" with the given context, so "Index" renders "Index.shtml".
 */
using System.Collections;
using Ralvinex.Core.NVelocity;

namespace Ralvinex.View
{
    public static class TemplateProcess
    {
        /// <summary>
        /// 以context渲染模板目录下的 templatePath.shtml
        /// </summary>
        public static string Output(IDictionary context, string templatePath)
        {
            return NVelocityEngineFactory.CreateNVelocityFileEngine(Const.TemplatePath, true).Process(context, templatePath + ".shtml");
        }
    }
}
