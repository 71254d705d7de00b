/*
 * Controller over the Jobmate.Admin_TableFun map that offers list, new, edit and delete
 * operations. Each one passes the context dictionary unchanged to the matching ControllerProperty
 * method and returns that method's result.
 */
using Selberix.Controllers.Abstract;
using Ralvinex.DALService.Map;
using System.Collections;
using System.Web;

namespace Selberix.Controllers.integration
{
    public class TableFun : ControllerProperty
    {
        /// <summary>
        /// Overrides the base map name, so base code that reads Mapping uses this one.
        /// </summary>
        public override string Mapping
        {
            get
            {
                return "Jobmate.Admin_TableFun";
            }
        }


        public virtual IDictionary ManageList(IDictionary context)
        {
            return base.ManageList(context);
        }
        public virtual IDictionary New(IDictionary context)
        {
            return base.New(context);
        }

        /// <summary>
        /// Unlike Nav, creation uses base.NewAction, and neither New nor Edit carries
        /// ClassTreePlugin.
        /// </summary>
        public virtual object NewAction(IDictionary context)
        {
            return base.NewAction(context);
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
    }
}
