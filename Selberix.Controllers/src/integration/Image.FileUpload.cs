/*
 * Controller actions for file and image uploads. Three bodies only return the context, a stored
 * value or a constant. UploadImageAction runs the base upload, fills image fields in the shared
 * context and passes that context to an insert attribute.
 */
using System.Collections;
using Ralvinex.Core;
using Ralvinex.View.Plugins;
using Selberix.Controllers.Abstract;

namespace Selberix.Controllers.integration
{
    public partial class Image : ControllerProperty
    {
        [Plugins.PostType]// 类型设置，被调用Action
        [Plugins.MyRoleCheck]
        [Ralvinex.View.Plugins.Uploader]
        [Ralvinex.View.Plugins.FileInsert]
        [Plugins.UserLogger]
        public virtual object UploadFileAction(IDictionary context)
        {
            // The body does no work itself and returns whatever the context holds under my_state,
            // or null if nothing set it.
            return context["my_state"];
        }

        [Plugins.PostType]// 类型设置，添加页面
        [Plugins.MyRoleCheck]
        [Plugins.MyLogin]
        [Ralvinex.View.Plugins.FileMemory]
        [Ralvinex.View.Plugins.QueryData]
        public virtual IDictionary FileNewInBox(IDictionary context)
        {
            return context;
        }

        [Plugins.PostType]// 类型设置，	添加Action
        [Plugins.MyRoleCheck]
        [Ralvinex.View.Plugins.BreakRomoteURL]
        [Ralvinex.View.Plugins.LongID]
        [Ralvinex.View.Plugins.FormData]
        [Ralvinex.View.Plugins.Insert]
        public virtual object FileNewAction(IDictionary context)
        {
            // Returns the constant 1 whatever the context holds.
            return 1;
        }

        [Plugins.PostType]// 类型设置，被调用Action
        public virtual object UploadImageAction(IDictionary context)
        {
            var baseResult = base.UploadImageAction(context);
            // Read only after the base call, so any my_state value it stored is picked up.
            context["ImageURL"] = context["my_state"];
            context["ID"] = StringFactory.GetLongID();
            context["PostType"] = 0;
            InsertAttribute attr = new InsertAttribute();
            attr.Key = "Jobmate.Images.Images";
            // Beforehand receives the filled context, but the method still returns the base
            // result.
            attr.Beforehand(context);
            return baseResult;
        }
    }
}
