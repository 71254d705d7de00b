using System.Collections;
using System.Collections.Generic;
using Ralvinex.DALService;
using Ralvinex.Utility;
using Abstract = Selberix.Controllers.Abstract;
using Ralvinex.View.Plugins;


namespace Selberix.Controllers.integration
{
    using Selberix.Controllers.Plugins;

    /// <summary>
    /// Controller for Posts
    /// </summary>     
    public class Post :Abstract.ControllerProperty
    {
        public override string Mapping
        {
            get
            {
                // All the shared base actions in this controller run against this mapping name.
                return "Jobmate.Posts";
            }
        }

        /// <summary>
        /// Get Datatable to display in List_Manage page.
        /// </summary>
        public virtual IDictionary ManageList(IDictionary context)
        {
            // The base qualifier is required here and in every wrapper below. Each method has the
            // same name and signature as the one it calls, so an unqualified call would call
            // itself and recurse until the stack overflows.
            return base.ManageList(context);
        }
        /// <summary>
        /// Send_New page
        /// </summary>     
        public virtual IDictionary New(IDictionary context)
        {
            return base.New(context);
        }
        /// <summary>
        /// Handle Post request from "New"
        /// </summary>     
        [Filter(Common.Filter_Permission, "AdminManager,AddNews", "OperatorAction")]
        [IP(160, 13, "NewsController", Common.IP_Add_Model)]
        public virtual object NewAction(IDictionary context)
        {
            // Needs AdminManager or AddNews, and is logged under the add model. OperatorAction is
            // passed to the filter as its third argument.
            return base.NewAction(context);
        }
        /// <summary>
        /// Handle long Post request from "New"
        /// </summary>        
        [IP(160, 13, "NewsController", Common.IP_Add_Model)]
        [Filter(Common.Filter_PermissionLong, "AdminManager,AddNews", "OperatorAction")]
        public virtual object NewLongAction(IDictionary context)
        {
            // Has the same roles and logging as NewAction, but goes through the long-permission
            // filter.
            return base.NewLongAction(context);
        }
        /// <summary>
        /// Send_Edit page
        /// </summary>     
        public virtual IDictionary Edit(IDictionary context)
        {
            return base.Edit(context);
        }
        /// <summary>
        /// Handle Post request from "Edit"
        /// </summary>     
        [Filter(Common.Filter_Permission, "AdminManager,ModifyOwnNews", "OperatorAction")]
        public virtual object EditAction(IDictionary context)
        {
            // Editing needs AdminManager or ModifyOwnNews. Unlike creation, it has no access
            // logging.
            return base.EditAction(context);
        }
        /// <summary>
        /// Handle Get request to delete
        /// </summary>     
        public virtual object DeleteAction(IDictionary context)
        {
            return base.DeleteAction(context);
        }
        /// <summary>
        /// Handle Operator Post/Get request for "New/Edit/Delete"
        /// </summary>     
        public virtual object OperatorAction(IDictionary context)
        {
            return base.OperatorAction(context);
        }
        /// <summary>
        /// Common method for ManageList
        /// </summary>     
        public virtual IDictionary CommonManageList(IDictionary context)
        {
            return base.CommonManageList(context);
        }
        /// <summary>
        /// Common method for New;
        /// </summary>     
        public virtual IDictionary CommonNew(IDictionary context)
        {
            return base.CommonNew(context);
        }
        /// <summary>
        /// Common method for NewAction. Default using Transaction.
        /// </summary>     
        [HasSessionAttribute]
        [Filter(Common.Filter_Permission, "AdminManager")]
        public virtual object CommonNewAction(IDictionary context)
        {
            // Requires a session and the AdminManager role on top of the filters of any caller.
            return base.CommonNewAction(context);
        }
        /// <summary>
        /// Common method for NewLongAction.
        /// </summary>     
        [Filter(Common.Filter_Permission, "AdminManager")]
        public virtual object CommonNewLongAction(IDictionary context)
        {
            // Unlike its neighbours, this goes to CommonNewLongNotSessionAction instead of
            // base.CommonNewLongAction, and it carries no HasSession attribute, while
            // CommonNewAction does.
            return CommonNewLongNotSessionAction(context);
        }
        /// <summary>
        /// Common method for Edit
        /// </summary>     
        public virtual IDictionary CommonEdit(IDictionary context)
        {
            return base.CommonEdit(context);
        }
        /// <summary>
        /// Common method for EditAction. Default using Transaction. 
        /// </summary>     
        [Filter(Common.Filter_Permission, "AdminManager")]
        public virtual object CommonEditAction(IDictionary context)
        {
            return base.CommonEditAction(context);
        }
        /// <summary>
        /// Common method for DeleteAction
        /// </summary>     
        public virtual object CommonDeleteAction(IDictionary context)
        {
            return base.CommonDeleteAction(context);
        }        
        /// <summary>
        /// Common method for NewAction. Default using Not Transaction.
        /// </summary>     
        [Filter("ID", "AdminManager")]
        [MyLogin(Common.IP_Add_Model)]
        [HasSessionAttribute]
        public virtual object CommonNewAction_(IDictionary context)
        {
            // The base CommonNewAction_'s Insert already ran as a plugin; inserting again here
            // would only hit its 30-second post interval.
            return base.CommonNewAction_(context);
        }
        /// <summary>
        /// Common method for ManageList.
        /// </summary>     
        public virtual IDictionary CommonManageList_(IDictionary context)
        {
            return base.CommonManageList_(context);
        }

        [Template("SimpleCommon")]
        public virtual IDictionary GetThreads(IDictionary context)
        {
            // Returns the same data as CommonManageList_, but it is rendered through the
            // SimpleCommon template. Changing CommonManageList_ in the base also changes what this
            // action returns.
            return base.CommonManageList_(context);
        }

    }
}
