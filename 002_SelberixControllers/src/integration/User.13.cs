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
        public virtual Object RechargeAction(IDictionary context)
        {
            // The state is only read from the context, never set here, so a missing key yields
            // whatever the dictionary gives for an absent entry.
            object my_state = context["my_state"];

            return my_state;
        }

        [Log4NetExceptionAspect]
        public virtual Object AddIntegralAction(IDictionary context)
        {
           
            // The cache is cleared before the state is read, so the call must stay ahead of the
            // return.
            clearCache(context);

            object my_state = context["my_state"];

            return my_state;
        }
        [Log4NetExceptionAspect]
        public virtual Object DeleteAction(IDictionary context)
        {
            // The base handler does the delete and its state is returned unchanged.
            Object my_state = base.DeleteAction(context);

            return my_state;
        }
    }
}
