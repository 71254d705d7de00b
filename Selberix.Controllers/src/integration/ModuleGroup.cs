/*
 * Binds a controller to a fixed mapping key and passes its New, Edit and Delete calls straight to
 * the ControllerProperty base. The up and down actions call clearCache on the same context, then
 * return what the context holds under "my_state".
 */
using System;
using System.Collections.Generic;
using System.Collections;

using System.Web;
using Selberix.Controllers.Abstract;
using Ralvinex.View.Plugins;
using Selberix.Controllers.Plugins;

namespace Selberix.Controllers.integration
{
   public  class ModuleGroup : ControllerProperty
    {
        /// <summary>
        /// Returns a constant, so every instance reports the same mapping key.
        /// </summary>
        public override string Mapping
        {
            get
            {
                return "Jobmate.Admin_ModuleGroup";
            }
        }

        [UserCache]
        protected override  void clearCache(IDictionary context)
        {
        }

        [QueryData]
        public virtual IDictionary New(IDictionary context)
        {
            return base.New(context);
        }

        public virtual Object NewAction(IDictionary context)
        {
            return base.NewAction(context);
        }
        public virtual IDictionary Edit(IDictionary context)
        {
            return base.Edit(context);
        }
        public virtual Object EditAction(IDictionary context)
        {
            return base.EditAction(context);
        }
        
        public virtual Object DeleteAction(IDictionary context)
        {
            return base.DeleteAction(context);
        }
        [BreakRomoteURL]
        [QueryData]
		[MyRoleCheck(Role = "JB_MGR")]
		[Update]
        public virtual Object ModuleGroupDownAction(IDictionary context)
        {
            clearCache(context);
            // This method does not set the "my_state" entry; it returns whatever the context
            // already holds there.
            return context["my_state"];
        }
        [BreakRomoteURL]
        [QueryData]
		[MyRoleCheck(Role = "JB_MGR")]
		[Update]
        public virtual Object ModuleGroupUpAction(IDictionary context)
        {
            clearCache(context);
            // Like the down action, this returns the context's "my_state" entry unchanged.
            return context["my_state"];
        }


    }
}
