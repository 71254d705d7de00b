/*
 * Deletes, or renders and writes, a widget .shtml file named after the context's PropertyName.
 * Rendering with the FieldToHtml template happens only when Type is "1". Both paths first check
 * with IsInWidgetFolder that the file resolves directly inside the widget folder, and otherwise
 * return silently.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using Ralvinex.View;
using Ralvinex.View.Plugins;
using Ralvinex.Core.Files;

namespace Selberix.Controllers.Plugins
{
    /// <summary>
    /// FieldToHtml
    /// </summary>
    [Serializable]
    public class GenerateWidgetAttribute : ProceedPlugin
    {
        /// <summary>
        /// Defaults to false, so Proceed renders unless IsDelete is set.
        /// </summary>
        bool isDelete = false;

        /// <summary>
        /// isDelete
        /// </summary>
        public bool IsDelete
        {
            set { isDelete = value; }
            get { return isDelete; }
        }

        /// <summary>
        /// widget/propertyName.shtml
        /// </summary>
        /// <param name="myContext">MVC.Context</param>
        public override void Proceed(IDictionary myContext)
        {
            string myPath;
            string myHtml;

            if (IsDelete)
            {
                myPath = Const.TemplatePath + "/integration/field/widget/" + myContext["PropertyName"] + ".shtml";
                if (!IsInWidgetFolder(myPath))
                {
                    return;
                }
                if (FileOpt.HasFile(myPath))
                {
                    FileOpt.FileDel(myPath);
                }
            }
            else
            {
                // Concatenating with an empty string turns a null or missing Type into "", and an
                // integer 1 into "1", which matches.
                if (string.Concat(myContext["Type"], string.Empty) == "1")
                {
                    myPath = "integration/field/FieldToHtml";
                    // The template output is built before the target path is checked, so a
                    // rejected path discards it.
                    myHtml = TemplateProcess.Output(myContext, myPath);

                    myPath = Const.TemplatePath + "/integration/field/widget/" + myContext["PropertyName"] + ".shtml";
                    // A PropertyName such as "../x" resolves to the parent folder and fails this
                    // check.
                    if (!IsInWidgetFolder(myPath))
                    {
                        return;
                    }
                    if (FileOpt.HasFile(myPath))
                    {
                        FileOpt.FileDel(myPath);
                    }
                    FileOpt.WriteFile(myPath, myHtml);
                }
            }
        }

        private static bool IsInWidgetFolder(string path)
        {
            // Trailing separators are trimmed because GetDirectoryName returns the folder without
            // one.
            string widgetDir = Path.GetFullPath(Const.TemplatePath + "/integration/field/widget/")
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string fileDir = Path.GetDirectoryName(Path.GetFullPath(path));
            // Only the immediate folder is compared, so files in subfolders are rejected as well.
            return string.Equals(fileDir, widgetDir, StringComparison.OrdinalIgnoreCase);
        }
    }
}
