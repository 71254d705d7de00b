/*
 * Loads the first-level classes from the "Jobmate.Classes" map into the context under Key, then
 * has the unlimited-class attribute expand them into a tree. A positive PostType overrides the
 * context's "PostType" filter for the query and expansion, and the caller's value is put back
 * afterwards.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Ralvinex.DALService.Map;
using Ralvinex.View.Plugins;

namespace Selberix.Controllers.Plugins.Class
{
    [Serializable]
    public class ClassTreePlugin: ProceedPlugin
    {
        public override void Proceed(System.Collections.IDictionary myContext)
        {
            // 先修改属性条件
            var tmpPostType = myContext["PostType"];
            // Zero or negative keeps the caller's filter; e.g. PostType 3 makes the query see 3.
            if (PostType > 0)
            {
                myContext["PostType"] = PostType;
            }
            //查询第一级子类、子属性，并放入context
            myContext[Key] = Map.GetMap("Jobmate.Classes").Select("Class", myContext);
            //执行无限级分类插件
            new Ralvinex.View.Plugins.UnlimitedClassAttribute { HashKey = Key }.Beforehand(myContext);
            //恢复属性条件
            myContext["PostType"] = tmpPostType;
        }

        private long postType = 0;
        public long PostType
        {
            set { postType = value; }
            get { return postType; }
        }

        private string key = "ClassTree";
        public string Key
        {
            set { key = value; }
            get { return key; }
        }
    }
}
