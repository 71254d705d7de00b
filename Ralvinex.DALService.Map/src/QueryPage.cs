/*
 * Carries paging state for a list view: sort field and direction, current page, page size, match
 * mode, totals, and a cached window of page numbers for a pager. QueryPage keeps plain values with
 * fixed defaults. WebQueryPage overrides the sort and paging getters to fill themselves lazily
 * from the current HTTP request's query string, passing each raw value through
 * FilterString.QueryFilter and Validator.IsInt. WebQueryPage also builds links that rewrite those
 * same query-string keys in the request URL, so a link built here is read back by its getters on
 * the next request.
 */
using System;
using System.Collections;
using System.Web;

using Ralvinex.Core;

namespace Ralvinex.DALService.Map
{
    /// <summary>
    /// web分页
    /// </summary>
    [Serializable]
    public class QueryPage
    {
        #region 变量

        /// <summary>
        /// Defaults for a page built outside a request: first page, ten rows, no sort field, and -1
        /// for direction and match mode.
        /// </summary>
        private string _order = null;
        private int _way = -1;
        private int _current = 1;
        private int _size = 10;
        private int _rigor = -1;
        private int[] _pageIndexList;
        private int _pageListTotal = 10;
        private IDictionary countResult;
        private int _pageTotal;
        private int _total;
        private IDictionary _form;
        #endregion END

        #region 属性
        public QueryPage()
        {
        }
        /// <summary>
        /// 排序字段
        /// </summary>
        public virtual string Order
        {
            get { return _order; }
            set
            {
                _order = value;
            }
        }
        /// <summary>
        /// 排序方式
        /// </summary>
        public virtual int Way
        {
            get { return _way; }
            set
            {
                _way = value;
            }
        }
        /// <summary>
        /// 当前页
        /// </summary>
        public virtual int Current
        {
            get { return _current; }
            set
            {
                _current = value;
            }
        }
        /// <summary>
        /// 每页记录数
        /// </summary>
        public virtual int Size
        {
            get { return _size; }
            set
            {
                _size = value;
            }
        }
        public virtual int Rigor
        {
            get { return _rigor; }
            set { _rigor = value; }
        }

        /// <summary>
		/// 显示页列表
		/// </summary>
		public int[] PageIndexList
        {
            get
            {
                // The window is computed once and cached, so PageTotal, Current and PageListTotal
                // must be set before the first read; later changes do not rebuild it.
                if (_pageIndexList == null)
                {
                    int count = PageListTotal / 2;
                    int max;
                    // Near the start the window is anchored at page 1. With PageListTotal 10 (half
                    // is 5), Current 3 and PageTotal 20, max is 10, min works out to 1 and the
                    // list is 1..10.
                    if (Current < count)
                    {
                        if (PageTotal > PageListTotal)
                        {
                            max = PageListTotal;
                        }
                        else
                        {
                            max = PageTotal;
                        }
                    }
                    else
                    {
                        // Further in, the window ends half a width past Current, clipped to the
                        // last page: Current 12 and PageTotal 20 give max 17, min 7 and pages
                        // 7..17; Current 18 gives max 20 and pages 10..20.
                        max = Current + count;
                        if (PageTotal < max)
                        {
                            max = PageTotal;
                        }
                    }

                    int min = max - PageListTotal;
                    // Clamping to 1 keeps page numbers positive; with PageTotal 0 and Current 1,
                    // max is 0, min becomes 1 and size is 0, so an empty array is returned.
                    if (min <= 0) min = 1;

                    int size = max - min + 1;
                    _pageIndexList = new int[size];
                    for (int i = 0; i < size; i++)
                    {
                        _pageIndexList[i] = min + i;
                    }

                }
                return _pageIndexList;
            }
        }

        /// <summary>
        /// 数据统计分析
        /// </summary>
		public System.Collections.IDictionary CountResult
        {
            get { return countResult; }
            set { countResult = value; }
        }

        /// <summary>
        /// 总页数
        /// </summary>
        public int PageTotal
        {
            get { return _pageTotal; }
            set { _pageTotal = value; }
        }
        /// <summary>
        /// 总记录数
        /// </summary>
        public int Total
        {
            get { return _total; }
            set { _total = value; }
        }
        /// <summary>
        /// 分页列数量
        /// </summary>
        public int PageListTotal
        {
            get { return _pageListTotal; }
            set { _pageListTotal = value; }
        }
        /// <summary>
		/// 表单模型
		/// </summary>
		public System.Collections.IDictionary Form
        {
            get { return _form; }
            set { _form = value; }
        }
        #endregion 属性
    }
    /// <summary>
    /// web分页
    /// </summary>
    [Serializable]
    public class WebQueryPage : QueryPage
    {
        #region 变量

        /// <summary>
        /// Page-size choices offered to the user; the first entry, 20, is also the size used when
        /// the query string gives none.
        /// </summary>
        private int[] _showPage = new int[] { 20, 30, 50, 100 };
        /// <summary>
        /// These fields hide the base class fields; null or -1 means not yet read from the request,
        /// so assigning -1 through a setter makes the next read go back to the query string.
        /// </summary>
        private string _order = null;
        private int _way = -1;
        private int _current = -1;
        private int _size = -1;
        private int _rigor = -1;

