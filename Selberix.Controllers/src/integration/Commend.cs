/*
 * Controller for the "Jobmate.Commends" mapping. Each list, form and action method passes the
 * context straight to the same-named ControllerProperty member and returns its result. Behaviour
 * therefore lives in the base class, and this class contributes only the mapping name and the
 * attributes on some actions.
 */
using System;

namespace Selberix.Controllers.integration
{
    public class Commend : global::Selberix.Controllers.Abstract.ControllerProperty
    {
        public override string Mapping
        {
            get
            {
                return "Jobmate.Commends";
            }
        }

        public virtual System.Collections.IDictionary ManageList(System.Collections.IDictionary context)
        {
            return base.ManageList(context);
        }

        /// <summary>
        /// New and NewAction are separate members: New returns a dictionary while NewAction returns
        /// object, and only the action carries a Filter.
        /// </summary>
        public virtual System.Collections.IDictionary New(System.Collections.IDictionary context)
        {
            return base.New(context);
        }

        /// <summary>
        /// The Filter action string "Commend/New" is shared with CommonNewAction, so changing it
        /// here alone makes the two actions diverge.
        /// </summary>
        [global::Ralvinex.View.Plugins.Filter(Action="Commend/New")]
        public virtual object NewAction(System.Collections.IDictionary context)
        {
            return base.NewAction(context);
        }

        public virtual System.Collections.IDictionary Edit(System.Collections.IDictionary context)
        {
            return base.Edit(context);
        }

        /// <summary>
        /// EditAction and CommonEditAction both use "Commend/Edit" and should be kept in step in
        /// the same way.
        /// </summary>
        [global::Ralvinex.View.Plugins.Filter(Action="Commend/Edit")]
        public virtual object EditAction(System.Collections.IDictionary context)
        {
            return base.EditAction(context);
        }

        /// <summary>
        /// Unlike the new and edit actions, the delete and operator actions carry no attribute.
        /// </summary>
        public virtual object DeleteAction(System.Collections.IDictionary context)
        {
            return base.DeleteAction(context);
        }

        public virtual object OperatorAction(System.Collections.IDictionary context)
        {
            return base.OperatorAction(context);
        }

        /// <summary>
        /// The Common members mirror the plain ones one for one and forward in the same way.
        /// </summary>
        public virtual System.Collections.IDictionary CommonManageList(System.Collections.IDictionary context)
        {
            return base.CommonManageList(context);
        }

        public virtual System.Collections.IDictionary CommonNew(System.Collections.IDictionary context)
        {
            return base.CommonNew(context);
        }

        /// <summary>
        /// This is the only member in the class marked HasSession in addition to its Filter.
        /// </summary>
        [global::Ralvinex.View.Plugins.HasSession, global::Ralvinex.View.Plugins.Filter(Action="Commend/New")]
        public virtual object CommonNewAction(System.Collections.IDictionary context)
        {
            return base.CommonNewAction(context);
        }

        public virtual System.Collections.IDictionary CommonEdit(System.Collections.IDictionary context)
        {
            return base.CommonEdit(context);
        }

        [global::Ralvinex.View.Plugins.Filter(Action="Commend/Edit")]
        public virtual object CommonEditAction(System.Collections.IDictionary context)
        {
            return base.CommonEditAction(context);
        }

        /// <summary>
        /// Like DeleteAction, this common delete forwards with no attribute.
        /// </summary>
        public virtual object CommonDeleteAction(System.Collections.IDictionary context)
        {
            return base.CommonDeleteAction(context);
        }

        public Commend()
        {
        }
    }
}
