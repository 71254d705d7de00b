/*
 * Exposes list, create, edit, delete and image-upload entry points for qualification records, each
 * passing the context dictionary unchanged to the ControllerProperty member of the same name. The
 * class adds only its Mapping string and the HasSession attribute on CommonNewAction, so behaviour
 * changes belong in these wrappers or the base class.
 */
using System.Web;
using System.Collections;
using Ralvinex.View.Plugins;
using Selberix.Controllers.Abstract;

namespace Selberix.Controllers.integration
{
    public class Qualification:ControllerProperty {
		/// <summary>
		/// This is the only data the class contributes, exposed through the overridden Mapping
		/// property.
		/// </summary>
		private string _mapping="Jobmate.Qualifications";
		public override string Mapping{get{return _mapping;}}

		/// <summary>
		/// Each wrapper returns the base result as is and does no checks of its own, so handling of
		/// a null or malformed context is left to ControllerProperty.
		/// </summary>
		public virtual IDictionary ManageList(IDictionary context) {
            return base.ManageList(context);
		}
		public virtual IDictionary New(IDictionary context) {
            return base.New(context);
		}
		public virtual IDictionary Edit(IDictionary context) {
            return base.Edit(context);
		}
		public virtual object NewAction(IDictionary context) {
            return base.NewAction(context);
		}
		public virtual object EditAction(IDictionary context) {
            return base.EditAction(context);
		}
		public virtual object DeleteAction(IDictionary context) {
            return base.DeleteAction(context);
		}
		public virtual object UploadImageAction(IDictionary context) {
            return base.UploadImageAction(context);
		}
		public virtual IDictionary CommonManageList(IDictionary context) {
            return base.CommonManageList(context);
		}
		public virtual IDictionary CommonNew(IDictionary context) {
            return base.CommonNew(context);
		}
		public virtual IDictionary CommonEdit(IDictionary context) {
            return base.CommonEdit(context);
		}
        /// <summary>
        /// Only this entry point carries HasSession; none of the other members here has an
        /// attribute.
        /// </summary>
        [HasSession]
        public virtual object CommonNewAction(IDictionary context) {
            return base.CommonNewAction(context);
        }
        /// <summary>
        /// Unlike its neighbours, this calls CommonNewLongNotSessionAction instead of a base member
        /// with its own name, and it has no HasSession attribute.
        /// </summary>
        public virtual object CommonNewLongAction(IDictionary context) {
            return CommonNewLongNotSessionAction(context);
        }
        public virtual object CommonEditAction(IDictionary context) {
            return base.CommonEditAction(context);
        }
        public virtual object CommonDeleteAction(IDictionary context) {
            return base.CommonDeleteAction(context);
        }
    }
}
