/*
 * Copies query string values into the context at InputStage. When Prefix is set, only names that
 * start with it, compared case-insensitively, are copied. Copy accepts any NameValueCollection,
 * not only the query string.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Web;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 查询串参数放入context；有Prefix时只取以其开头的参数
    /// </summary>
    [Serializable]
    public class QueryDataAttribute : BeforehandCommonAttribute
    {
        public QueryDataAttribute()
        {
        }

        public QueryDataAttribute(string name)
        {
        }

        public string Prefix { get; set; }
        public string A { get; set; }
        public int P { get; set; }
        public string Orderby { get; set; }
        public string Table { get; set; }
        public string Return { get; set; }
        public string Param { get; set; }
        public Type DataType { get; set; }
        public bool AppendToModel { get; set; }
        public QueryByKind QueryBy { get; set; }
        public string AppKey { get; set; }
        public string KeyDescription { get; set; }

        public string MapKey
        {
            get { return Key; }
            set { Key = value; }
        }

        public override int Stage
        {
            get { return InputStage; }
        }

        public override void Beforehand(IDictionary myContext)
        {
            Copy(HttpContext.Current.Request.QueryString, myContext, Prefix);
        }

        internal static void Copy(NameValueCollection values, IDictionary myContext, string prefix)
        {
            // AllKeys contains null for a value without a name, as in "?abc"; such entries are
            // skipped.
            foreach (string name in values.AllKeys)
            {
                // Copied values overwrite existing context keys. A name repeated in the collection
                // gives its values joined with commas, so ?a=1&a=2 stores "1,2".
                if (name != null && (string.IsNullOrEmpty(prefix) || name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)))
                    myContext[name] = values[name];
            }
        }
    }
}
