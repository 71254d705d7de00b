/*
 * Builds and caches, per connection-string name, a dictionary describing a database's tables and
 * fields. GetRelationDictionary picks a provider from the connection string and renders that
 * provider's SQL template, using the new dictionary as the template context. It then reads the
 * rows into Field lists, records each table's primary key and the table list, and stores the
 * result. getFields reads from that cached dictionary, loading it on first use. Clear swaps in an
 * empty cache, so the next request for any name reloads from the database.
 */
using System;
using System.Collections;
using System.Data;
using System.Configuration;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using System.Text;
using Ralvinex.Core.NVelocity;
using Ralvinex.Core.Excpetion;

using System.Reflection;

namespace Ralvinex.DALService.Map
{
    /// <summary>
    /// DBDictionary 数据库字典
    /// 用于缓存数据库想关信息
    /// </summary>
    public class DBDictionary
    {
        /// <summary>
        /// The executing assembly's name, passed to the engine factory as the assembly used when
        /// processing templates.
        /// </summary>
        public static string NS = Assembly.GetExecutingAssembly().GetName().Name;
        /// <summary>
        /// SQLSERVER数据库类型
        /// </summary>
        public const string SQLServer = "SQLOLEDB";//SQLServer
        /// <summary>
        /// Oracle数据库类型
        /// </summary>
        public const string Oracle = "OraOLEDB";//Oracle
        /// <summary>
        /// Access数据库类型
        /// </summary>
        public const string Access = "Microsoft.Jet.OLEDB.4.0";//Access
        /// <summary>
        /// Mysql数据库类型
        /// </summary>
        public const string MySQL = "MySQLProv";//Mysql
        /// <summary>
        /// DB2数据库类型
        /// </summary>
        public const string DB2 = "DB2OLEDB";//DB2

        /// <summary>
        /// 数据库类型
        /// </summary>
        public const string DBType = "__DBTYPE__";

        /// <summary>
        /// 字段集合：每个数据表对应一个
        /// </summary>
        public const string FIELDS = "__FIELDS__";

        /// <summary>
        /// 数据库版本
        /// </summary>
        public const string DBVersion = "__DBVERSION__";

        /// <summary>
        /// 所有的表的主键
        /// </summary>
        public const string TableKey = "Tables_";


        /// <summary>
        /// 存储数据库结构
        /// </summary>
        private static IDictionary<string, IDictionary> dbNameList = new Dictionary<string, IDictionary>();

        /// <summary>
        /// 读写dbNameList时加锁
        /// </summary>
        private static readonly object dbNameLock = new object();

        /// <summary>
        /// 重置数据库字典
        /// </summary>
        public static void Clear()
        {
            // Clear takes the same lock as the loader, so it cannot swap the cache during a load.
            lock (dbNameLock)
                dbNameList = new Dictionary<string, IDictionary>();
        }

