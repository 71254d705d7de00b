/*
 * Handles demand records as a controller whose actions mostly pass the request context dictionary
 * straight to the matching ControllerProperty method and return its result, with attributes
 * attached to each action. Extra logic appears in only a few places. OperatorAction may run an
 * image deletion after the base operation. The two upload actions fix a width before calling
 * UploadImageWidthAction. CommonNewAction_ reads its result straight from the context.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;

using Ralvinex.View.Plugins;
using Selberix.Controllers.Plugins.Class;
using Selberix.Controllers.Plugins.Topic;
using Selberix.Controllers.Plugins.Tag;
using Selberix.Controllers.Plugins.Image;
using Selberix.Controllers.Plugins.Post;
using Selberix.Controllers.Plugins.Commend;
using Selberix.Controllers.Plugins.Viewer;
using Selberix.Controllers.Plugins; 
using Selberix.Controllers.Abstract;

namespace Selberix.Controllers.integration
{
    [PostType]
    public class Demand : ControllerProperty
    {
        /// <summary>
        /// Overrides the inherited Mapping with a fixed value, so every instance reports the same
        /// mapping.
        /// </summary>
        public override string Mapping
        {
            get
            {
                return "Jobmate.Demands";
            }
        }

        [ClassTreePlugin]
        public virtual IDictionary ManageList(IDictionary context)
        {
            return base.ManageList(context);
        }

        [ClassTreePlugin]
        public virtual IDictionary New(IDictionary context)
        {
            return base.New(context);
        }

        [TagInsertPlugin]
        [Filter]
        public virtual object NewAction(IDictionary context)
        {
            return base.NewAction(context);
        }

        [TagInsertPlugin]
        [Filter]
        public virtual object NewLongAction(IDictionary context)
        {
            return base.NewLongAction(context);
        }

        [TagSelectPlugin]
        [ClassTreePlugin]
        public virtual IDictionary Edit(IDictionary context)
        {
            return base.Edit(context);
        }

        [TagInsertPlugin]
        [Filter]
        public virtual object EditAction(IDictionary context)
        {
            return base.EditAction(context);
        }

        public virtual object DeleteAction(IDictionary context)
        {
            return base.DeleteAction(context);
        }

        public virtual object OperatorAction(IDictionary context)
        {
            object result = base.OperatorAction(context);
            // Convert.ToInt32 turns a null result or a null "options" value into 0, so deletion
            // runs only when the base call returns a positive number and options equals 1; for
            // example result 3 with options 1 deletes, while result 0 or options 2 does not. A
            // non-numeric string in either value throws FormatException.
            if (Convert.ToInt32(result) > 0 && Convert.ToInt32(context["options"]) == 1)
            {
                // A new plugin is created on each call and given the same context, so it acts on
                // whatever the context holds after the base operation.
                ImageDeletePlugin imageDelete = new ImageDeletePlugin();
                imageDelete.Proceed(context);
            }
            // The base result is returned unchanged whether or not deletion ran.
            return result;
        }

        [MyRoleCheck, UserLogger]// UploadImageWidthAction's plugins
        public virtual object UploadProductBigImageAction(IDictionary context)
        {
            // Passes a width of 500 to UploadImageWidthAction; the small-image action below
            // differs only in passing 100.
            return UploadImageWidthAction(context, 500);
        }

        [MyRoleCheck, UserLogger]// UploadImageWidthAction's plugins
        public virtual object UploadProductSmallImageAction(IDictionary context)
        {
            return UploadImageWidthAction(context, 100);
        }

        [ViewerVistorPlugin]
        [ImagePaginationPlugin]
        [TagSelectPlugin]
        [PostPaginationPlugin]
        [CommendPaginationPlugin]
        [TopicDetailPlugin]
        [ViewerPaginationPlugin]
        public virtual IDictionary Detail(IDictionary context)
        {
            return base.Detail(context);
        }

        [ClassTreePlugin]
        public virtual IDictionary CommonNew(IDictionary context)
        {
            return base.CommonNew(context);
        }

        [HasSession]
        [Filter]
        public virtual object CommonNewAction(IDictionary context)
        {
            return base.CommonNewAction(context);
        }

        /// <summary>
        /// Forwards to CommonNewLongNotSessionAction instead of a base method of the same name, and
        /// carries no attributes, unlike CommonNewAction above.
        /// </summary>
        public virtual object CommonNewLongAction(IDictionary context)
        {
            return CommonNewLongNotSessionAction(context);
        }

        [ClassTreePlugin]
        public virtual IDictionary CommonEdit(IDictionary context)
        {
            return base.CommonEdit(context);
        }

        public virtual object CommonEditAction(IDictionary context)
        {
            return base.CommonEditAction(context);
        }

        public virtual object CommonDeleteAction(IDictionary context)
        {
            return base.CommonDeleteAction(context);
        }

        [ClassTreePlugin]
        public virtual IDictionary CommonManageList(IDictionary context)
        {
            return base.CommonManageList(context);
        }

        [ClassTreePlugin]
        public virtual IDictionary CommonNew_(IDictionary context)
        {
            return base.CommonNew_(context);
        }

        [HasSession]
        [BreakRomoteURL]
        [FormData]
        [GUID]
        [IP]
        [SelectApp]
        [Insert]
        public virtual object CommonNewAction_(IDictionary context)
        {
            // The body calls no base method; it only returns the context's "my_state" entry, so
            // the result depends entirely on what the context holds under that key when the method
            // runs.
            return context["my_state"];
        }

        [ImagePaginationPlugin]
        [ViewerVistorPlugin]
        public virtual IDictionary CommonDetail_(IDictionary context)
        {
            // Carries two of the seven attributes that Detail carries.
            return base.CommonDetail_(context);
        }

        public virtual IDictionary CommonManageList_(IDictionary context)
        {
            // Unlike CommonManageList, this variant carries no attributes.
            return base.CommonManageList_(context);
        }
    }
}
