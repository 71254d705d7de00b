/*
 * Template controller whose standard list, create, edit, delete and upload actions forward to
 * ControllerProperty, with Mapping naming the list statement. SelectTemplate and
 * SelectTemplateAction take their behaviour from stacked plugin attributes that do the role check,
 * login, paging, reading and updating. The method bodies only move a state value through the
 * context.
 */
using System.Collections.Generic;
using System.Collections;
using Selberix.Controllers.Abstract;
using Ralvinex.View.Plugins;
using Selberix.Controllers.Plugins;
using Ralvinex.DALService.Map;

namespace Selberix.Controllers.integration
{
    public class Template : ControllerProperty
    {
        /// <summary>
        /// Prefix joined with ".Templates" for the list statement and ".Template" for single-record
        /// statements.
        /// </summary>
        private const string MappingKey = "Jobmate.Admin_T_Templates";

        public virtual IDictionary ManageList(IDictionary context)
        {
            return base.ManageList(context);
        }

        /// <summary>
        /// Combines a role check without default checking, a paginated list, a single-record get
        /// and query values taken from request data, with login required.
        /// </summary>
        [MyRoleCheck(IsDefaultChecked = false)]
        [Pagination(MapKey = MappingKey + ".Templates")]
        [Get(MapKey = MappingKey + ".Template")]
        [QueryData(MapKey = MappingKey + ".Template", QueryBy = QueryByKind.getList, AppKey = "*", KeyDescription = Attributes.RequestData)]
        [MyLogin]
        public IDictionary SelectTemplate(IDictionary context)
        {
            // Copies the incoming "state" under "my_state" so it travels with the returned
            // context.
            context["my_state"] = context["state"];
            return context;
        }

        public virtual IDictionary New(IDictionary context)
        {
            return base.New(context);
        }

        /// <summary>
        /// Updates one template from form fields validated as Required, with the login user name
        /// read from the "userName" form field.
        /// </summary>
        [Update(MapKey = MappingKey + ".Template")]
        [MyRoleCheck(IsDefaultChecked = false)]
        [FormData(MapKey = MappingKey + ".Template", KeyDescription = Attributes.RequestForm, AppKey = "*", ValidateRule = "Required")]
        [MyLogin(UserNameInput = "userName", KeyDescription = Attributes.RequestForm)]
        public object SelectTemplateAction(IDictionary context)
        {
            // Returns the value the attribute pipeline left in the context under "my_state".
            return context["my_state"];
        }

        public virtual object NewAction(IDictionary context)
        {
            return base.NewAction(context);
        }

        public virtual object NewLongAction(IDictionary context)
        {
            return base.NewLongAction(context);
        }

        public virtual IDictionary Edit(IDictionary context)
        {
            return base.Edit(context);
        }

        public virtual object EditAction(IDictionary context)
        {
            return base.EditAction(context);
        }

        public virtual object DeleteAction(IDictionary context)
        {
            return base.DeleteAction(context);
        }

        public virtual object UploadImageAction(IDictionary context)
        {
            return base.UploadImageAction(context);
        }

        /// <summary>
        /// Gives the base class the list mapping, which is the same string as MappingKey plus
        /// ".Templates".
        /// </summary>
        public override string Mapping
        {
            get { return "Jobmate.Admin_T_Templates.Templates"; }
        }
    }
}
