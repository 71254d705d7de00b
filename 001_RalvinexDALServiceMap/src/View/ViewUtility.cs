using System;
using System.Collections;
using System.Web;

namespace Ralvinex.View
{
    /// <summary>
    /// 应用程序缓存与地址
    /// </summary>
    public static class ViewUtility
    {
        private static readonly Hashtable cache = Hashtable.Synchronized(new Hashtable());

        public static object GetCache(string key)
        {
            return cache[key];
        }

        public static void SaveCache(string key, object value)
        {
            cache[key] = value;
        }

        public static void ClearCache(string key)
        {
            cache.Remove(key);
        }

        /// <summary>
        /// 清除以prefix开头的所有缓存
        /// </summary>
        public static void ClearCacheByPrefix(string prefix)
        {
            lock (cache.SyncRoot)
            {
                foreach (object key in new ArrayList(cache.Keys))
                {
                    if (((string)key).StartsWith(prefix, StringComparison.Ordinal))
                        cache.Remove(key);
                }
            }
        }

        public static void ClearAllCache()
        {
            cache.Clear();
        }

        /// <summary>
        /// 站点虚拟根路径，根目录时为空串
        /// </summary>
        public static string ApplicationUrl
        {
            get { return (HttpRuntime.AppDomainAppVirtualPath ?? string.Empty).TrimEnd('/'); }
        }

        public static string getURLParams(string url, string parameters)
        {
            return url + (url.Contains("?") ? "&" : "?") + parameters;
        }

        /// <summary>
        /// 解出加密的目录
        /// </summary>
        public static string GetDESDPath(string encryptedPath)
        {
            throw new NotImplementedException();
        }
    }
}
