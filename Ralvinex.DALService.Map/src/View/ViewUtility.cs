/*
 * Holds a process-wide object cache and URL and path helpers shared by all requests. The cache is
 * a synchronized Hashtable: single reads and writes lock internally, while prefix removal takes
 * SyncRoot itself. One DES provider created with the class encodes directory paths as hex codes,
 * and GetDESDPath reverses them through that same shared instance.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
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
                // The keys are copied first because removing from a Hashtable while enumerating
                // its Keys throws. The cast assumes string keys, which holds as long as entries
                // only come in through SaveCache.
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
            // For a site at the server root the virtual path "/" trims to "", while "/app" stays
            // as is, so callers can append "/page" without doubling slashes.
            get { return (HttpRuntime.AppDomainAppVirtualPath ?? string.Empty).TrimEnd('/'); }
        }

        public static string getURLParams(string url, string parameters)
        {
            // Example: ("a.aspx", "x=1") gives "a.aspx?x=1", and ("a.aspx?y=2", "x=1") gives
            // "a.aspx?y=2&x=1".
            return url + (url.Contains("?") ? "&" : "?") + parameters;
        }

        /// <summary>
        /// 目录加密用的DES密钥，每次启动随机生成：目录编号只在本次运行中有效
        /// </summary>
        private static readonly DESCryptoServiceProvider des = new DESCryptoServiceProvider();

        /// <summary>
        /// 加密目录，得到可放在查询串中的目录编号（十六进制）
        /// </summary>
        public static string GetDESEPath(string path)
        {
            byte[] data = Encoding.UTF8.GetBytes(path);
            // The provider instance is shared, so transforms are created under its lock. A 3-byte
            // path pads to one 8-byte DES block and prints as 16 hex digits.
            lock (des)
                data = des.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
            return BitConverter.ToString(data).Replace("-", string.Empty);
        }

        /// <summary>
        /// 解出加密的目录
        /// </summary>
        public static string GetDESDPath(string encryptedPath)
        {
            // Two hex digits make one byte. An odd trailing digit is dropped, and a non-hex pair
            // makes Convert.ToByte throw a FormatException.
            byte[] data = new byte[encryptedPath.Length / 2];
            for (int i = 0; i < data.Length; i++)
                data[i] = Convert.ToByte(encryptedPath.Substring(i * 2, 2), 16);
            lock (des)
                data = des.CreateDecryptor().TransformFinalBlock(data, 0, data.Length);
            return Encoding.UTF8.GetString(data);
        }
    }
}
