/*
 * Exposes controller actions for the Admin_Flows sheet. Most of them pass their context dictionary
 * straight to the ControllerProperty base, and Mapping fixes one key for the whole class. The
 * three MyLogin index actions hand back the context they receive without touching it. List, new,
 * edit and delete go through the base, and only the two write actions carry Filter attributes
 * naming a page, sheet, command and adapter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using Ralvinex.View.Plugins;

namespace Selberix.Controllers.integration
{
    using Selberix.Controllers.Abstract;
    using Selberix.Controllers.Plugins;

    [Serializable]
    public class Flow : ControllerProperty
    {
        /// <summary>
        /// Returns a fixed string on every read, so changing it moves the key for every action in
        /// this class, not just one.
        /// </summary>
        public override string Mapping { get { return "Jobmate.Admin_Flows"; } }
        /// <summary>
        /// All three index actions return the same context instance they were given, so whatever
        /// entries it held on entry are exactly what comes back.
        /// </summary>
        [MyLogin]
        public IDictionary AdministrationIndex(IDictionary context)
        {
            return context;
        }
        [MyLogin]
        public IDictionary UserIndex(IDictionary context)
        {
            return context;
        }
        [MyLogin]
        public IDictionary SysIndex(IDictionary context)
        {
            return context;
        }

        public virtual IDictionary ManageList(IDictionary context)
        {
            return base.ManageList(context);
        }

        public virtual IDictionary New(IDictionary context)
        {
            return base.New(context);
        }

        /// <summary>
        /// This filter pairs the ManageList page with the New command and Add argument, while the
        /// edit filter below names the Edit page instead.
        /// </summary>
        [Filter(
            PageName = "ManageList"
            , SheetName = "Admin_Flows"
            , SheetCaption = "权限管理"
            , CommandName = "New"
            , CommandArgument = "Add"
            , AdapterName = "Selberix.Adapter"
            , ReferenceRedirectRunType = FilterRunType.JumpAction)]
        public virtual object NewAction(IDictionary context)
        {
            // Calls NewLongAction rather than base.NewAction, so creation goes through a different
            // inherited member than the other forwarding actions use.
            return NewLongAction(context);
        }

        public virtual IDictionary Edit(IDictionary context)
        {
            return base.Edit(context);
        }

        [Filter(
            PageName = "Edit"
            , SheetName = "Admin_Flows"
            , SheetCaption = "权限管理"
            , CommandName = "Edit"
            , CommandArgument = "Modify"
            , AdapterName = "Selberix.Adapter"
            , ReferenceRedirectRunType = FilterRunType.JumpAction)]
        public virtual object EditAction(IDictionary context)
        {
            return base.EditAction(context);
        }

        /// <summary>
        /// Carries no Filter attribute, so unlike new and edit it declares no sheet, command or
        /// adapter here.
        /// </summary>
        public virtual object DeleteAction(IDictionary context)
        {
            return base.DeleteAction(context);
        }
    }
}
