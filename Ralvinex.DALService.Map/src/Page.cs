/*
 * Holds the SQL pieces of one paged query definition as plain strings: the table, filter, column
 * list and ordering, plus the finished paged query and its matching count query. Children maps
 * names to nested Query definitions. No property validates or composes anything; each stores what
 * the owning mapping assigns, and any unset string stays null.
 */
using System.Collections.Generic;

namespace Ralvinex.DALService.Map
{
    /// <summary>
    /// 分页查询
    /// </summary>
    public class Page
	{
		private string _table;
		private string _where;
		private string columns;
		private string _order;
		private string query;
		private string count;
		private IDictionary<string, Query> children;

		#region 属性 
        /// <summary>
        /// 表
        /// </summary>
		public string Table
		{
			get { return _table; }
			set { _table = value; }
		}

        /// <summary>
        /// Where
        /// </summary>
		public string Where
		{
			get { return _where; }
			set { _where = value; }
		}
		/// <summary>
		/// 栏位
		/// </summary>
		public string Columns
		{
			get { return columns; }
			set { columns = value; }
		}

        /// <summary>
        /// 排序
        /// </summary>
		public string Order
		{
			get { return _order; }
			set { _order = value; }
		}

		/// <summary>
		/// 分页查询
		/// </summary>
		public string Query
		{
			get { return query; }
			set { query = value; }
		}
		/// <summary>
		/// 统计查询
		/// </summary>
		public string Count
		{
			get { return count; }
			set { count = value; }
		}

		/// <summary>
		/// 子节点
		/// </summary>
		public IDictionary<string, Query> Children
		{
			get { return children; }
			set { children = value; }
		}
		#endregion
	}
}
