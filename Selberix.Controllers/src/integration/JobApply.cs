/*
 * Exposes job-application feedback operations over a shared context dictionary under the mapping
 * key "Jobmate.JobApply", mostly passing straight to the inherited ControllerProperty members; the
 * new-application step also fetches a job attribute when the context carries no application.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Selberix.Controllers.Plugins;
using Ralvinex.DALService;
using Ralvinex;

namespace Selberix.Controllers.integration
{
    /// <summary>
    /// 投递简历反馈管理
    /// </summary>
    public class JobApply :
      Selberix.Controllers.Abstract.ControllerProperty
    {
        /// <summary>
        /// Overrides the key this controller reports to its base class.
        /// </summary>
        public override string Mapping
        {
            get
            {
                return "Jobmate.JobApply";
            }
        }

        public virtual IDictionary ManageList(IDictionary context)
        {
            return base.ManageList(context);
        }

        public virtual IDictionary Detail(IDictionary context)
        {
            return base.Detail(context);
        }


        #region 向导

        /// <summary>
        /// 1-投递简历
        /// </summary>
        public virtual System.Collections.IDictionary CommonNew_(System.Collections.IDictionary context)
        {
            base.CommonNew_(context);
            // Checked after the base step, so the test sees the context as that step left it; the
            // "Jobmate.Jobs.Job" attribute is fetched into the same context only when no "apply"
            // entry exists.
            if (!context.Contains("apply"))
            {
                new Ralvinex.View.Plugins.GetAttribute() { Key = "Jobmate.Jobs.Job" }.Beforehand(context);
            }
            return context;
        }

        [Ralvinex.View.Plugins.HasSession]
        public virtual Object CommonNewLongAction_(IDictionary context)
        {
            return base.CommonNewLongAction_(context);
        }

        public virtual Object DeleteAction(IDictionary context)
        {
            return base.DeleteAction(context);
        }
        #endregion
    }
}
