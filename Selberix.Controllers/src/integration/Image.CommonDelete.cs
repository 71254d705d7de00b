/*
 * Deletes an image record together with its stored file, and records image picks.
 * CommonDeleteAction reads the image row loaded into "Common" and removes the file only when the
 * row has a URL and the delete status in "my_state" is positive. It does this by calling
 * FileDeleteAttribute's Beforehand directly. TargetChoosePhotoAction just returns the insert
 * status.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;

using Ralvinex.View.Plugins;
using Selberix.Controllers.Abstract;
using System.Collections;
namespace Selberix.Controllers.integration
{
    public partial class Image : ControllerProperty
    {
        [LogProfile("删除图片", "Image")]
        [Plugins.PostType]// 类型设置，	添加Action
        [Plugins.MyRoleCheck]
        [Ralvinex.View.Plugins.Get(StatementID = "Common")]
        [Ralvinex.View.Plugins.QueryData]
        [Ralvinex.View.Plugins.BreakRomoteURL]
        [Plugins.Image.ImageTargetPowerPlugin]
        public virtual object CommonDeleteAction(IDictionary context)
        {
            // This row is loaded by the Get plugin under StatementID "Common"; if it is absent the
            // cast yields null and the next indexer throws.
            var image = (IDictionary)context["Common"];

            // Appending string.Empty turns a null URL into "", so an image with no file skips
            // straight to the final return 0.
            var imageUrl = image["ImageURL"] + string.Empty;
            if (!string.IsNullOrEmpty(imageUrl))
            {
                // 记录已由ControllerProperty.CommonDeleteAction的[Delete(StatementID = "Common")]在动作之前删除
                var deletedRows = context["my_state"];
                // Convert.ToInt32 maps a null state to 0, so the file is removed only after at
                // least one row was deleted; for example a state of 1 deletes the file, while 0 or
                // null keeps it.
                if (Convert.ToInt32(deletedRows)>0)
                {
                    // The attribute is used as a plain object here: its target path is set first
                    // and Beforehand is then invoked with the current context.
                    var fileDeleteAttribute = new FileDeleteAttribute();
                    fileDeleteAttribute.DeleteFilePath = imageUrl;
                    fileDeleteAttribute.Beforehand(context);
                }
                // The raw row count is returned whether or not a file was removed.
                return deletedRows;
            }
            return 0;
        }
        [LogProfile("图片选择", "Image")]
        [Plugins.PostType]// 类型设置，	添加Action
        [Plugins.MyRoleCheck]
        [Ralvinex.View.Plugins.Data]
        [Ralvinex.View.Plugins.Insert]
        public virtual object TargetChoosePhotoAction(IDictionary context)
        {
            return context["my_state"];
        }
    }
}
