/*
 * Group controller mapped to "Jobmate.Groups". Its methods either pass their context dictionary
 * straight to the inherited ControllerProperty member or return it unchanged, so the attributes on
 * each method are what set them apart. Page methods return the context. Action methods return its
 * "my_state" entry, and Join also writes a script to the HTTP response.
 */
using System.Web;
using System.Collections;
using Ralvinex.View.Plugins;
using Selberix.Controllers.Plugins;
using Selberix.Controllers.Abstract;

namespace Selberix.Controllers.integration {
    public class Group :ControllerProperty {
		/// <summary>
		/// The GroupUsers methods below name their own key in their attributes instead of using
		/// this mapping.
		/// </summary>
		public override string Mapping {
			get {
				return "Jobmate.Groups";
			}
		}

		public virtual IDictionary CommonNew(IDictionary context) {
			return base.CommonNew(context);
		}

		/// <summary>
		/// Routes to the inherited CommonNewLongNotSessionAction rather than to a base member with
		/// the same name.
		/// </summary>
		public virtual object CommonNewLongAction(IDictionary context) {
			return CommonNewLongNotSessionAction(context);
		}


		public virtual IDictionary New(IDictionary context) {
			return base.New(context);
		}

		public virtual object NewLongAction(IDictionary context) {
			return base.NewLongAction(context);
		}


		public virtual IDictionary Edit(IDictionary context) {
			return base.Edit(context);
		}

		public virtual IDictionary ManageList(IDictionary context) {
			return base.ManageList(context);
		}

		public virtual object EditAction(IDictionary context) {
			return base.EditAction(context);
		}

		public virtual object DeleteAction(IDictionary context) {
			return base.DeleteAction(context);
		}

		[MyLogin]
		[MyRoleCheck]
		[Get]
		[QueryData]
		public virtual IDictionary Setting(IDictionary context) {
			return context;
		}

		[MyLogin]
		[MyRoleCheck]
		[Update]
		[FormData]
		public virtual object SettingAction(IDictionary context) {
			// Returns the context entry under "my_state"; nothing in this method sets that entry.
			return context["my_state"];
		}

		[MyLogin]
		[MyRoleCheck]
		[Get]
		[Data]
		public virtual IDictionary Apply(IDictionary context) {
			return context;
		}

		[MyRoleCheck]
		[Insert(Key = "Jobmate.GroupUsers")]
		[LongID]
		[Data]
		public virtual object ApplyAction(IDictionary context) {
			return context["my_state"];
		}

		[MyLogin]
		[MyRoleCheck]
		[Update(Key = "Jobmate.GroupUsers")]
		[LongID]
		[Data]
		public virtual IDictionary Join(IDictionary context) {
			// Writes an inline script that shows an alert and sends the browser to a relative
			// GroupUser list page, then returns the context.
			HttpContext.Current.Response.Write("<script>alert('加入成功');document.location.href='../GroupUser/CommonManageList.aspx'</script>");
			return context;
		}

		[MyLogin]
		[MyRoleCheck]
		[Get]
		[Data]
		public virtual IDictionary NewTopic(IDictionary context) {
			return context;
		}

		[MyRoleCheck]
		[Insert]
		[LongID]
		[IP]
		[Data]
		public virtual IDictionary NewTopicAction(IDictionary context) {
			return context;
		}
	}
}
