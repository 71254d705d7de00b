/*
 * Plugin whose Proceed step reuses the library's GetAttribute with the fixed key
 * "Jobmate.Products.Product".
 */
using System;

namespace Selberix.Controllers.Plugins.Product
{
    [global::System.Serializable]
    public class ProductGetPlugin : global::Ralvinex.View.Plugins.ProceedPlugin
    {
        public override void Proceed(System.Collections.IDictionary myContext)
        {
            global::Ralvinex.View.Plugins.GetAttribute getAttribute = new global::Ralvinex.View.Plugins.GetAttribute();
            getAttribute.Key = "Jobmate.Products.Product";
            // The attribute's hook runs at proceed time against the same context.
            getAttribute.Beforehand(myContext);
        }

        public ProductGetPlugin()
        {
        }
    }
}
