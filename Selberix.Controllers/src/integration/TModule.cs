/*
 * Serves module records under the mapping key "Jobmate.Admin_T_Module.Modules". Each list, form,
 * insert, edit, delete and image-upload entry point passes the context dictionary to the matching
 * inherited ControllerProperty method and returns its result unchanged. The methods differ only in
 * their plugin attributes, and the instance holds no state.
 */
namespace Selberix.Controllers.integration
{
    using System.Collections;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;


    using Ralvinex.DALService;
    using Selberix.Controllers.Abstract;

    using log4net;

    public class TModule : ControllerProperty
    {
        public override string Mapping
        {
            get { return "Jobmate.Admin_T_Module.Modules"; }
        }

        [Ralvinex.View.Plugins.QueryData(Prefix = "ck_t_module_")]
        public virtual IDictionary ManageList(IDictionary context)
        {
            return base.ManageList(context);
        }

        [Ralvinex.View.Plugins.FormData]
        public virtual IDictionary New(IDictionary context)
        {
            return base.New(context);
        }

        /// <summary>
        /// NewAction, EditAction and UploadImageAction carry BreakRomoteURL in addition to Update,
        /// while NewLongAction and DeleteAction do not, so editing these attribute lists changes
        /// which entry points get that plugin.
        /// </summary>
        [Ralvinex.View.Plugins.Update, Ralvinex.View.Plugins.BreakRomoteURL]
        public virtual object NewAction(IDictionary context)
        {
            return base.NewAction(context);
        }

        [Ralvinex.View.Plugins.Update]
        public virtual object NewLongAction(IDictionary context)
        {
            return base.NewLongAction(context);
        }

        [Ralvinex.View.Plugins.FormData]
        public virtual IDictionary Edit(IDictionary context)
        {
            return base.Edit(context);
        }

        [Ralvinex.View.Plugins.Update, Ralvinex.View.Plugins.BreakRomoteURL]
        public virtual object EditAction(IDictionary context)
        {
            return base.EditAction(context);
        }

        [Ralvinex.View.Plugins.Update]
        public virtual object DeleteAction(IDictionary context)
        {
            return base.DeleteAction(context);
        }

        /// <summary>
        /// This is the only entry point here that combines Update with FormData, as Level's upload
        /// action also does.
        /// </summary>
        [Ralvinex.View.Plugins.Update, Ralvinex.View.Plugins.FormData, Ralvinex.View.Plugins.BreakRomoteURL]
        public virtual object UploadImageAction(IDictionary context)
        {
            return base.UploadImageAction(context);
        }
    }
}
