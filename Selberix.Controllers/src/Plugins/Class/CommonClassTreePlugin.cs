/*
 * Loads the common class tree into the context, with the plugin's PostType applied only while the
 * tree is built.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Ralvinex.View.Plugins;
using Ralvinex.DALService.Map;
using Ralvinex.Core;


namespace Selberix.Controllers.Plugins.Class
{
	[Serializable]
	public class CommonClassTreePlugin : ProceedPlugin
	{ 

		#region 处理这个动作
		int postType = 0;
		public int PostType
		{
			get { return postType; }
			set { postType = value; }
		}
		public override void Proceed(IDictionary myContext)
		{
			Map map = Map.GetMap("Jobmate.Classes");
			// The caller's PostType is saved here and restored at the end, so the override only
			// affects the Select and the tree pass; a PostType of zero or less leaves the caller's
			// value in use.
			object pt = myContext["PostType"];
			if (postType > 0)
				myContext["PostType"] = PostType;
			myContext["_NewClassID"] = StringFactory.GetLongID();
			myContext["ClassTree"] = map.Select("Common", myContext);
			new UnlimitedClassAttribute { HashKey = "ClassTree" }.Beforehand(myContext);
			myContext["PostType"] = pt;
		}
		#endregion

	}
}
