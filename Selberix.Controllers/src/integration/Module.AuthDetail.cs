/*
 * Exposes four controller actions whose bodies do almost no work. Each one either returns the
 * request context, returns a single entry from it, or hands the context to the base class's method
 * of the same name. Whatever else they do is attached through the attributes on each method.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Collections;
using Ralvinex.View.Plugins;
using Selberix.Controllers.Plugins;

namespace Selberix.Controllers.integration
{
    public partial class Module : Abstract.ControllerProperty
    {

        /// <summary>
        /// authenticationDetail
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [TemplateFolder]
        [AuthorizePlugin]
        [MyLogin]
        [MyRoleCheck]
        [QueryData]
        public virtual System.Collections.IDictionary AuthDetail(System.Collections.IDictionary context)
        {
            // The context comes back unchanged, and this method adds no entries of its own.
            return context;
        }

        /// <summary>
        /// Delete Action
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [UserLogger]
        [BreakRomoteURL]
        [IP("HTTP_X_FORWARDED_FOR", new string[]{"*"})]
        [AuthorizePlugin]
        [Ralvinex.View.Plugins.Data]
        [MyRoleCheck]
        public virtual object AuthDeleteAction(System.Collections.IDictionary context)
        {
            // The caller receives only the value stored under "my_state", and this method never
            // writes that key itself.
            return context["my_state"];
        }

        /// <summary>
        /// module
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [WholeCachePlugin]
        [MyLogin]
        [MyRoleCheck]
        [QueryData]
        public virtual IDictionary ManageList(IDictionary context)
        {
            // This method has its own attribute set, but it passes the context straight to the
            // base implementation and returns that dictionary.
            return base.ManageList(context);
        }

        /// <summary>
        /// upload image
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public virtual object UploadImageAction(IDictionary context)
        {
            // Unlike the other three actions, this one has no attributes and only forwards to the
            // base implementation.
            return base.UploadImageAction(context);
        }
    }
}
