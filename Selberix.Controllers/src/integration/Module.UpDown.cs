/*
 * Two role-checked controller actions whose attributes name the modules table for update and
 * query; each body only returns the context's my_state entry.
 */
using System.Collections;
using Selberix.Controllers.Abstract;
using Selberix.Controllers.Plugins;
using Ralvinex.View.Plugins;

namespace Selberix.Controllers.integration
{
    public partial class Module : ControllerProperty
    {
        [MyRoleCheck(Roles = "rootad,siteadministrator/example")]
        [QueryData(Table = "modules", Return = "modules")]
        [Update(Table = "modules")]
        public virtual object ModuleDownAction(IDictionary context)
        {
            // Any result comes from whatever already sits in context under my_state; the method
            // computes nothing itself.
            return context["my_state"];
        }

        /// <summary>
        /// Same body as ModuleDownAction; the attributes differ only in listing Update before
        /// QueryData.
        /// </summary>
        [MyRoleCheck(Roles = "rootad,siteadministrator/example")]
        [Update(Table = "modules")]
        [QueryData(Table = "modules", Return = "modules")]
        public virtual object ModuleUpAction(IDictionary context)
        {
            return context["my_state"];
        }
    }
}
