/*
 * Exposes bidding actions as virtual methods on a ControllerProperty subclass, each taking the
 * request context as an IDictionary. The method bodies hold no logic of their own. List, detail
 * and reply views return the context unchanged. Delete and update actions return its "my_state"
 * entry, which must already be in the context when the body runs.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Collections;
using System.Collections.Generic;

using Selberix.Controllers.Plugins;
using Selberix.Controllers.Abstract;

using Ralvinex.View.Plugins;
namespace Selberix.Controllers.integration
{
    /// <summary>
    /// Controller for biddings.
    /// </summary>
    public class Bidding : ControllerProperty
    {
        public override string Mapping
        {
            get
            {
                // Constant override, so every instance reports the same mapping string.
                return "Jobmate.Biddings";
            }
        }

        [HasSession]
        [IP]
        [MyLogin]
        [Filter(typeof(MyRoleCheckAttribute))]
        public virtual object CommonNewLongAction_(IDictionary context)
        {
            // Passes the same context to the base implementation and returns its result as is.
            return base.CommonNewLongAction_(context);
        }

        [MyLogin]
        [MyRoleCheck()]
        [Pagination]
        [QueryData]
        public virtual IDictionary CustomerBiddingList(IDictionary context)
        {
            return context;
        }

        [UserLogger]
        [BreakRomoteURL]
        [MyRoleCheck()]
        [Delete]
        [QueryData]
        public virtual object BiddingDeleteAction(IDictionary context)
        {
            // The result is whatever "my_state" holds; this body itself removes nothing.
            return context["my_state"];
        }

        [UserLogger]
        [BreakRomoteURL]
        [MyRoleCheck()]
        [Delete]
        [QueryData]
        public virtual object BiddingFromDeleteAction(IDictionary context)
        {
            // The body is the same as in BiddingDeleteAction.
            return context["my_state"];
        }

        [MyLogin]
        [MyRoleCheck()]
        [Get]
        [QueryData]
        public virtual IDictionary BiddingReplay(IDictionary context)
        {
            return context;
        }
        [MyLogin]
        [MyRoleCheck()]
        [Get]
        [QueryData]
        public virtual IDictionary BiddingDetail(IDictionary context)
        {
            return context;
        }

        [UserLogger]
        [BreakRomoteURL]
        [IP]
        [MyRoleCheck()]
        [Update]
        [LongID]
        [FormData]
        [Filter(typeof(MyRoleCheckAttribute))]
        public virtual object BiddingReplayAction(IDictionary context)
        {
            // Reads "my_state" like the delete actions, so that key must be present in the
            // context.
            return context["my_state"];
        }

        [MyLogin]
        [MyRoleCheck()]
        [Pagination]
        [QueryData]
        public virtual IDictionary MyBidding(IDictionary context)
        {
            // Returns the same dictionary instance it received, not a copy.
            return context;
        }
    }
}
