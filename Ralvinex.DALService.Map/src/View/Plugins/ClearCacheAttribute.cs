/*
 * Runs at LastStage, after the data band, and passes Key to ViewUtility.ClearCache.
 */
using System;
using System.Collections;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 清除缓存Key
    /// </summary>
    [Serializable]
    public class ClearCacheAttribute : BeforehandCommonAttribute
    {
        public override int Stage
        {
            get { return LastStage; }
        }

        public override void Beforehand(IDictionary myContext)
        {
            ViewUtility.ClearCache(Key);
        }
    }
}
