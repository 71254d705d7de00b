/*
 * Points a ControllerProperty-based controller at the Jobmate.Shops mapping; both the Mapping
 * property and the empty constructor carry PostType.
 */
using Ralvinex.DALService.Map;
using Selberix.Controllers.Plugins;

namespace Selberix.Controllers.integration
{
    public class Shop : Selberix.Controllers.Abstract.ControllerProperty
    {
        [PostType]
        public override string Mapping
        {
            get { return "Jobmate.Shops"; }
        }
        [PostType]
        public Shop() : base()
        {
        }
        
    }
}
