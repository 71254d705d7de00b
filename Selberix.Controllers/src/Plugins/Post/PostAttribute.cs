/*
 * Pre-action hook that runs PostPaginationPlugin on the context only when Action is Pagination;
 * any other Action value does nothing.
 */
using System;
using System.Collections;
using Ralvinex.View.Plugins;

namespace Selberix.Controllers.Plugins.Post
{
    /// <summary>
    /// 帖子插件：Pagination时分页读取帖子
    /// </summary>
    [Serializable]
    public class PostAttribute : BeforehandCommonAttribute
    {
        public ActionType Action { get; set; }

        public override void Beforehand(IDictionary myContext)
        {
            if (Action == ActionType.Pagination)
                new PostPaginationPlugin().Proceed(myContext);
        }
    }
}
