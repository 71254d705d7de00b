/*
 * Loads a category tree for one post type into the request context and caches it per scope so that
 * later calls reuse it. Proceed builds a cache key from PostType and ClassType, then fetches or
 * creates a Hashtable under that key. On a miss it selects the Class statement of the
 * Jobmate.Classes map, runs UnlimitedClassAttribute over the rows and stores the result. PostType,
 * ClassType and Alias are set before Proceed runs, as ShareData does for each tree row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Ralvinex.View.Plugins;
using Ralvinex.DALService.Map;
using Ralvinex.View;

namespace Selberix.Controllers.Plugins.Class
{
    /// <summary>
    /// 类别注入处理
    /// </summary>
     [Serializable()]
	public class ClassPlugin : Ralvinex.View.Plugins.ProceedPlugin
	{
	
		/// <summary>
		/// ShareData compares these integer values with the Type column of its cache rows, so 1, 2
		/// and 3 must keep their meaning.
		/// </summary>
		public enum Type
		{
			Whole = 1,
			App = 2,
			Member = 3
			
		}


        long postType = 0;
        string alias = null;



		Type classType;

		public ClassPlugin()
		{
		}

		public ClassPlugin(string[] groupais, string[] keys, string mapping)
		{
		}

		public string State { get; set; }
		public string SearchFieldControls2 { get; set; }
		public string SearchField2 { get; set; }
		public string DataFieldControls2 { get; set; }
		public string DataField2 { get; set; }


		public override void Proceed(IDictionary myContext)
		{
			string key = "Jobmate.Classes";
			// With PostType 0 the key stays bare. Otherwise, PostType 5 under App with AppID 12
			// gives Jobmate.Classes125. An unset ClassType is 0, not Whole, so it takes the user
			// branch.
			if (postType > 0)
			{
                if(ClassType==Type.Whole)key += PostType;
                else if (ClassType == Type.App)
                {
                    myContext["ClassType"] = myContext["AppID"];
                    key += myContext["AppID"] + string.Empty + PostType;
                }
                else
                {
                    myContext["ClassType"] = myContext["userid"];
                    key += myContext["userid"] + string.Empty + PostType;
                }
			}

			var thisAppCache = (IDictionary)ViewUtility.GetCache(key);
			string classKey = "Class" + PostType;
            if (thisAppCache == null)
			{
				thisAppCache = new Hashtable();
                ViewUtility.SaveCache(key, thisAppCache);
			}
			if (!thisAppCache.Contains(classKey))
			{
                Map classAppMap = Map.GetMap("Jobmate.Classes");

                // The caller's PostType is swapped out only while the select and the tree build
                // run, then put back.
                object oType = myContext["PostType"];
                myContext["PostType"] = PostType;
                
				myContext[classKey] = classAppMap.Select("Class", myContext);
				UnlimitedClassAttribute att = new UnlimitedClassAttribute();
				att.HashKey = classKey;
				att.Beforehand(myContext);

                myContext["PostType"] = oType;
                
			
                // The tree stays in the shared Hashtable, so later calls with the same key and
                // classKey copy it instead of querying again.
                lock (thisAppCache) thisAppCache[classKey] = myContext[classKey];
			}
			else myContext[classKey] = thisAppCache[classKey];
			if (!string.IsNullOrEmpty(Alias))
			{
				myContext[Alias] = thisAppCache[classKey];
			}
		}

		/// <summary>
		/// 保留字
		/// </summary>
		public long PostType
		{
			get
			{
				return postType;
			}
			set
			{
				postType = value;
			}
		}

		public string Alias
		{
			get
			{
				return alias;
			}
			set
			{
				alias = value;
			}
		}

		public Type ClassType
		{
			get
			{
				return classType;
			}
			set
			{
				classType = value;
			}
		}
    }
}
