/*
 * Exposes controller actions for the Topics sheet, each one passing its context dictionary to the
 * same-named member of the ControllerProperty base. There are two parallel sets, one plain and one
 * prefixed Common, covering list, new, edit and delete, plus OperatorAction, CommonDetail and
 * CommonNewNotSessionAction. Every Filter attribute here names the ManageList page, the Topics
 * sheet and the same adapter, differing only in command name and argument. Only CommonNewAction
 * also carries HasSession.
 */
using System.Collections;
using System.Collections.Generic;
using System.Web;
using Ralvinex.View.Plugins;

namespace Selberix.Controllers.integration
{
    using Selberix.Controllers.Abstract;
    using Selberix.Controllers.Plugins;

    public class Topics : ControllerProperty
    {
        /// <summary>
        /// Key shared by every action below, plain and Common alike.
        /// </summary>
        public override string Mapping { get { return "Jobmate.Topics"; } }

        public virtual IDictionary ManageList(IDictionary context)
        {
            return base.ManageList(context);
        }

        public virtual IDictionary New(IDictionary context)
        {
            return base.New(context);
        }

        /// <summary>
        /// Command New with argument Add; the Common set uses CommonNew and CommonNewNotSession
        /// with the same argument, so the command name alone tells the three apart.
        /// </summary>
        [Filter(
            PageName = "ManageList"
            , SheetName = "Topics"
            , SheetCaption = "文档管理"
            , CommandName = "New"
            , CommandArgument = "Add"
            , AdapterName = "Selberix.Adapter"
            , ReferenceRedirectRunType = FilterRunType.JumpAction)]
        public virtual object NewAction(IDictionary context)
        {
            return base.NewAction(context);
        }

        public virtual IDictionary Edit(IDictionary context)
        {
            return base.Edit(context);
        }

        /// <summary>
        /// Unlike Flow's edit filter, this one names the ManageList page rather than Edit, with
        /// command Edit and argument Modify.
        /// </summary>
        [Filter(
            PageName = "ManageList"
            , SheetName = "Topics"
            , SheetCaption = "文档管理"
            , CommandName = "Edit"
            , CommandArgument = "Modify"
            , AdapterName = "Selberix.Adapter"
            , ReferenceRedirectRunType = FilterRunType.JumpAction)]
        public virtual object EditAction(IDictionary context)
        {
            return base.EditAction(context);
        }

        /// <summary>
        /// Neither delete action has a Filter attribute, matching Flow's delete.
        /// </summary>
        public virtual object DeleteAction(IDictionary context)
        {
            return base.DeleteAction(context);
        }

        /// <summary>
        /// Has no filter attribute and no Common counterpart; it only forwards the context to the
        /// base.
        /// </summary>
        public virtual object OperatorAction(IDictionary context)
        {
            return base.OperatorAction(context);
        }

        public virtual IDictionary CommonManageList(IDictionary context)
        {
            return base.CommonManageList(context);
        }

        public virtual IDictionary CommonNew(IDictionary context)
        {
            return base.CommonNew(context);
        }

        /// <summary>
        /// Settings match the CommonNewNotSession filter except for CommandName, and the HasSession
        /// attribute below is the other difference between the two actions.
        /// </summary>
        [Filter(
            PageName = "ManageList"
            , SheetName = "Topics"
            , SheetCaption = "文档管理"
            , CommandName = "CommonNew"
            , CommandArgument = "Add"
            , AdapterName = "Selberix.Adapter"
            , ReferenceRedirectRunType = FilterRunType.JumpAction)]
        [HasSession]
        public virtual object CommonNewAction(IDictionary context)
        {
            return base.CommonNewAction(context);
        }

        public virtual IDictionary CommonEdit(IDictionary context)
        {
            return base.CommonEdit(context);
        }

        /// <summary>
        /// Mirrors the plain edit filter but with command CommonEdit, keeping the Modify argument.
        /// </summary>
        [Filter(
            PageName = "ManageList"
            , SheetName = "Topics"
            , SheetCaption = "文档管理"
            , CommandName = "CommonEdit"
            , CommandArgument = "Modify"
            , AdapterName = "Selberix.Adapter"
            , ReferenceRedirectRunType = FilterRunType.JumpAction)]
        public virtual object CommonEditAction(IDictionary context)
        {
            return base.CommonEditAction(context);
        }

        public virtual object CommonDeleteAction(IDictionary context)
        {
            return base.CommonDeleteAction(context);
        }

        /// <summary>
        /// Same page, sheet, argument and adapter as the CommonNew filter, but with no HasSession
        /// attribute on this action.
        /// </summary>
        [Filter(
            PageName = "ManageList"
            , SheetName = "Topics"
            , SheetCaption = "文档管理"
            , CommandName = "CommonNewNotSession"
            , CommandArgument = "Add"
            , AdapterName = "Selberix.Adapter"
            , ReferenceRedirectRunType = FilterRunType.JumpAction)]
        public virtual object CommonNewNotSessionAction(IDictionary context)
        {
            return base.CommonNewNotSessionAction(context);
        }

        /// <summary>
        /// Has no attribute and returns whatever the base produces from the context.
        /// </summary>
        public virtual IDictionary CommonDetail(IDictionary context)
        {
            return base.CommonDetail(context);
        }
    }
}
