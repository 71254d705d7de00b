using Ralvinex.modules.integration;
using System;
using System.Collections.Generic;
using System.Web;
using Selberix.DaoDataHelper;
using PostSharp.Aspects;
using System.Collections;

namespace Selberix.Controllers.integration
{
    public class Module : Abstract.ControllerProperty
    {

        /// <summary>
        /// authenticationDetail
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public virtual System.Collections.IDictionary AuthDetail(System.Collections.IDictionary context)
        {
            // Hands back the same dictionary instance unchanged, so whatever the caller put in it
            // reaches the page as is.
            return context;
        }

        /// <summary>
        /// Delete Action
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public virtual object AuthDeleteAction(System.Collections.IDictionary context)
        {
            // Returns only the value stored under "my_state", not the whole context, so the key
            // must match the one the caller writes. A null context throws here.
            return context["my_state"];
        }

        /// <summary>
        /// module
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public virtual IDictionary ManageList(IDictionary context)
        {
            return context;
        }

        /// <summary>
        /// upload image
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override object UploadImageAction(IDictionary context)
        {
            // Image uploads are handled entirely by the base controller.
            return base.UploadImageAction(context);
        }
    }
}
