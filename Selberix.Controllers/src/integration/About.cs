/*
 * Exposes a controller under the fixed mapping key "Jobmate.About". Its list, create, detail, edit
 * and delete entry points each pass the incoming context dictionary straight to the
 * ControllerProperty base and return that result unchanged, so all behavior comes from the base
 * class.
 */
using System.Collections;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Data.Common;
using System.Web;

using Ralvinex.View.Plugins;

using Selberix.Controllers.Abstract;

namespace Selberix.Controllers.integration
{
    public class About : ControllerProperty
    {
        /// <summary>
        /// Returns a constant, so every instance reports the same mapping key.
        /// </summary>
        public override string Mapping
        {
            get { return "Jobmate.About"; }
        }

        public virtual IDictionary ManageList(IDictionary context)
        {
            return base.ManageList(context);
        }

        public virtual IDictionary New(IDictionary context)
        {
            return base.New(context);
        }

        public virtual IDictionary CommonDetail_(IDictionary context)
        {
            return base.CommonDetail_(context);
        }

        /// <summary>
        /// Of the action methods, NewAction, NewLongAction and EditAction carry the Filter
        /// attribute; DeleteAction does not.
        /// </summary>
        [Filter]
        public virtual object NewAction(IDictionary context)
        {
            return base.NewAction(context);
        }

        [Filter]
        public virtual object NewLongAction(IDictionary context)
        {
            return base.NewLongAction(context);
        }

        public virtual IDictionary Edit(IDictionary context)
        {
            return base.Edit(context);
        }

        [Filter]
        public virtual object EditAction(IDictionary context)
        {
            return base.EditAction(context);
        }

        /// <summary>
        /// Like the other action methods, this returns object rather than IDictionary.
        /// </summary>
        public virtual object DeleteAction(IDictionary context)
        {
            return base.DeleteAction(context);
        }
    }
}
