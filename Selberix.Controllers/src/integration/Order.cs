using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Configuration;
using System.Web.SessionState;
using Selberix.Controllers.Abstract;
using Selberix.Controllers.Plugins;
using Selberix.Controllers.Plugins.Product;
using Ralvinex.DALService.Map;
using Ralvinex.View.Plugins;

namespace Selberix.Controllers.integration
{
    /// <summary>
    /// Order controller. Handles orders from both sales and buys
    /// </summary>
    public class Order : ControllerProperty
    {
        [PostType]
        public Order()
        {
        }

        /// <summary>
        /// Gets the Attribute Maping Name
        /// </summary>
        /// <value>The Mapping.</value>
        [PostType]
        public override string Mapping
        {
            get { return "Jobmate.Orders"; }
        }

        /// <summary>
        /// sales order manage list
        /// </summary>
        /// <param name="context">ceontext = {...}</param>
        /// <returns></returns>
        [PostType]
        [QueryData, MyLogin, MyRoleCheck]
        public virtual IDictionary SaleManageList(IDictionary context)
        {
            return this.CommonManageList(context);
        }

        /// <summary>
        /// buy order manage list
        /// </summary>
        /// <param name="context">ceontext = {...}</param>
        /// <returns></returns>
        [PostType]
        [QueryData, MyLogin, MyRoleCheck]
        public virtual IDictionary BuyManageList(IDictionary context)
        {
            // Flag is set before the shared list query so it can tell a buy list from a sale list.
            context["BuyManageList"] = true;
            context = this.CommonManageList(context);
            // Cast is unchecked: a missing "Common" entry gives null here, and the join loop below
            // then throws before the later null check on list is reached.
            IList<IDictionary> list = (IList<IDictionary>)context["Common"];
            // Each order's CartID and CartAmout are appended in the same order with the same
            // separator, so the two joined strings stay position-aligned; for orders "3,7"/"1,2"
            // and "9"/"5" they become "3,7,9" and "1,2,5".
            StringBuilder cartIDs = new StringBuilder();
            StringBuilder cartAmouts = new StringBuilder();
            bool flag = false;
            foreach (IDictionary dict in list)
            {
                // The separator goes before every entry but the first, so the joined strings carry
                // no leading or trailing comma.
                if (flag)
                {
                    cartIDs.Append(",");
                    cartAmouts.Append(",");
                }
                cartIDs.Append(dict["CartID"]);
                cartAmouts.Append(dict["CartAmout"]);
                flag = true;
            }
            context["CartID"] = cartIDs.ToString();
            context["CartAmout"] = cartAmouts.ToString();
            // One query fetches the products for all orders on the page, keyed by the joined cart
            // ids placed in the context just above.
            Map map = Map.GetMap("Jobmate.Orders");
            IList<IDictionary> products = map.Select("Products", context);
            if (list != null)
            {
                foreach (IDictionary dict in list)
                {
                    // CartID and CartAmout are parallel lists within one order: the amount at
                    // index i belongs to the cart id at index i, so both must have the same number
                    // of entries or amoutArray[i] throws.
                    string[] cartid = dict["CartID"].ToString().Split(',');
                    string[] amoutArray = dict["CartAmout"].ToString().Split(',');
                    IList<IDictionary> productItemList = null;
                    foreach (IDictionary item in products)
                    {
                        for (int i = 0; i < cartid.Length; i++)
                        {
                            // Ids are compared as strings, so "07" and "7" do not match.
                            if (cartid[i] == item["ID"].ToString())
                            {
                                // Products is set only when at least one product matches, so an
                                // order with none has no Products key at all rather than an empty
                                // list.
                                if(productItemList == null)
                                {
                                    productItemList = new List<IDictionary>();
                                    dict["Products"] = productItemList;
                                }
                                // Each order gets its own copy of the product, so two orders
                                // holding the same cart id keep their own Amount.
                                IDictionary product = new Hashtable(item);
                                product["Amount"] = amoutArray[i];
                                productItemList.Add(product);
                            }
                        }
                    }
                }
            }
            return context;
        }

        /// <summary>
        ///  add a new order
        /// </summary>
        /// <param name="context">context = { ... }</param>
        /// <returns></returns>
        [PostType]
        [ProductGetPlugin]
        public virtual IDictionary CommonNew(IDictionary context)
        {
            return base.CommonNew(context);
        }

        /// <summary>
        /// add a new order
        /// </summary>
        /// <param name="context">context = { ... }</param>
        /// <returns></returns>
        [PostType]
        [HasSession]
        public virtual object CommonNewAction(IDictionary context)
        {
            return this.CommonNewLongAction(context);
        }

        /// <summary>
        /// pay money page
        /// </summary>
        /// <param name="context">context = { ... }</param>
        /// <returns></returns>
        [PostType]
        [QueryData, MyLogin, MyRoleCheck]
        public virtual IDictionary Payment(IDictionary context)
        {
            return this.CommonEdit(context);
        }

        /// <summary>
        /// pay money page
        /// </summary>
        /// <param name="context">context = { ... }</param>
        /// <returns></returns>
        [PostType]
        [MyRoleCheckAttribute, Update, FormData, UserLogger, BreakRomoteURLAttribute]
        public virtual object PaymentAction(IDictionary context)
        {
            // The result of the attribute chain is read from "my_state"; this method only hands it
            // back.
            return context["my_state"];
        }

        /// <summary>
        /// ConfrimPaymentAction
        /// </summary>
        /// <param name="context">context = { ... }</param>
        /// <returns></returns>
        [PostType]
        [MyRoleCheckAttribute, Update, QueryData, UserLogger, BreakRomoteURLAttribute]
        public virtual object ConfrimPaymentAction(IDictionary context)
        {
            return context["my_state"];
        }

        /// <summary>
        /// ConfrimCompleteAction
        /// </summary>
        /// <param name="context">context = { ... }</param>
        /// <returns></returns>
        [PostType]
        [MyRoleCheckAttribute, Update, QueryData, UserLogger, BreakRomoteURLAttribute]
        public virtual object ConfrimCompleteAction(IDictionary context)
        {
            return context["my_state"];
        }

        /// <summary>
        /// Detail
        /// </summary>
        /// <param name="context">context = { ... }</param>
        /// <returns></returns>
        [PostType]
        public virtual IDictionary Detail(IDictionary context)
        {
            return base.Detail(context);
        }

        /// <summary>
        /// OrderDetail
        /// </summary>
        /// <param name="context">context = { ... }</param>
        /// <returns></returns>
        [PostType]
        [MyLogin, QueryData, Select]
        public virtual IDictionary OrderDetail(IDictionary context)
        {
            return context;
        }
    }
}
