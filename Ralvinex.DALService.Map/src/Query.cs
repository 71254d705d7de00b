/*
 * Holds one configured query: its SQL text, its primary key column, and a foreign key column whose
 * values match the parent query's primary key values. It also holds the parent query's identifier
 * and the identifiers of its child queries. Select keeps these objects by name in
 * SelectDictionary.
 */
using System.Collections.Generic;

namespace Ralvinex.DALService.Map
{
    public class Query
    {
        private string _primary;
        /// <summary>
        /// 主键
        /// </summary>
        public string Primary
        {
            get { return _primary; }
            set { _primary = value; }
        }

        private string _foreign;
        /// <summary>
        /// 本表的外键，用于和Parent中的主键值进行关联
        /// </summary>
        public string Foreign
        {
            get { return _foreign; }
            set { _foreign = value; }
        }

        private string _parent;
        /// <summary>
        /// 父查询标识，根据Parent查询父对象
        /// </summary>
        public string Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        private string _sql;
        /// <summary>
        /// SQL语句配置
        /// </summary>
        public string Sql
        {
            get { return _sql; }
            set { _sql = value; }
        }

        /// <summary>
        /// This stays null until it is assigned.
        /// </summary>
        private IList<string> _children;

        public IList<string> Children
        {
            get { return _children; }
            set { _children = value; }
        }
    }
}
