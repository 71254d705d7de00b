/*
 * Controller over the Jobmate.GroupUsers map that exposes the common list and delete operations of
 * ControllerProperty as overridable members.
 */
using Selberix.Controllers.Abstract;
using Ralvinex.DALService.Map;
using System.Collections;

namespace Selberix.Controllers.integration
{
    public class GroupUser : ControllerProperty
    {
        /// <summary>
        /// Overrides the base map name, so base code that reads Mapping uses this one.
        /// </summary>
        public override string Mapping
        {
            get
            {
                return "Jobmate.GroupUsers";
            }
        }

        /// <summary>
        /// Passes the context unchanged to the base method and returns its result.
        /// </summary>
        public virtual IDictionary CommonManageList(IDictionary context)
        {
            return base.CommonManageList(context);
        }

        public virtual object CommonDeleteAction(IDictionary context)
        {
            return base.CommonDeleteAction(context);
        }
    }
}
