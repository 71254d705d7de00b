/*
 * Rewrites one query parameter in a URL, and merges dictionaries into one case-insensitive
 * Hashtable.
 */
using System;
using System.Collections;
using System.Web;

namespace Ralvinex.Core
{
    public static class MapUtility
    {
        /// <summary>
        /// 设置地址中的一个查询参数
        /// </summary>
        public static string ReplaceQueryUrl(string key, object value, string url)
        {
            // A null url is treated as empty, which gives just "?key=value".
            string path = url ?? string.Empty;
            string query = string.Empty;
            int index = path.IndexOf('?');
            if (index >= 0)
            {
                query = path.Substring(index + 1);
                path = path.Substring(0, index);
            }
            // The value is URL-encoded through its string form, so null becomes an empty value
            // ("key="); the key is not encoded.
            string pair = key + "=" + HttpUtility.UrlEncode(value + string.Empty);
            string result = string.Empty;
            bool replaced = false;
            // Example: key "page", value 2 and url "/list.aspx?Page=1&x=3&page=5" give
            // "/list.aspx?page=2&x=3". The first name match, compared ignoring case, takes the new
            // pair in its place, later matches are dropped, and other parts keep their order.
            foreach (string part in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string name = part.Split('=')[0];
                string item = part;
                if (string.Equals(name, key, StringComparison.OrdinalIgnoreCase))
                {
                    if (replaced)
                        continue;
                    item = pair;
                    replaced = true;
                }
                result += (result.Length > 0 ? "&" : string.Empty) + item;
            }
            // A key that is not already present is appended at the end.
            if (!replaced)
                result += (result.Length > 0 ? "&" : string.Empty) + pair;
            // The result always has "?" followed by the rebuilt query, so a url without a query
            // gains one.
            return path + "?" + result;
        }

        /// <summary>
        /// 合并为新的集合，后者覆盖前者
        /// </summary>
        public static IDictionary MergeDictionary(IDictionary[] dictionaries)
        {
            // Later dictionaries overwrite earlier ones, and keys that differ only in case count
            // as the same key; a null element in the array throws.
            IDictionary result = new Hashtable(StringComparer.OrdinalIgnoreCase);
            foreach (IDictionary dictionary in dictionaries)
            {
                foreach (DictionaryEntry entry in dictionary)
                    result[entry.Key] = entry.Value;
            }
            return result;
        }
    }
}
