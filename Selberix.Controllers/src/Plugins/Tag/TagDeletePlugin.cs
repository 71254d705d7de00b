/*
 * Deletes a tag through the "Jobmate.Tags" map, passing the whole context as the delete input.
 */
using System;
using System.Web;
using System.Collections;
using Ralvinex.View.Plugins;
using Ralvinex.DALService.Map;

namespace Selberix.Controllers.Plugins.Tag
{
	/// <summary>
	/// 删除标签
	/// </summary>
	[Serializable]
	public class TagDeletePlugin : ProceedPlugin
	{
		public override void  Proceed(IDictionary myContext)
		{
			// Convert.ToInt32 turns a null "my_state" into 0, so a missing state skips the delete.
			if(Convert.ToInt32(myContext["my_state"])>0)
			{
				Map map = Map.GetMap("Jobmate.Tags");
				map.Delete("Tag",myContext);
			}
		}
	}
}
