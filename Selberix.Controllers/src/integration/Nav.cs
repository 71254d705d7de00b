/*
 * Controller over the Jobmate.Admin_Nav map that offers list, new, edit and delete operations,
 * most by passing the context straight to the ControllerProperty method of the same name. New and
 * Edit also carry ClassTreePlugin.
 */
using Selberix.Controllers.Abstract;
using Selberix.Controllers.Plugins.Class;
using System.Collections;

namespace Selberix.Controllers.integration
{
    public class Nav : ControllerProperty
    {
        public override string Mapping
        {
            get
            {
                return "Jobmate.Admin_Nav";
            }
        }

        public virtual IDictionary ManageList(IDictionary context)
        {
            return base.ManageList(context);
        }

        /// <summary>
        /// The plugin attribute sits only on New and Edit, which return dictionaries. The matching
        /// submit actions, which return objects, have none.
        /// </summary>
        [ClassTreePlugin]
        public virtual IDictionary New(IDictionary context)
        {
            return base.New(context);
        }

        public virtual object NewAction(IDictionary context)
        {
            // Creation goes through NewLongAction rather than base.NewAction. This differs from
            // the other submit handlers, which call their base counterparts.
            return NewLongAction(context);
        }

        [ClassTreePlugin]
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
    }
}
