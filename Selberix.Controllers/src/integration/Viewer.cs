/*
 * Offers listing only for viewer records, forwarding two list actions to the ControllerProperty
 * base under the "Jobmate.Viewers" mapping.
 */
using System.Collections;
using Ralvinex.DALService;
using Ralvinex.DALService.Map;
using Selberix.Controllers;
using Selberix.Controllers.Abstract;

namespace Selberix.Controllers.integration
{
    public class Viewer : ControllerProperty
    {
        public override string Mapping
        {
        	get{
				return "Jobmate.Viewers";
			}
		}
		
		public virtual IDictionary ManageList (IDictionary context)
		{
			return base.ManageList(context);
		}
							
		/// <summary>
		/// Unlike the FriendLink version, this variant has no [Template] attribute.
		/// </summary>
		public virtual IDictionary CommonManageList_ (IDictionary context)
		{
			return base.CommonManageList_(context);
		}
		
    }
}
