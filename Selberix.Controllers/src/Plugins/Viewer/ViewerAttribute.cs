/*
 * Pre-action hook that chooses a viewer plugin by Action. Pagination runs ViewerPaginationPlugin,
 * and VistorThisArticle runs ViewerVistorPlugin. Any other value leaves the context untouched.
 */
using System;
using System.Collections;
using Ralvinex.View.Plugins;

namespace Selberix.Controllers.Plugins.Viewer
{
    /// <summary>
    /// 访问记录插件：Pagination时分页读取访问记录，VistorThisArticle时记录本次访问
    /// </summary>
    [Serializable]
    public class ViewerAttribute : BeforehandCommonAttribute
    {
        public ActionType Action { get; set; }

        public override void Beforehand(IDictionary myContext)
        {
            switch (Action)
            {
                case ActionType.Pagination: new ViewerPaginationPlugin().Proceed(myContext); break;
                case ActionType.VistorThisArticle: new ViewerVistorPlugin().Proceed(myContext); break;
            }
        }
    }
}
