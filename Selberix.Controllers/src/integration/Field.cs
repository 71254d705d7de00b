/*
 * Field-configuration controller built on ControllerProperty: most actions only attach attributes
 * and pass the context dictionary straight to the base method of the same name. FieldToJson serves
 * a cached field list as JSON, looked up by the request key in the application's "Fields"
 * dictionary. The three Common actions return context["my_state"]; the edit and new ones first run
 * an update or insert attribute's Beforehand against the "Jobmate.Admin_Config" key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Ralvinex;
using Ralvinex.Core;
using Ralvinex.View.Plugins;
using Selberix.Controllers.Abstract;
using Selberix.Controllers.Plugins;
using Selberix.Controllers.Plugins.Class;
using Selberix.Controllers.Plugins.Field;

namespace Selberix.Controllers.integration
{
    public class Field : ControllerProperty
    {
        /// <summary>
        /// Mapping is a constant; clearCache passes it on, so changing this string changes which
        /// cache entry gets cleared.
        /// </summary>
        [PostType]
        public override string Mapping
        {
            get
            {
                return "Jobmate.Admin_Config.Fields";
            }
        }

        [AppCachePlugin]
        [PostType]
        protected override void clearCache(System.Collections.IDictionary context)
        {
            // Drops the application's field lists (Application["Fields"]), cached under Mapping.
            clearCache(context, Mapping);
            return;
        }

        [FieldsPlugin]
        [PostType]
        public virtual System.Collections.IDictionary ManageList(System.Collections.IDictionary context)
        {
            // The body adds nothing: the result is whatever base.ManageList returns.
            return base.ManageList(context);
        }

        [Data(Parameters = new string[] { "ParentClassID" })]
        [MyRoleCheck]
        [MyLogin]
        [PostType]
        public virtual System.Collections.IDictionary FieldManageList(System.Collections.IDictionary context)
        {
            // Returns the incoming context unchanged; the body adds no data of its own.
            return context;
        }

        [Data(Parameters = new string[] { "ClassID", "FieldName" })]
        [MyLogin]
        [PostType]
        public virtual string FieldToJson(System.Collections.IDictionary context)
        {
            // The key is used as an object, uncast, so it must equal the stored key's type and
            // value for Contains to match.
            var key = context["key"];
            var application = (System.Collections.IDictionary)context["Application"];
            // Needs context["Application"] and its "Fields" entry to be dictionaries; a missing
            // one gives null and fields.Contains then throws.
            var fields = (System.Collections.IDictionary)application["Fields"];
            string rtnContent;
            if (fields.Contains(key))
            {
                // A stored value that is not an IList of dictionaries throws InvalidCastException
                // here.
                var field = (System.Collections.Generic.IList<System.Collections.IDictionary>)fields[key];
                rtnContent = StringFactory.ConvertJson(field);
            }
            else
                rtnContent = String.Empty;
            return rtnContent;
        }

        [ClassPlugin(State = "add")]
        [PostType]
        public virtual System.Collections.IDictionary New(System.Collections.IDictionary context)
        {
            return base.New(context);
        }

        [GenerateWidget]
        [PostType]
        public virtual object NewAction(System.Collections.IDictionary context)
        {
            return base.NewAction(context);
        }

        [ClassPlugin(State = "edit")]
        [PostType]
        public virtual System.Collections.IDictionary Edit(System.Collections.IDictionary context)
        {
            return base.Edit(context);
        }

        [GenerateWidget]
        [PostType]
        public virtual object EditAction(System.Collections.IDictionary context)
        {
            return base.EditAction(context);
        }

        [GenerateWidget(IsDelete = true)]
        [PostType]
        public virtual object DeleteAction(System.Collections.IDictionary context)
        {
            return base.DeleteAction(context);
        }

        [BreakRomoteURL]
        [MyRoleCheck]
        [UserLogger]
        [Data]
        [PostType]
        public virtual object CommonEditAction(System.Collections.IDictionary context)
        {
            // context["my_state"] is read only after this call, so any value Beforehand stores
            // there is what the caller receives.
            new UpdateAttribute { Key = "Jobmate.Admin_Config", StatementID = "Common" }.Beforehand(context);
            return context["my_state"];
        }

        [IP]
        [GUID]
        [BreakRomoteURL]
        [MyRoleCheck]
        [UserLogger]
        [HasSession]
        [Data]
        [PostType]
        public virtual object CommonNewAction(System.Collections.IDictionary context)
        {
            // As in CommonEditAction, but with an InsertAttribute, so the returned state is read
            // after the insert step.
            new InsertAttribute { Key = "Jobmate.Admin_Config", StatementID = "Common" }.Beforehand(context);
            return context["my_state"];
        }

        [QueryData]
        [MyRoleCheck]
        [UserLogger]
        [BreakRomoteURL]
        [PostType]
        public virtual object CommonDeleteAction(System.Collections.IDictionary context)
        {
            // The base method's [Delete(StatementID = "Common")] has already deleted the row.
            return context["my_state"];
        }

       


        #region  constructor
        /// <summary>
        /// Public parameterless constructor that only calls the base constructor.
        /// </summary>
        [PostType]
        public Field() : base() { }
        #endregion
    }
}
