/*
 * Pre-action hook that runs CommendPaginationPlugin on the context only when Action is Pagination;
 * every other Action value leaves the context untouched.
 */
using System;
using System.Collections;
using Ralvinex.View.Plugins;

namespace Selberix.Controllers.Plugins.Commend
{
    /// <summary>
    /// 评论插件：Pagination时分页读取评论
    /// </summary>
    [Serializable]
    public class CommendAttribute : BeforehandCommonAttribute
    {
        public ActionType Action { get; set; }

        public override void Beforehand(IDictionary myContext)
        {
            if (Action == ActionType.Pagination)
                new CommendPaginationPlugin().Proceed(myContext);
        }
    }
}
