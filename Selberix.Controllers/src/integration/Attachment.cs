using System.Collections;
using System.Collections.Generic;
using Ralvinex.View.Plugins;
using System.Web;

using Selberix.Controllers.Abstract;
using Ralvinex.DALService;
using Selberix.Controllers.Plugins;
namespace Selberix.Controllers.integration
{
    public class Attachment : ControllerProperty
    {


        public override string Mapping
        {
            get
            {
                return "Jobmate.Attachments";
            }
        }

        public virtual IDictionary CommonManageList(IDictionary context)
        {
            return base.CommonManageList(context);
        }



        public virtual IDictionary CommonNew(IDictionary context)
        {
            return base.CommonNew(context);
        }

        /// <summary>
        /// Creation always goes through the long-form create path instead of the base short form.
        /// </summary>
        public virtual object CommonNewAction(System.Collections.IDictionary context)
        {
            return CommonNewLongAction(context);
        }


        public virtual IDictionary CommonEdit(IDictionary context)
        {
            return base.CommonEdit(context);
        }

        public virtual object CommonEditAction(System.Collections.IDictionary context)
        {
            return base.CommonEditAction(context);
        }

        /// <summary>
        /// Builds a deletion attribute keyed by ID, with the stored file path read from
        /// OverseasPreviewFile, and runs its Beforehand step by hand rather than declaring it; the
        /// result comes from the AttachementKey entry that step leaves in the context. Get reads the
        /// row before the inherited [Delete] removes it, so that step deletes the row's own file.
        /// </summary>
        [QueryData]
        [Get]
        public virtual object CommonDeleteAction(System.Collections.IDictionary context)
        {
            AttachmentAttribute deletionAttribute = new AttachmentAttribute
            {
                Operation = AttachmentAttribute.OperationType.Deletion,
                TargetKey = "ID",
                FilePathKey = "OverseasPreviewFile"
            };
            deletionAttribute.Beforehand(context);
            return context["AttachementKey"];
        }

        /// <summary>
        /// Same deletion steps as CommonDeleteAction under a second action name; changes to one
        /// should be made to both.
        /// </summary>
        [QueryData]
        public virtual object CommonDeleteAction1(System.Collections.IDictionary context)
        {
            AttachmentAttribute deletionAttribute = new AttachmentAttribute
            {
                Operation = AttachmentAttribute.OperationType.Deletion,
                TargetKey = "ID",
                FilePathKey = "OverseasPreviewFile"
            };
            deletionAttribute.Beforehand(context);
            return context["AttachementKey"];
        }

        /// <summary>
        /// The body only returns my_state, so all the allotting work happens in the QueryData
        /// and Update attributes.
        /// </summary>
        [QueryData]
        [Update]
        public virtual object CommonAllotAction(System.Collections.IDictionary context)
        {
            return context["my_state"];
        }

        /// <summary>
        /// The result is read from my_state, which the role check, query and attachment attributes
        /// must have set before the body runs.
        /// </summary>
        [MyRoleCheck]
        [QueryData]
        [Attachment]
        public object UploadAttachment(System.Collections.IDictionary context)
        {
            return context["my_state"];

        }
    }
}
