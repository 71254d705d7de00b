/*
 * Runs a paged query. The context becomes the page's form values, the page number comes from the
 * query string parameter named by PageKey, the page size comes from Size, and the map's GetPage
 * fills in the page's totals. Rows are stored under the statement ID, and a summary table of the
 * page under PageKey or under the statement ID plus "Page".
 */
using System;
using System.Collections;
using System.Web;
using Ralvinex.Core;
using Ralvinex.DALService.Map;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 分页取列表：行放入context[语句ID]，分页信息放入context[PageKey]（默认 语句ID+"Page"）
    /// </summary>
    [Serializable]
    public class PaginationAttribute : BeforehandCommonAttribute
    {
        public PaginationAttribute()
        {
            // -1 marks Size as unset, so page.Size is never assigned and keeps whatever
            // WebQueryPage holds.
            Size = -1;
        }

        /// <summary>
        /// 查询串中本列表页码的参数名
        /// </summary>
        public string PageKey { get; set; }

        /// <summary>
        /// 每页条数，小于0时取查询串size
        /// </summary>
        public int Size { get; set; }

        public int PageSize
        {
            get { return Size; }
            set { Size = value; }
        }

        public string Param
        {
            get { return PageKey; }
            set { PageKey = value; }
        }

        /// <summary>
        /// 总数另存的context键
        /// </summary>
        public string CountName { get; set; }

        public int RecordCount { get; set; }
        public PaginGeneration PaginGeneration { get; set; }
        public int DefaultSize { get; set; }
        public int MinSize { get; set; }
        public int MaxSize { get; set; }

        public string MapKey
        {
            get { return Key; }
            set { Key = value; }
        }

        public override void Beforehand(IDictionary myContext)
        {
            string statementID = GetStatementID();
            WebQueryPage page = new WebQueryPage();
            page.Form = myContext;
            // A missing or non-integer page parameter leaves page.Current as WebQueryPage set it.
            if (!string.IsNullOrEmpty(PageKey) && Validator.IsInt(HttpContext.Current.Request.QueryString[PageKey]))
                page.Current = int.Parse(HttpContext.Current.Request.QueryString[PageKey]);
            // Size 0 passes this check and is assigned as it is.
            if (Size > -1)
                page.Size = Size;
            myContext[statementID] = GetMap().GetPage(statementID, page);
            // PageKey names both the query parameter and the summary key. For example, PageKey "p"
            // puts the summary in context["p"]; with no PageKey and statement "News.List", it goes
            // to "News.ListPage".
            myContext[PageKey ?? statementID + "Page"] = new Hashtable
            {
                { "Current", page.Current }, { "Size", page.Size }, { "Total", page.Total },
                { "PageTotal", page.PageTotal }, { "Order", page.Order }, { "Way", page.Way }
            };
            // Total is read after GetPage, so it holds the count filled in by that query.
            if (!string.IsNullOrEmpty(CountName))
                myContext[CountName] = page.Total;
        }
    }
}
