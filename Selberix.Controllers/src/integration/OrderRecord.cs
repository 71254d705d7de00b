/*
 * Admin controller for order records. ChooseShare lists records with paging and search filters for
 * picking, and ChooseShareAction writes the chosen rows into the share table. The standard list,
 * new, edit and delete entry points delegate to ControllerProperty, with attributes adding login,
 * role, metadata-filter and logging steps around them.
 */
using System.Collections;
using Selberix.Controllers.Abstract;
using Ralvinex.View.Plugins;
using Selberix.Controllers.Plugins;
using Selberix.Controllers.Plugins.Class;
using System.Collections.Generic;
using System;

namespace Selberix.Controllers.integration
{
    [Serializable]
    public class OrderRecord : ControllerProperty
    {
        /// <summary>
        /// Overrides the base Mapping so the inherited actions work against the order-record
        /// mapping.
        /// </summary>
        public override string Mapping
        {
            get { return "Jobmate.Admin_OrderRecords"; }
        }

        /// <summary>
        /// The body is empty, so no cache is cleared here; only the UserCache attribute stays
        /// attached.
        /// </summary>
        [UserCache]
        protected override void clearCache(IDictionary context)
        {
        }

        /// <summary>
        /// The page size defaults to 25, with limits of 10 and 100. SearchOptions holds three
        /// comma-separated filters, for name, customerid and number, each with its own operator and
        /// position part.
        /// </summary>
        [Pagination(PaginGeneration = PaginGeneration.Auto, DefaultSize = 25, MinSize = 10, MaxSize = 100)]
        [Query(QueryType.QueryFilter, SearchOptions = "name|like|true,==|customerid|left,number| |left")]
        [QueryData("MQT")]
        [MyLogin, MyRoleCheck]
        [Class(ClassType.DapperProperties)]
        public virtual IDictionary ChooseShare(IDictionary context)
        {
            return context;
        }

        /// <summary>
        /// Left-joins the selected records into Mbs_MemberTradeOrderShares. FromFields maps id to
        /// LinkId, sets Status to the constant 0 and copies Staffid, and VarAppend is set to
        /// "_ShareAction".
        /// </summary>
        [Insert("Mbs_MemberTradeOrderShares", TableJoinType.LeftJoin,
            FromFields = "id[LinkId];0 [Status];Staffid", VarAppend = "_ShareAction")]
        [MyLogin, MyRoleCheck]
        [Data("MQT")]
        [BreakRomoteURL]
        [UserLogger]
        public virtual object ChooseShareAction(IDictionary context)
        {
            return context["my_state"];
        }

        /// <summary>
        /// This has no attributes, so the list behaves exactly as the inherited one.
        /// </summary>
        public virtual IDictionary ManageList(IDictionary context)
        {
            return base.ManageList(context);
        }

        /// <summary>
        /// The new page loads its values with Data("INSERT_PARAM"), while its submit inserts
        /// through Insert("orderrecord") with Data("New_Param").
        /// </summary>
        [Filter(Filter.FilterType.MetadataFilter)]
        [MyLogin, MyRoleCheck]
        [Class(ClassType.DapperProperties), Data("INSERT_PARAM")]
        public virtual IDictionary New(IDictionary context)
        {
            return base.New(context);
        }

        [Filter(Filter.FilterType.MetadataFilter)]
        [MyLogin, MyRoleCheck]
        [Insert("orderrecord"), Data("New_Param"),BreakRomoteURL]
        [UserLogger]
        public virtual object NewAction(IDictionary context)
        {
            return base.NewAction(context);
        }

        /// <summary>
        /// The edit view and its submit both use the metadata filter with ReadType EditView.
        /// </summary>
        [Filter(Filter.FilterType.MetadataFilter, ReadType = TopLogLevel.EditView)]
        [MyLogin, MyRoleCheck]
        [Class(ClassType.DapperProperties), Data("INSERT_PARAM")]
        public virtual IDictionary Edit(IDictionary context)
        {
            return base.Edit(context);
        }

        [Filter(Filter.FilterType.MetadataFilter, ReadType = TopLogLevel.EditView)]
        [MyLogin, MyRoleCheck]
        [Data, BreakRomoteURL]
        [UserLogger]
        public virtual object EditAction(IDictionary context)
        {
            return base.EditAction(context);
        }

        /// <summary>
        /// Delegates straight to the base delete with no attributes of its own.
        /// </summary>
        public virtual object DeleteAction(IDictionary context)
        {
            return base.DeleteAction(context);
        }
    }
}
