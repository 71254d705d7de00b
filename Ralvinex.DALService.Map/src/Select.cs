using System.Collections.Generic;
using System.Collections;

namespace Ralvinex.DALService.Map
{
    /// <summary>
    /// 主SQL查询对象
    /// </summary>
    public class Select
    {
        /// <summary>
        /// The main SQL text; nested queries are kept separately in SelectDictionary.
        /// </summary>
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
        /// Keys are the names used to find a nested query, the same names that Query.Parent and
        /// Query.Children hold.
        /// </summary>
        private IDictionary<string, Query> _selectDictionary;
        /// <summary>
        /// SELECT对象
        /// </summary>
        public IDictionary<string, Query> SelectDictionary
        {
            get { return _selectDictionary; }
            set { _selectDictionary = value; }
        }
    }
}
