/*
 * Loads the Fields rows of the Jobmate.Admin_Config map, using the context as query input, and
 * stores them in the context under "Fields". When IsHashtable is set, the rows are flattened into
 * a Hashtable from each row's PropertyName to its DefaultValue. Otherwise the row list is stored
 * as returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Ralvinex.View.Plugins;
using Ralvinex.DALService.Map;
namespace Selberix.Controllers.Plugins.Field
{
    [Serializable]
    public class FieldsPlugin : ProceedPlugin
    {
        private bool isHashtable = false;
        public bool IsHashtable
        {
            get { return isHashtable; }
            set { isHashtable = value; }
        }
        public override void Proceed(IDictionary myContext)
        {
            Map myMap = Map.GetMap("Jobmate.Admin_Config");
            IList<IDictionary> list = myMap.Select("Fields", myContext);
            if(IsHashtable)
                myContext["Fields"] = getList(list, myContext);
            else
                myContext["Fields"] = list;
        }
        /// <summary>
        /// 字段信息
        /// </summary>
        protected IDictionary getList(IList<IDictionary> list,IDictionary myContext)
        {
            IDictionary results = new Hashtable();
            // An empty or null list gives an empty map; the caller stores it under its own key.
            if (list != null && list.Count > 0)
            {
                foreach (IDictionary col in list)
                {
                    // If two rows share a PropertyName, the later row's DefaultValue overwrites
                    // the earlier one.
                    results[col["PropertyName"]] = col["DefaultValue"];
                }
            }
            return results;
        }
    }
}
