/*
 * Serves admin operations on a form-field record set by overriding the base controller property.
 * ChooseShare hands its context back unchanged, ChooseShareAction reads a state value from the
 * context, and every other action defers to the base implementation. The attributes on each method
 * declare its login, role, paging, filter and logging settings. New and Edit first store a
 * relation dictionary under "Tables" in the shared context, then call the base method.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Ralvinex.DALService.Map;
using Selberix.Controllers.Plugins;
using Selberix.Controllers.Plugins.Class;
using Ralvinex.View.Plugins;
using Ralvinex.DALService;
using Selberix.Controllers.Abstract;

namespace Selberix.Controllers.integration
{
    [Serializable]
    public class FormField : ControllerProperty
    {
        /// <summary>
        /// Fixed mapping name reported to the base class; it does not vary per request.
        /// </summary>
        public override string Mapping
        {
            get { return "Jobmate.Admin_FormFields"; }
        }

        /// <summary>
        /// The body is empty, so this override clears nothing.
        /// </summary>
        [UserCache(Key = "CachedDataBuild")]
        protected override void clearCache(IDictionary context)
        {
            //do nothing
        }

        [MyLogin]
        [MyRoleCheck(m = "+Ralvinex.Share.Normal Administrators")]
        [Pagination]
        [QueryData(A = "FormFields", P = 10, Orderby = "Id asc")]
        [Class]
        public virtual IDictionary ChooseShare(IDictionary context)
        {
            // The result is the incoming context, with whatever entries it holds at this point.
            return context;
        }

        [UserLogger(Action = "Admin FormField New Init")]
        [MyRoleCheck(m = "+Ralvinex.Share.Normal Administrators")]
        [Data]
        [BreakRomoteURL]
        [Insert]
        public virtual object ChooseShareAction(IDictionary context)
        {
            // Returns whatever value sits under "my_state" in the context when the method runs.
            return context["my_state"];
        }

        [Filter(Key = "CurrentState", Value = States.NEW_INIT)]
        public virtual object NewAction(IDictionary context)
        {
            return base.NewAction(context);
        }

        [Class]
        public virtual IDictionary New(IDictionary context)
        {
            // "Tables" is set before base.New runs, so that call can read it; any existing
            // "Tables" entry is overwritten.
            context["Tables"] = DBDictionary.GetRelationDictionary("Jobmate");
            return base.New(context);
        }
        [Class]
        public virtual IDictionary Edit(IDictionary context)
        {
            context["Tables"] = DBDictionary.GetRelationDictionary("Jobmate");
            return base.Edit(context);
        }
        [Filter(Key = "CurrentState", Value = States.EDIT_INIT)]
        public virtual object EditAction(IDictionary context)
        {
            return base.EditAction(context);
        }

        /// <summary>
        /// Pure delegation, with no state filter, unlike NewAction and EditAction.
        /// </summary>
        public virtual object DeleteAction(IDictionary context)
        {
            return base.DeleteAction(context);
        }

        public virtual IDictionary ManageList(IDictionary context)
        {
            return base.ManageList(context);
        }
    }
}
