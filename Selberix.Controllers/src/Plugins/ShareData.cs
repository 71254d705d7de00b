/*
 * Fills the request context with shared data that a list of cache definitions describes. Proceed
 * first makes sure AppID is present, loads the application's site tree from cache or from the
 * database, and then loads the definition list itself under Caches. Each row then either builds a
 * category tree through ClassPlugin or loads a flat value through the whole-site, per-application
 * or per-user cache plugin, as its IsClassTree and Type columns choose. An exception from any row
 * is logged and rethrown, so the rows after it are not processed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using log4net;
using Ralvinex.View.Plugins;
using Ralvinex.View;
using Selberix.Controllers.Plugins.Class;
namespace Selberix.Controllers.Plugins
{
    /// <summary>
    /// 共享变量输出接口
    /// </summary>
	  [Serializable()]
    public class ShareData
    {
        #region mthodMock
        [AppCachePlugin("SharingData")]
        public virtual void Proceed(IDictionary myContext)
        {
            // AppID is resolved only when the context lacks it, because the site cache key and the
            // App-scoped loads below both depend on it.
            SelectAppAttribute appAtt = new SelectAppAttribute();
            if (!myContext.Contains("AppID"))
            {
                appAtt.Beforehand(myContext);
            }
            string appKey = myContext["AppID"] + string.Empty;
            string keyStr = "Jobmate.Admin_ApplicationSite.App" + appKey;
            object appSiteObj = ViewUtility.GetCache(keyStr);
            // Sites are cached per application under keyStr. On a miss they are selected, built
            // into a tree keyed on ID by UnlimitedClassAttribute, and saved.
            if (appSiteObj == null)
            {
                myContext["AppSites"] = Ralvinex.DALService.Map.Map.GetMap("Jobmate.Admin_ApplicationSite").Select("AppSites", myContext);
                UnlimitedClassAttribute unlimitedClassAtt = new UnlimitedClassAttribute();
                unlimitedClassAtt.HashKey = "AppSites";
                unlimitedClassAtt.ClassID = "ID";
                unlimitedClassAtt.Beforehand(myContext);
                appSiteObj = myContext["AppSites"];
                ViewUtility.SaveCache(keyStr, appSiteObj);
            }
            myContext["AppSites"] = appSiteObj;
            //全局类型注入
            WholeCachePlugin wholeCachePlugin = new WholeCachePlugin();
            // With IsGet false and AppKey Caches, the share definitions land in the context under
            // Caches, and each row there says what else to load.
            wholeCachePlugin.CacheKey="Jobmate.Admin_Caches";
            wholeCachePlugin.AppKey="Caches";
            wholeCachePlugin.IsGet=false;
            wholeCachePlugin.Proceed(myContext);
            if (myContext.Contains("Caches"))
            {
                var caches = (IList<IDictionary>)myContext["Caches"];
                foreach (var cache in caches)
                {
                    // Convert.ToInt32 gives 0 for a missing column. A row without IsClassTree is
                    // therefore not a tree, and a non-tree row without Type matches no case below
                    // and is skipped.
                    var type = Convert.ToInt32(cache["Type"]);
                    var IsClassTree = Convert.ToInt32(cache["IsClassTree"]);
                  
                    string additionalKey = cache["AdditionalKey"] + string.Empty;
                    string identityKey = cache["IdentityKey"] + string.Empty;
                    string alias = cache["Alias"] + string.Empty;
                    // A value of 2 marks a category tree, which ClassPlugin loads with this row's
                    // CacheKey read as its post type.
                    if (IsClassTree == 2)
                    {
                        ClassPlugin.Type limitType = ClassPlugin.Type.Whole;
                        // Types other than 2 and 3, 0 included, keep the default Whole scope.
                        switch (type)
                        {
                            case (int)ClassPlugin.Type.App: limitType = ClassPlugin.Type.App; break;
                            case (int)ClassPlugin.Type.Member: limitType = ClassPlugin.Type.Member; break;
                        }
                        ClassPlugin classPlugin = new ClassPlugin();
                        classPlugin.Alias = alias;
                        classPlugin.ClassType = limitType;
                        try
                        {
                            // A non-numeric CacheKey makes Convert.ToInt64 throw inside the try.
                            // It is logged at Debug level together with the alias and then
                            // rethrown, like any Proceed failure.
                            classPlugin.PostType = Convert.ToInt64(cache["CacheKey"]);
                            classPlugin.Proceed(myContext);
                        }
                        catch (Exception ex)
                        {
                            ILog logger = LogManager.GetLogger(typeof(ShareData));
                            logger.Debug("共享数据(树)出错，CacheKey=" + cache["CacheKey"] + ",Alias=" + alias);
                            throw ex;
                        }
                    }
                    else
                    {
                        // Non-tree rows map Type 1, 2 and 3 to the whole-site, per-application and
                        // per-user plugins; any other Type loads nothing.
                        switch (type)
                        {
                            case (int)ClassPlugin.Type.Whole://全局类型变量
                                var wholeShare = new WholeCachePlugin();
                                wholeShare.CacheKey = cache["CacheKey"] + string.Empty;
                                wholeShare.AppKey = cache["AppKey"] + string.Empty;
                                if (!string.IsNullOrEmpty(additionalKey)) wholeShare.AdditionalKey = additionalKey;
                                // IsGet is true only when the column's text is exactly 1.
                                // AdditionalKey is assigned only when it is non-empty, so
                                // otherwise the plugin keeps its own value.
                                wholeShare.IsGet = cache["IsGet"] + string.Empty == "1";
                                try
                                {
                                    wholeShare.Proceed(myContext);
                                }
                                catch (Exception ex)
                                {
                                    ILog logger = LogManager.GetLogger(typeof(ShareData));
                                    logger.Debug("共享数据出错，CacheKey=" + wholeShare.CacheKey + ",AppKey=" + wholeShare.AppKey);
                                    throw ex;
                                }

                                break;
                            case (int)ClassPlugin.Type.App://应用程序类型变量
                                var appShare = new AppCachePlugin();
                                appShare.CacheKey = cache["CacheKey"] + string.Empty;
                                appShare.AppKey = cache["AppKey"] + string.Empty;
                                if (!string.IsNullOrEmpty(additionalKey)) appShare.AdditionalKey = additionalKey;
                                // IdentityKey is copied only for the per-application and per-user
                                // plugins, and only when it is non-empty.
                                if (!string.IsNullOrEmpty(identityKey)) appShare.IdentityKey = identityKey;
                                appShare.IsGet = cache["IsGet"] + string.Empty == "1";
                                try
                                {
                                    appShare.Proceed(myContext);
                                }
                                catch (Exception ex)
                                {
                                    ILog logger = LogManager.GetLogger(typeof(ShareData));
                                    logger.Debug("共享数据出错，CacheKey=" + appShare.CacheKey + ",AppKey=" + appShare.AppKey);
                                    throw ex;
                                }


                                break;
                            case (int)ClassPlugin.Type.Member://用户类型变量
                                var userShare = new UserCachePlugin();
                                userShare.CacheKey = cache["CacheKey"] + string.Empty;
                                userShare.AppKey = cache["AppKey"] + string.Empty;
                                if (!string.IsNullOrEmpty(additionalKey)) userShare.AdditionalKey = additionalKey;
                                if (!string.IsNullOrEmpty(identityKey)) userShare.IdentityKey = identityKey;
                                userShare.IsGet = cache["IsGet"] + string.Empty == "1";
                                try
                                {
                                    userShare.Proceed(myContext);
                                }
                                catch (Exception ex)
                                {
                                    ILog logger = LogManager.GetLogger(typeof(ShareData));
                                    logger.Debug("共享数据出错，CacheKey=" + userShare.CacheKey + ",AppKey=" + userShare.AppKey);
                                    throw ex;
                                }


                                break;
                        }
                    }

                }
            }
        }
        #endregion
    }
   
    
}
