// Stand-in for Microsoft Enterprise Library's Caching Application Block (not served by any package
// registry): only the members this project calls, written for it. An in-memory cache per name.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Practices.EnterpriseLibrary.Caching
{
    public enum CacheItemPriority
    {
        Normal
    }

    public interface ICacheItemExpiration
    {
        bool HasExpired();
    }

    public interface ICacheItemRefreshAction
    {
    }

    public static class CacheFactory
    {
        private static readonly Dictionary<string, CacheManager> managers = new Dictionary<string, CacheManager>();

        public static CacheManager GetCacheManager(string cacheManagerName)
        {
            lock (managers)
            {
                CacheManager manager;
                if (!managers.TryGetValue(cacheManagerName, out manager))
                {
                    manager = new CacheManager();
                    managers[cacheManagerName] = manager;
                }
                return manager;
            }
        }
    }

    public class CacheManager
    {
        private readonly Dictionary<string, KeyValuePair<object, ICacheItemExpiration[]>> items =
            new Dictionary<string, KeyValuePair<object, ICacheItemExpiration[]>>();

        /// <summary>
        /// The cached value, or null when absent or when one of its expirations has expired.
        /// </summary>
        public object GetData(string key)
        {
            lock (items)
            {
                KeyValuePair<object, ICacheItemExpiration[]> item;
                if (!items.TryGetValue(key, out item))
                    return null;
                foreach (ICacheItemExpiration expiration in item.Value)
                {
                    if (expiration != null && expiration.HasExpired())
                    {
                        items.Remove(key);
                        return null;
                    }
                }
                return item.Key;
            }
        }

        public void Add(string key, object value, CacheItemPriority scavengingPriority,
            ICacheItemRefreshAction refreshAction, params ICacheItemExpiration[] expirations)
        {
            lock (items)
            {
                items[key] = new KeyValuePair<object, ICacheItemExpiration[]>(value, expirations ?? new ICacheItemExpiration[0]);
            }
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Caching.Expirations
{
    /// <summary>
    /// Expires when the file's last write time differs from the one seen when it was created.
    /// </summary>
    public class FileDependency : ICacheItemExpiration
    {
        private readonly string fileName;
        private readonly DateTime lastWrite;

        public FileDependency(string fullFileName)
        {
            if (!File.Exists(fullFileName))
                throw new FileNotFoundException(fullFileName);
            fileName = fullFileName;
            lastWrite = File.GetLastWriteTimeUtc(fullFileName);
        }

        public bool HasExpired()
        {
            return !File.Exists(fileName) || File.GetLastWriteTimeUtc(fileName) != lastWrite;
        }
    }
}
