/*
 * Serves level records under the mapping key "Jobmate.Admin_Levels.Levels". Most entry points pass
 * the context dictionary straight to the inherited ControllerProperty methods, while the profile
 * pair is driven by attributes. LevelProfile and LevelProfileAction both carry an admin role
 * check, and only LevelProfile adds a login check that names "/admin/session/login" for failure.
 * Nothing is stored on the instance between calls.
 */
namespace Selberix.Controllers.integration
{
    using System.Collections;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;


    using Ralvinex.DALService;
    using Selberix.Controllers.Abstract;

    using log4net;
    using Selberix.Controllers.Plugins;

    public class Level : ControllerProperty
    {
        public override string Mapping
        {
            get { return "Jobmate.Admin_Levels.Levels"; }
        }

        [Ralvinex.View.Plugins.Select(UpdateView = "level.profile"),
         MyLogin(ValidateFailed="/admin/session/login"),
        MyRoleCheck("admin"),
        Ralvinex.View.Plugins.QueryData(Prefix="ck_level_")
        ]
        public virtual IDictionary LevelProfile(IDictionary context)
        {
            // The context comes back unchanged, so whatever the profile view shows comes from the
            // attributes above, such as the Select plugin with its "level.profile" view and the
            // "ck_level_" query prefix.
            return context;
        }

        [MyRoleCheck("admin"),
         Ralvinex.View.Plugins.Update,
         Ralvinex.View.Plugins.FormData,
         UserLogger,
         Ralvinex.View.Plugins.BreakRomoteURL]
        public virtual object LevelProfileAction(IDictionary context)
        {
            // Returns only the value held under the "my_state" key, and this method writes nothing
            // itself. That key has to be set by the processing attached through its attributes or
            // by the caller.
            return context["my_state"];
        }

        [Ralvinex.View.Plugins.QueryData(Prefix = "ck_level_")]
        public virtual IDictionary ManageList(IDictionary context)
        {
            return base.ManageList(context);
        }

        [Ralvinex.View.Plugins.FormData]
        public virtual IDictionary New(IDictionary context)
        {
            return base.New(context);
        }

        [Ralvinex.View.Plugins.Update]
        public virtual object NewAction(IDictionary context)
        {
            return base.NewAction(context);
        }

        /// <summary>
        /// Declared here with its own Update attribute, whereas ADType reaches the inherited
        /// NewLongAction through its NewAction.
        /// </summary>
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

        [Ralvinex.View.Plugins.Update]
        public virtual object EditAction(IDictionary context)
        {
            return base.EditAction(context);
        }

        [Ralvinex.View.Plugins.Update]
        public virtual object DeleteAction(IDictionary context)
        {
            return base.DeleteAction(context);
        }

        [Ralvinex.View.Plugins.Update, Ralvinex.View.Plugins.FormData]
        public virtual object UploadImageAction(IDictionary context)
        {
            return base.UploadImageAction(context);
        }
    }
}
