/*
 * Controller actions on the User class: two return whatever their attribute plugins leave under
 * "my_state" in the context, and deletion is handed to the base controller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Selberix.Controllers.Abstract;
using Ralvinex.DALService;
using Ralvinex.Aop.Aspect.Log4Net;

namespace Selberix.Controllers.integration
{
    public partial class User : ControllerProperty
    {
        [Log4NetExceptionAspect]
        [Ralvinex.View.Plugins.FormData, Ralvinex.View.Plugins.Insert(Key = "Jobmate.Admin_User.Recharge")]
        public virtual Object RechargeAction(IDictionary context)
        {
            // The state is what the Recharge insert left: the id of the recharged user.
            return context["my_state"];
        }

        [Log4NetExceptionAspect]
        [Ralvinex.View.Plugins.TryLogin, Plugins.Integral.IntegralPlugin]
        public virtual Object AddIntegralAction(IDictionary context)
        {
           
            // Cache is cleared on each call, before the plugin's state is returned.
            clearCache(context);

            return context["my_state"];
        }
        [Log4NetExceptionAspect]
        public virtual Object DeleteAction(IDictionary context)
        {
            // The override adds only the exception aspect; the deletion itself is done by the base
            // controller's DeleteAction.
            return base.DeleteAction(context);
        }
    }
}
