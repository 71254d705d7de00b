/*
 * Serves the record type under the mapping key "Jobmate.ADType" through list, form and update
 * entry points. Each one hands the context dictionary to the inherited ControllerProperty logic
 * and returns its result. The controller keeps no state of its own, so it differs from the base
 * only in its Mapping key and the plugin attributes on each method.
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

    public class ADType : Selberix.Controllers.Abstract.ControllerProperty
    {
        public override string Mapping
        {
            get { return "Jobmate.ADType"; }
        }

        [Ralvinex.View.Plugins.QueryData(Prefix = "ck_ad_type_")]
        public virtual IDictionary ManageList(IDictionary context)
        {
            return base.ManageList(context);
        }

        [Ralvinex.View.Plugins.FormData]
        public virtual IDictionary New(IDictionary context)
        {
            return base.New(context);
        }

        [Ralvinex.View.Plugins.FormData]
        public virtual IDictionary Edit(IDictionary context)
        {
            return base.Edit(context);
        }

        [Ralvinex.View.Plugins.Update]
        public virtual object NewAction(IDictionary context)
        {
            // This goes through this.NewLongAction rather than base.NewAction, so inserts take the
            // long-form path, and an override of NewLongAction in a subclass would take effect
            // here too.
            return this.NewLongAction(context);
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
    }
}
