using System.Collections.Generic;
using Ralvinex.View.Plugins;
using System.Collections;

namespace Selberix.Controllers.integration
{
    /// <summary>
    /// 广告块
    /// </summary>
    public class ADBlock : Selberix.Controllers.Abstract.ControllerProperty
    {
        /// <summary>
        /// 清除缓存
        /// </summary>
        /// <param name="context"></param>
        protected override void clearCache(IDictionary context)
        {
            // Ad blocks are cached under the ad cache key, so clearing it makes the next read
            // reload the changed blocks.
            AppCachePlugin cache = new AppCachePlugin();
            cache.CacheKey = "Jobmate.AD";
            cache.ClearCacheKey(context);
        }
        /// <summary>
        /// 对应图
        /// </summary>
        public override string Mapping
        {
            get { return "Jobmate.ADBlocks"; }
        }
        /// <summary>
        /// 管理列表
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public virtual IDictionary ManageList(IDictionary context)
        {

            return base.ManageList(context);
        }
        /// <summary>
        /// 新增广告显示
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [Select]
        new public virtual IDictionary New(IDictionary context)
        {
            return base.New(context);
        }
        /// <summary>
        /// 修改广告显示
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [Select]
        public virtual IDictionary Edit(IDictionary context)
        {
            return base.Edit(context);
        }
        /// <summary>
        ///  处理新增
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public virtual object NewAction(IDictionary context)
        {
            // The cache is cleared only after the insert returns, so a failing insert leaves the
            // cache as it was.
            var obj = NewLongAction(context);
            clearCache(context);
            return obj;
        }
        /// <summary>
        /// 处理修改
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public virtual object EditAction(IDictionary context)
        {
            // Editing clears the cache after the change, the same as adding.
            var obj = base.EditAction(context);
            clearCache(context);
            return obj;
        }
        /// <summary>
        ///  处理删除
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public virtual object DeleteAction(IDictionary context)
        {
            // Deleting also clears the cache, so removed blocks stop being served from it.
            var obj = base.DeleteAction(context);
            clearCache(context);
            return obj;
        }
    }
}