        #endregion END
        #region 属性
        /// <summary>
        /// 显示数量列表
        /// </summary>
        public int[] ShowPage
        {
            get { return _showPage; }
            set
            {
                _showPage = value;
            }
        }

        /// <summary>
		/// 排序字段
		/// </summary>
		public override string Order
        {
            get
            {
                // Reads HttpContext.Current, so the first read must happen while a request is
                // being handled.
                if (_order == null)
                {
                    _order = FilterString.QueryFilter(HttpContext.Current.Request.QueryString["order"]);
                }
                return _order;
            }
            set
            {
                _order = value;
            }
        }
        /// <summary>
        /// 排序方式
        /// </summary>
        public override int Way
        {
            get
            {
                if (_way == -1)
                {
                    string way = FilterString.QueryFilter(HttpContext.Current.Request.QueryString["way"]);
                    // Any value that fails Validator.IsInt, including a missing one, gives
                    // direction 0.
                    if (Validator.IsInt(way))
                    {
                        _way = int.Parse(way);
                    }
                    else
                    {
                        _way = 0;
                    }
                }
                return _way;
            }
            set
            {
                _way = value;
            }
        }
        /// <summary>
        /// 当前页
        /// </summary>
        public override int Current
        {
            get
            {
                // A page number that is not an integer falls back to 1; an integer is used as
                // given, without comparing it to PageTotal.
                if (_current == -1)
                {
                    string current = FilterString.QueryFilter(HttpContext.Current.Request.QueryString["page"]);
                    if (Validator.IsInt(current))
                    {
                        _current = int.Parse(current);
                    }
                    else
                    {
                        _current = 1;
                    }
                }
                return _current;
            }
            set
            {
                _current = value;
            }
        }
        /// <summary>
        /// 每页记录数
        /// </summary>
        public override int Size
        {
            get
            {
                if (_size == -1)
                {
                    string size = FilterString.QueryFilter(HttpContext.Current.Request.QueryString["size"]);
                    if (Validator.IsInt(size))
                    {
                        _size = int.Parse(size);
                    }
                    else
                    {
                        // With the default ShowPage this yields 20, not the base class default of
                        // 10.
                        _size = ShowPage[0];
                    }
                }
                return _size;
            }
            set
            {
                _size = value;
            }
        }
        /// <summary>
        /// 查询精确度,0:模糊 1:精确 可在url上传 or 建议人为传值
        /// </summary>
        public override int Rigor
        {
            get
            {
                if (_rigor == -1)
                {
                    string rigor = FilterString.QueryFilter(HttpContext.Current.Request.QueryString["rigor"]);
                    if (Validator.IsInt(rigor))
                    {
                        _rigor = int.Parse(rigor);
                        // Only 1 selects exact matching; any other integer, such as 2, is folded
                        // to 0 so callers see just the two modes.
                        if (_rigor != 1)
                        {
                            _rigor = 0;
                        }
                    }
                    else
                    {
                        _rigor = 0;
                    }
                }
                return _rigor;
            }
        }

        /// <summary>
        /// 返回带有排序的URL
        /// </summary>
        /// <param name="field">列</param>
        /// <returns></returns>
        public string QueryOrderUrl(string field)
        {
            // The clicked column always goes into the order key and the way key then toggles. If
            // Order is already "name" with Way 1, clicking "name" gives way=0, with Way 0 it gives
            // way=1, and clicking a different column starts at way=0.
            string url = MapUtility.ReplaceQueryUrl("order", field, RequestURL);
            if (Order == field)
            {
                if (Way == 1)
                {
                    url = MapUtility.ReplaceQueryUrl("way", 0, url);
                }
                else
                {
                    url = MapUtility.ReplaceQueryUrl("way", 1, url);
                }
            }
            else
            {
                url = MapUtility.ReplaceQueryUrl("way", 0, url);
            }
            return url;
        }

        /// <summary>
        /// Cached per instance so every link built from this page starts from the same request URL.
        /// </summary>
        private string requestURL = null;

        public string RequestURL
        {
            get
            {
                if (requestURL == null)
                {
                    requestURL = RequestUtil.GetRequestUrl();
                }
                return requestURL;
            }
        }
        /// <summary>
        /// 取改变每页条数时的地址
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string GetPageListUrl(int index)
        {
            // Changing the page size resets page to 1, since the old page number may lie past the
            // end of the new page count.
            return MapUtility.ReplaceQueryUrl("page", 1, MapUtility.ReplaceQueryUrl("size", index, RequestURL));
        }
        /// <summary>
        /// 取跳页地址
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string GetPageUrl(int index)
        {
            // Only the page key changes, so sort, size and other parameters already in the URL
            // carry over.
            return MapUtility.ReplaceQueryUrl("page", index, RequestURL);
        }

        #endregion 属性
    }
}
