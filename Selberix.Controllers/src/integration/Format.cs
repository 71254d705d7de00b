/*
 * Serves admin pages and actions for one fixed mapping. The virtual methods pass each context
 * dictionary to the ControllerProperty base. The four extra methods do no work in their bodies and
 * differ only by their attributes: page methods return the whole dictionary, and action methods
 * return one entry from it.
 */
using System.Collections;

using Selberix.Controllers.Plugins;
using Selberix.Controllers.Abstract;

using Ralvinex.View.Plugins;

namespace Selberix.Controllers.integration
{
    public class Format : ControllerProperty
    {
        /// <summary>
        /// The value is a constant, so every instance reports the same mapping.
        /// </summary>
        public override string Mapping
        {
            get { return "Jobmate.Admin_T_Format.Formats"; }
        }

        /// <summary>
        /// Each override only calls the base; being virtual, any one can be replaced in a subclass
        /// while the rest keep the base behaviour.
        /// </summary>
        public virtual IDictionary ManageList(IDictionary context)
        {
            return base.ManageList(context);
        }

        public virtual IDictionary New(IDictionary context)
        {
            return base.New(context);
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

        [Select()]
        [QueryData()]
        [MyRoleCheck(RequiredRole = "管理員")]
        [MyLogin()]
        public IDictionary SetDefaultModules(IDictionary context)
        {
            // Returns the context unchanged, with whatever it already holds.
            return context;
        }

        [FormData()]
        [Update()]
        [MyRoleCheck(RequiredRole = "管理員")]
        public object SetDefaultModulesAction(IDictionary context)
        {
            // Returns only the "my_state" entry, not the dictionary; nothing here sets that key.
            return context["my_state"];
        }

        [Get()]
        [Select()]
        [Select()]
        [QueryData()]
        [MyRoleCheck(RequiredRole = "管理員")]
        [MyLogin()]
        public IDictionary SelectFormat(IDictionary context)
        {
            return context;
        }

        [FormData()]
        [Update()]
        [MyRoleCheck(RequiredRole = "管理員")]
        public object SelectTemplateAction(IDictionary context)
        {
            return context["my_state"];
        }
    }
}
