/*
 * Exposes friend-link management actions by forwarding each call unchanged to the
 * ControllerProperty base, under the "Jobmate.FriendLinks" mapping this class supplies. Listing,
 * form and submit actions come in plain and Common variants. Only CommonNewLongAction departs from
 * plain forwarding, routing to the base's non-session long submit instead.
 */
using System;
using System.Collections;
using Ralvinex.DALService;
using Ralvinex.DALService.Map;
using Ralvinex.View.Plugins;
using Selberix.Controllers;
using Selberix.Controllers.Abstract;

namespace Selberix.Controllers.integration
{
    public class FriendLink : ControllerProperty
    {
        /// <summary>
        /// Fixed map name that sets this controller apart from others built on ControllerProperty,
        /// such as Viewer.
        /// </summary>
        public override string Mapping
        {
        	get{
				return "Jobmate.FriendLinks";
			}
		}
		
		public virtual IDictionary ManageList (IDictionary context)
		{
			return base.ManageList(context);
		}
		
		public virtual IDictionary New (IDictionary context)
		{
			return base.New(context);
		}
			
		public virtual IDictionary Edit (IDictionary context)
		{
			return base.Edit(context);
		}
		
		/// <summary>
		/// Only NewAction and CommonNewAction carry [HasSession]; the long-form submits have no
		/// such attribute.
		/// </summary>
		[HasSession]
		public virtual Object NewAction (IDictionary context)
		{
			return base.NewAction(context);
		}
		
		public virtual Object NewLongAction (IDictionary context)
		{
			return base.NewLongAction(context);
		}
		
		public virtual Object EditAction (IDictionary context)
		{
			return base.EditAction(context);
		}
		
		public virtual Object DeleteAction (IDictionary context)
		{
			return base.DeleteAction(context);
		}
		
		public virtual Object UploadImageAction (IDictionary context)
		{
			return base.UploadImageAction(context);
		}
		
		public virtual IDictionary CommonManageList (IDictionary context)
		{
			return base.CommonManageList(context);
		}
		
		public virtual IDictionary CommonNew (IDictionary context)
		{
			return base.CommonNew(context);
		}
			
		public virtual IDictionary CommonEdit (IDictionary context)
		{
			return base.CommonEdit(context);
		}
		
		[HasSession]
		public virtual Object CommonNewAction (IDictionary context)
		{
			return base.CommonNewAction(context);
		}
		
		/// <summary>
		/// 非Session的长链接用户提交表单。
		/// </summary>
		public virtual Object CommonNewLongAction (IDictionary context)
		{
			// Calls the non-session variant rather than a same-named base method, and unlike
			// CommonNewAction it has no [HasSession] attribute.
			return CommonNewLongNotSessionAction(context);
		}
		
		public virtual Object CommonEditAction (IDictionary context)
		{
			return base.CommonEditAction(context);
		}
		
		public virtual Object CommonDeleteAction (IDictionary context)
		{
			return base.CommonDeleteAction(context);
		}
		
		/// <summary>
		/// Only this underscore variant carries [Template]; the other list methods here have none.
		/// </summary>
		[Template]
		public virtual IDictionary CommonManageList_ (IDictionary context)
		{
			return base.CommonManageList_(context);
		}
		
    }
}
