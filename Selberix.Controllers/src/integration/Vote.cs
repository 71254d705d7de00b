/*
 * Manages votes under the mapping "Jobmate.Votes", passing most requests to the inherited members.
 * Both Common edit paths join the numbered answer fields into one "|"-separated Answer value, then
 * run an attribute update on that same context under the mapping plus a suffix.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ralvinex.View.Plugins;
using Selberix.Controllers.Plugins;
using Ralvinex.DALService;
using Ralvinex;

namespace Selberix.Controllers.integration
{
    /// <summary>
    /// 投票管理
    /// </summary>
    public class Vote : 
    Selberix.Controllers.Abstract.ControllerProperty
    {
        public override string Mapping
        {
            get
            {
                return "Jobmate.Votes";
            }
        }

        public virtual IDictionary ManageList(IDictionary context)
        {
            return base.ManageList(context);
        }

        public virtual IDictionary New(IDictionary context)
        {
            return base.New(context);
        }

        public virtual Object NewAction(IDictionary context)
        {
            // Creating a vote goes through NewLongAction; the call is virtual, so a subclass
            // override of it is used.
            return NewLongAction(context);
        }

        public virtual IDictionary Edit(IDictionary context)
        {
            return base.Edit(context);
        }

        [Filter]
        public virtual Object EditAction(IDictionary context)
        {
            return base.EditAction(context);
        }

        public virtual Object DeleteAction(IDictionary context)
        {
            return base.DeleteAction(context);
        }

        [MyLogin]
        [MyRoleCheck]
        [Get]
        [Data]
        public virtual IDictionary CommonEdit(IDictionary context)
        {
            return context;
        }

        /// <summary>
        /// Common任务共用Action
        /// </summary>
        [MyLogin]
        [MyRoleCheck]
        [Data]
        public virtual Object CommonEditAction(IDictionary context)
        {
            StringBuilder sb = new StringBuilder();
            // Convert.ToInt32 gives 0 for a missing VoteTotal, which leaves Answer empty, and
            // throws on non-numeric text; capping at context.Count means the loop never runs more
            // times than there are entries. Example: VoteTotal 3 with Answer1 "A", Answer2 "B" and
            // Answer3 "C" gives "A|B|C".
            int total = Math.Min(System.Convert.ToInt32(context["VoteTotal"]), context.Count);
            for (int i = 1; i <= total; i++)
            {
                if (i > 1)
                    sb.Append("|");
                sb.Append(context["Answer" + i]);
            }
            context["Answer"] = sb.ToString();
            // The update runs under the key "Jobmate.Votes.Common" on the context that already
            // holds the joined Answer, and my_state is read only after this step.
            new Ralvinex.View.Plugins.UpdateAttribute() { Key = Mapping + ".Common" }.Beforehand(context);
            return context["my_state"];
        }

        #region 向导
        public virtual System.Collections.IDictionary CommonDetail_(System.Collections.IDictionary context)
        {
            return base.CommonDetail_(context);
        }

        [MyLogin]
        [Data]
        public virtual System.Collections.IDictionary CommonEdit_(System.Collections.IDictionary context)
        {
            StringBuilder sb = new StringBuilder();
            // Same join as CommonEditAction, so both paths store answers in one format.
            int total = Math.Min(System.Convert.ToInt32(context["VoteTotal"]), context.Count);
            for (int i = 1; i <= total; i++)
            {
                if (i > 1)
                    sb.Append("|");
                sb.Append(context["Answer" + i]);
            }
            context["Answer"] = sb.ToString();
            // Uses the ".Common_" key instead of ".Common", and returns the whole context rather
            // than my_state.
            new Ralvinex.View.Plugins.UpdateAttribute() { Key = Mapping + ".Common_" }.Beforehand(context);
            return context;
        }
        #endregion
    }
}
