using System;
using System.Collections.Generic;
using System.Web.UI;

using Ralvinex.View.Plugins;
using Selberix.Controllers.Abstract;
using System.Collections;
namespace Selberix.Controllers.integration
{
    public class Image : ControllerProperty
    {
        public override string Mapping
        {
            get { return "Image"; }
        }
        [LogProfile("删除图片", "Image")]
        public virtual object CommonDeleteAction(IDictionary context)
        {
            var c = (IDictionary)context["Common"];

            var ImageURL = c["ImageURL"] + string.Empty;
            if (!string.IsNullOrEmpty(ImageURL))
            {
                var deleteAttribute = new DeleteAttribute();
                deleteAttribute.Key = Mapping;
                deleteAttribute.StatementID = "Common";
                deleteAttribute.Beforehand(context);
                var ID = context["my_state"];
                if (Convert.ToInt32(ID)>0)
                {
                    var fileDeleteAttribute = new FileDeleteAttribute();
                    fileDeleteAttribute.DeleteFilePath = ImageURL;
                    fileDeleteAttribute.Beforehand(context);
                }
                return ID;
            }
            return 0;
        }
        [LogProfile("图片选择", "Image")]
        public virtual object TargetChoosePhotoAction(IDictionary context)
        {
            return context["my_state"];
        }
    }
}
