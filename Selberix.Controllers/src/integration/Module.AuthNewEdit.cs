/*
 * Two module actions pass request context data straight back out, each under a stack of
 * attributes: one returns the context's "my_state" entry, the other the whole context.
 */
using Selberix.Controllers.Abstract;
using Ralvinex.View.Plugins;
using System;
using System.Collections;
using Selberix.Controllers.Plugins;

namespace Selberix.Controllers.integration
{
    public partial class Module : ControllerProperty
    {
        [HasSession]
        [FormData]
        [UserLogger]
        [BreakRomoteURL]
        [IP("HTTP_X_FORWARDED_FOR", new string[]{"*"})]
        [AuthorizePlugin]
        [MyRoleCheck]
        public virtual Object AuthNewAction(IDictionary context)
        {
            // The result is whatever object the context holds under "my_state", not a copy.
            return context["my_state"];
        }

        [MyLogin]
        [AuthorizePlugin]
        [MyRoleCheck]
        [QueryData]
        [TemplateFolder]
        public virtual IDictionary AuthEdit(IDictionary context)
        {
            // The same dictionary instance comes back, so anything stored in it beforehand appears
            // in the result.
            return context;
        }
    }
}