        /// <summary>
        /// 通过SQL脚本初始化数据库字典
        /// </summary>
        /// <param name="dbname"></param>
        /// <returns></returns>
        public static IDictionary GetRelationDictionary(string dbname)
        {
            // The check, the load and the read hold one lock, so concurrent first loads and Clear
            // do not write the shared dictionary at once.
            lock (dbNameLock)
            {
            // Only the first call per dbname reaches the database; later calls return the cached
            // Hashtable. If loading throws, nothing is stored, so the next call tries again.
            if (!dbNameList.ContainsKey(dbname))
            {
                //数据验证
                string constring = ConfigurationManager.ConnectionStrings[dbname].ConnectionString.ToUpper();
                INVelocityEngine velocityEngine = NVelocityEngineFactory.CreateNVelocityAssemblyEngine(NS, true); //上下文环境
                string templatename = null;

                // relDic first serves as the template context, holding only DBType, and then
                // collects the results read below.
                IDictionary relDic = new Hashtable();

                // The check is a substring test on the upper-cased string, so each provider name is
                // upper-cased to match. The order matters: the first provider found wins.
                if (constring.Replace(SQLServer, string.Empty) != constring)
                {
                    templatename = "SQLServer.sql";
                    relDic[DBType] = SQLServer;

                }
                else if (constring.Replace(Oracle.ToUpper(), string.Empty) != constring)
                {
                    templatename = "Oracle.sql";
                    relDic[DBType] = Oracle;
                }
                else if (constring.Replace(Access.ToUpper(), string.Empty) != constring)
                {
                    templatename = "Access.sql";
                    relDic[DBType] = Access;
                }
                else if (constring.Replace(MySQL.ToUpper(), string.Empty) != constring)
                {
                    templatename = "MySQL.sql";
                    relDic[DBType] = MySQL;
                }
                else if (constring.Replace(DB2, string.Empty) != constring)
                {
                    templatename = "DB2.sql";
                    relDic[DBType] = DB2;
                }
                else
                {
                    throw new DALException("数据库类型不支持！");
                }

                // The template sees relDic as its context, so at this point DBType is the only
                // value it can use.
                string sql = velocityEngine.Process(relDic, templatename);

                using (IDataReader read = Map.ExecuteDataReader(sql, dbname)) //注意：此处会抛出数据库连接
                {
                    // fidic always points at the list created for the most recently new table. The
                    // query must therefore return each table's rows together: rows A, A, B give A
                    // two fields and B one, but A, B, A would put A's second field in B's list.
                    IList<Field> fidic = null;
                    IList<String> tableList = new List<String>();
                    relDic[TableKey] = tableList;
                    while (read.Read())
                    {
                        string table = read.GetString(read.GetOrdinal("tablename"));
                        // For example, table "Orders" gives the key "Orders__FIELDS__", which
                        // keeps field lists apart from the bare table-name key used for the
                        // primary key.
                        string tfieldname = table + FIELDS;
                        if (!relDic.Contains(tfieldname))
                        {
                            fidic = new List<Field>();
                            relDic.Add(tfieldname, fidic);
                            tableList.Add(table);
                        }
                        Field f = new Field();
                        f.Id = read.GetInt16(read.GetOrdinal("fieldorder"));
                        f.Name = read.GetString(read.GetOrdinal("fieldname"));
                        f.Type = read.GetString(read.GetOrdinal("fieldtype"));
                        f.Len = read.GetInt32(read.GetOrdinal("fieldlen"));
                        f.IsPrimary = read.GetInt32(read.GetOrdinal("isPrimaryKey")) == 1;
                        // The primary key name is stored under the bare table name. If several
                        // rows of one table are flagged primary, the last one read wins.
                        if (f.IsPrimary) relDic[table] = f.Name;
                        f.IsNullable = read.GetInt32(read.GetOrdinal("isnullable")) == 1;
                        f.IsIdentity = read.GetInt32(read.GetOrdinal("isIdentity")) == 1;
                        f.IsForiegn = read.GetInt32(read.GetOrdinal("isForeign")) == 1;
                        f.IsClusterKey = read.GetInt32(read.GetOrdinal("isClusterKey")) == 1;
                        fidic.Add(f);
                    }
                    // The second result set carries the version. If it has no row, DBVersion is
                    // never set.
                    read.NextResult();
                    if (read.Read())
                    {
                        relDic[DBVersion] = read.GetValue(0);
                    }
                }
                // The dictionary is cached only after both result sets have been read without
                // error.
                dbNameList[dbname] = relDic;//缓存数据结构
            }
            return dbNameList[dbname];
            }
        }

        /// <summary>
        /// 获取表的字段
        /// </summary>
        /// <param name="dbname"></param>
        /// <param name="table"></param>
        /// <returns></returns>
        public static IList<Field> getFields(string dbname, string table)
        {
            // Hashtable returns null for a missing key, so an unknown table leads to a
            // DALException here rather than a null list.
            IDictionary dic = DBDictionary.GetRelationDictionary(dbname);
            IList<Field> fields = (IList<Field>)dic[table + FIELDS];
            if (fields == null) throw new DALException("表格“" + table + "”不存在！");
            return fields;
        }
    }
}
