/*
 * A controller for list-field records tied to the "Jobmate.Admin_ListFields" mapping, whose
 * methods carry attributes such as login, role check, pagination, logging and insert, while their
 * bodies mostly hand the context dictionary back or on to the base class. New and Edit prepare the
 * same context: relation tables first, then the base call, then a select list for module form
 * fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Ralvinex.DALService;
using Selberix.Controllers.Plugins;
using Selberix.Controllers.Plugins.Class;
using Ralvinex.View.Plugins;
using Ralvinex.DALService.Map;

using Selberix.Controllers.Abstract;

using log4net;

namespace Selberix.Controllers.integration
{
    [Serializable]
    public class ListField : ControllerProperty
    {
        public override string Mapping
        {
            get { return "Jobmate.Admin_ListFields"; }
        }

        [UserCachePlugin]
        protected override void clearCache(IDictionary context)
        {
        }
        [MyLogin]
        [MyRoleCheck]
        [ClassPlugin]
        [Pagination]
        [QueryData]
        public virtual IDictionary ChooseShare(IDictionary context)
        {
            return context;
        }

        [MyRoleCheck]
        [UserLogger]
        [BreakRomoteURL]
        [Insert]
        [Data]
        public virtual object ChooseShareAction(IDictionary context)
        {
            // Returns the value stored under "my_state" in the context, not the context itself.
            return context["my_state"];
        }

        public virtual IDictionary ManageList(IDictionary context)
        {
            return base.ManageList(context);
        }

        [ClassPlugin]
        public virtual IDictionary New(IDictionary context)
        {

            // Set before base.New, so the relation dictionary is already in the context for the
            // whole base call.
            context["Tables"] = DBDictionary.GetRelationDictionary("Jobmate");
            base.New(context);

            SelectAttribute attr = new SelectAttribute();
            attr.Key = "Jobmate.Admin_FormFields.ModuleFormFields";
            // Runs after base.New, so it works on the context as the base call left it.
            attr.Beforehand(context);
            return context;
        }

        [Filter]
        public virtual object NewAction(IDictionary context)
        {
            return base.NewAction(context);
        }

        [ClassPlugin]
        public virtual IDictionary Edit(IDictionary context)
        {


            // Same preparation as New, in the same order, for editing.
            context["Tables"] = DBDictionary.GetRelationDictionary("Jobmate");
            base.Edit(context);
            SelectAttribute attr = new SelectAttribute();
            attr.Key = "Jobmate.Admin_FormFields.ModuleFormFields";
            attr.Beforehand(context);
            return context;
        }

        [Filter]
        public virtual object EditAction(IDictionary context)
        {
            return base.EditAction(context);
        }

        public virtual object DeleteAction(IDictionary context)
        {
            return base.DeleteAction(context);
        }
    } // cls end
} // namespace end
