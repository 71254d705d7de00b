using System.Text.RegularExpressions;

namespace Ralvinex.Core
{
    public static class FilterString
    {
        /// <summary>
        /// 过滤查询串里的引号、分号和注释符
        /// </summary>
        public static string QueryFilter(string value)
        {
            if (value == null)
                return null;
            return Regex.Replace(value, @"['"";]|--|/\*|\*/", string.Empty);
        }
    }
}
