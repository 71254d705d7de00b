/*
 * Sets up paging for product listings: builds a pagination attribute with fixed data and page keys
 * and runs its Beforehand step on the shared context.
 */
using Ralvinex.View.Plugins;
using System;
using System.Collections;

namespace Selberix.Controllers.Plugins.Product
{
    [Serializable]
    public class ProductPaginationPlugin : ProceedPlugin
    {
        public override void Proceed(IDictionary myContext)
        {
            var pagination = new PaginationAttribute();
            pagination.Key = "Jobmate.Products.Product";
            pagination.PageKey = "ProductPage";
            pagination.Beforehand(myContext);
        }
    }
}
