/*
 * Caches the result of a mapping statement through ViewUtility. The cache key is built from a
 * scope prefix, CacheKey, the statement ID and an optional context value. Proceed loads the result
 * into the context, and ClearCacheKey removes the entries of one CacheKey within the scope.
 * Subclasses set the scope: one shared prefix, one per application ID, or one per user ID.
 */
using System;
using System.Collections;
using Ralvinex.DALService.Map;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 缓存数据插件：CacheKey的AppKey语句结果（IsGet时单条，否则列表）按范围缓存并放入context[AppKey]；
    /// AdditionalKey所指的context值也作为缓存键的一部分
    /// </summary>
    [Serializable]
    public abstract class CachePlugin : ProceedPlugin
    {
        public string CacheKey { get; set; }
        public string AppKey { get; set; }
        public string AdditionalKey { get; set; }
        public bool IsGet { get; set; }

        /// <summary>
        /// 缓存范围前缀
        /// </summary>
        protected abstract string ScopeKey(IDictionary myContext);

        public override void Proceed(IDictionary myContext)
        {
            myContext[BeforehandCommonAttribute.GetStatementID(CacheKey, AppKey)] = Load(myContext);
        }

        /// <summary>
        /// 缓存中的结果，不在缓存中时读出并缓存
        /// </summary>
        internal object Load(IDictionary myContext)
        {
            string statementID = BeforehandCommonAttribute.GetStatementID(CacheKey, AppKey);
            // Example: WholeCachePlugin with CacheKey "Shop.Orders", no AppKey, and AdditionalKey
            // "page" set to 2 gives "Whole|Shop.Orders|Orders|2". Without AdditionalKey the key
            // ends in "|".
            string key = ScopeKey(myContext) + CacheKey + "|" + statementID + "|" + (AdditionalKey == null ? null : myContext[AdditionalKey]);
            object value = ViewUtility.GetCache(key);
            // A null result is never cached, so a statement that returns null runs again on every
            // request.
            if (value == null)
            {
                Map map = BeforehandCommonAttribute.GetMap(CacheKey);
                value = IsGet ? (object)map.Get(statementID, myContext) : map.Select(statementID, myContext);
                if (value != null)
                    ViewUtility.SaveCache(key, value);
            }
            return value;
        }

        /// <summary>
        /// 清除本范围内CacheKey的缓存
        /// </summary>
        public void ClearCacheKey(IDictionary myContext)
        {
            // The prefix covers every key Load builds for this CacheKey in the current scope,
            // whatever the statement or AdditionalKey value.
            ViewUtility.ClearCacheByPrefix(ScopeKey(myContext) + CacheKey + "|");
        }
    }

    /// <summary>
    /// 全局缓存
    /// </summary>
    [Serializable]
    public class WholeCachePlugin : CachePlugin
    {
        protected override string ScopeKey(IDictionary myContext)
        {
            return "Whole|";
        }
    }

    /// <summary>
    /// 按应用程序缓存，应用程序ID取自context[IdentityKey]（默认AppID）
    /// </summary>
    [Serializable]
    public class AppCachePlugin : CachePlugin
    {
        public AppCachePlugin()
        {
            // Per-application caches default to a single record through Get rather than a list.
            IsGet = true;
        }

        public AppCachePlugin(string cacheKey)
            : this()
        {
            CacheKey = cacheKey;
        }

        public string IdentityKey { get; set; }

        protected override string ScopeKey(IDictionary myContext)
        {
            // A missing application ID yields "App||", a scope shared by every request that has
            // none.
            return "App|" + myContext[IdentityKey ?? "AppID"] + "|";
        }
    }

    /// <summary>
    /// 按用户缓存，用户ID取自context[IdentityKey]（默认userid）
    /// </summary>
    [Serializable]
    public class UserCachePlugin : CachePlugin
    {
        public string IdentityKey { get; set; }
        public bool isGrundged { get; set; }
        public string name { get; set; }

        protected override string ScopeKey(IDictionary myContext)
        {
            // Appending the empty string turns a missing user ID into "", so anonymous requests
            // share the "User||" scope instead of throwing in ToLower.
            return Scope(myContext[IdentityKey ?? "userid"] + string.Empty);
        }

        internal static string Scope(string userId)
        {
            // Lower-casing puts user IDs that differ only in case into one cache scope.
            return "User|" + userId.ToLower() + "|";
        }
    }
}
