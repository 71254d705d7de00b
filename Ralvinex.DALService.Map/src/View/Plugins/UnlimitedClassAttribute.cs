/*
 * Turns the flat list under HashKey into a tree in two passes. The first pass indexes every item
 * by its ClassID column and gives it an empty Children list; the second attaches each item to the
 * item whose key equals its ParentID. Items are changed in place, and the context entry is
 * replaced by the list of roots.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 无限级分类：把context[HashKey]的平列表按ParentID组成树，子项放入各项的Children，context[HashKey]为根项列表
    /// </summary>
    [Serializable]
    public class UnlimitedClassAttribute : BeforehandCommonAttribute
    {
        public UnlimitedClassAttribute()
        {
            ClassID = "ID";
        }

        public string HashKey { get; set; }

        /// <summary>
        /// 主键列名
        /// </summary>
        public string ClassID { get; set; }

        public override void Beforehand(IDictionary myContext)
        {
            IList<IDictionary> list = myContext[HashKey] as IList<IDictionary>;
            // A value that is not an IList<IDictionary>, including a missing key, leaves the
            // context unchanged.
            if (list == null)
                return;
            Dictionary<string, IDictionary> index = new Dictionary<string, IDictionary>();
            foreach (IDictionary item in list)
            {
                item["Children"] = new List<IDictionary>();
                // Keys are compared as strings, so an int 5 and a string "5" match; with duplicate
                // keys, the last item wins.
                index[item[ClassID] + string.Empty] = item;
            }
            IList<IDictionary> roots = new List<IDictionary>();
            foreach (IDictionary item in list)
            {
                IDictionary parent;
                // A missing or unknown ParentID, or an item that is its own parent, makes the item
                // a root; for example, ParentID 0 with no ID 0 in the list. Children keep the
                // order of the original list.
                if (index.TryGetValue(item["ParentID"] + string.Empty, out parent) && parent != item)
                    ((IList<IDictionary>)parent["Children"]).Add(item);
                else
                    roots.Add(item);
            }
            myContext[HashKey] = roots;
        }
    }
}
