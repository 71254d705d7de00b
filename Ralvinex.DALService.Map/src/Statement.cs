/*
 * Groups the SQL for one mapped statement under its ID: a Page definition for paged listing,
 * Select definitions for fetching one object and for listing, and plain strings for insert, update
 * and delete, plus an extra Extend text. Every property only stores and returns its field, so any
 * part left unset stays null and callers must check the piece they need before using it. Nothing
 * here runs SQL; it is data read by whatever executes the statements.
 */
namespace Ralvinex.DALService.Map
{
    /// <summary>
    /// sql语句
    /// </summary>
    public class Statement
    {
        /// <summary>
        /// 语句ID
        /// </summary>
        private string id;

        /// <summary>
        /// 补充查询
        /// </summary>
        private string extend;

        /// <summary>
        /// 分页查询
        /// </summary>
        private Page _pageQuery;

        /// <summary>
        /// 单个对象查询
        /// </summary>
        private Select _getQuery;

        /// <summary>
        /// 列表查询
        /// </summary>
        private Select _selectQuery;

        /// <summary>
        /// 插入
        /// </summary>
        private string _insertQuery;

        /// <summary>
        /// 更新
        /// </summary>
        private string _updateQuery;

        /// <summary>
        /// 删除
        /// </summary>
        private string _deleteQuery;

        #region 属性
        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        public string Extend
        {
            get { return extend; }
            set { extend = value; }
        }

        public Page PageQuery
        {
            get { return _pageQuery; }
            set { _pageQuery = value; }
        }

        public Select GetQuery
        {
            get { return _getQuery; }
            set { _getQuery = value; }
        }

        public Select SelectQuery
        {
            get { return _selectQuery; }
            set { _selectQuery = value; }
        }

        public string InsertQuery
        {
            get { return _insertQuery; }
            set { _insertQuery = value; }
        }

        public string UpdateQuery
        {
            get { return _updateQuery; }
            set { _updateQuery = value; }
        }

        public string DeleteQuery
        {
            get { return _deleteQuery; }
            set { _deleteQuery = value; }
        }
        #endregion
    }
}
