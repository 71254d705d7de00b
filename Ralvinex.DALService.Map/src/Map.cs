/*
 * Loads a per-table SQL mapping file (XML with a sqlMap root), caches the parsed Map under the
 * file path, and turns named statements into SQL by rendering them with NVelocity before running
 * them through SqlHelper. GetMap builds a Map whose constructor parses the file, merges an
 * embedded resource with the same key, generates Insert/Update/Delete macros from the table's
 * fields, and builds Statement objects, which may inherit parts from another map's statements.
 * Get, Select, Insert, Update, Delete and GetPage look up a statement, prepend the common
 * template, render it with the caller's values, and for insert/update swap marked values for
 * command parameters. Multi-result queries are stitched into parent/child trees by matching
 * primary and foreign column values as lowercased strings. The static Execute* helpers run raw SQL
 * text against a named database with no templating.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Ralvinex.Core;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using System.Configuration;
using Ralvinex.Core.Excpetion;
using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;
using Ralvinex.Core.NVelocity;
using System.Reflection;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Ralvinex.DALService.Map
{
	public class Map
	{
		/// <summary>
		/// Name of the Enterprise Library cache manager shared by every Map instance.
		/// </summary>
		private const string DBCache = "DBCache";

		/// <summary>
		/// Computed once, on the first read of ConfigPath. Concurrent first reads may each compute
		/// it, but they produce the same string.
		/// </summary>
		private static string _configPath;
		/// <summary>
		/// Gives a format string with a {0} slot filled by getPath. Example: with no ConfigPath
		/// setting this is BaseDirectory + "/config/{0}.dal", and key "Shop.Orders" then resolves
		/// to ".../config/Shop/Orders.dal".
		/// </summary>
		public static string ConfigPath {
			get { 
				if(string.IsNullOrEmpty(_configPath)){
					string configPath = ConfigurationManager.AppSettings["ConfigPath"];
					if(string.IsNullOrEmpty(configPath))configPath="~/config";
					_configPath = configPath.Replace("~",AppDomain.CurrentDomain.BaseDirectory) + "/{0}.dal";
				}
				return _configPath;
			}
		}

		/// <summary>
		/// 取得Map
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public static Map GetMap(string key)
		{
			// The key has the form "db.table", and the cache is keyed by the resolved file path.
			// On a cache miss the Map constructor parses the file, which can call GetMap again for
			// statements that extend other maps.
			string Path = getPath(key); 
			CacheManager cache = CacheFactory.GetCacheManager(DBCache);
			Map map = cache.GetData(Path) as Map;
			if (map == null)
			{
				
				FileDependency fileDependency;
				try
				{
					// The catch turns any failure building the dependency into a DALException that
					// names the path.
					fileDependency = new FileDependency(Path);
				}
				catch
				{
					throw new DALException(Path+"路径不存在！");
				}
				//初始值
				map = new Map(key, Path);
				// The file dependency expires this entry when the .dal file changes, so the next
				// GetMap call parses the file again.
				cache.Add(Path, map, CacheItemPriority.Normal, null, fileDependency);
			}

			return map;
		}

		
		#region ExecuteSql
		
		/// <summary>
		/// 直行语句且返回DataSet
		/// </summary>
		/// <param name="sql"></param>
		/// <param name="dbname"></param>
		/// <returns></returns>
		public static DataSet ExecuteDataSet(string sql,string dbname)
		{
			// dbname selects the connection inside SqlHelper. The SQL is sent as plain text with
			// no templating or parameters.
			SqlHelper db = new SqlHelper();
			return db.ExecuteDataSet(sql, CommandType.Text, dbname) ;
		}

		/// <summary>
		/// 直行语句且返回IDataReader
		/// </summary>
		/// <param name="sql"></param>
		/// <param name="dbname"></param>
		/// <returns></returns>
		public static IDataReader ExecuteDataReader(string sql, string dbname)
		{
			SqlHelper db = new SqlHelper();
			// The reader is returned open, so the caller must dispose it to release the
			// connection.
			return db.ExecuteReader(sql, CommandType.Text, dbname);
		}

		/// <summary>
		/// 直行语句且返回IList[IDictionary]
		/// </summary>
		/// <param name="sql"></param>
		/// <param name="dbname"></param>
		/// <returns></returns>
		public static IList<IDictionary> ExecuteList(string sql, string dbname)
		{
			SqlHelper db = new SqlHelper();
			IList<IDictionary> results = new List<IDictionary>();
			// Each row becomes its own Hashtable through _dataReaderToHash. An empty result gives
			// an empty list.
			using (IDataReader rdr = db.ExecuteReader(sql, CommandType.Text, dbname))
			{
				while (rdr.Read())
				{
					results.Add(_dataReaderToHash(rdr));
				}
			}
			return results;
		}

		/// <summary>
		/// 直行语句且返回int
		/// </summary>
		/// <param name="sql"></param>
		/// <param name="dbname"></param>
		/// <returns></returns>
		public static int Execute(string sql,string dbname)
		{
			SqlHelper db = new SqlHelper();
			return db.ExecuteNonQuery(sql, CommandType.Text, dbname);
		}

		/// <summary>
		/// 执行Sql返回单行数据并返回Map
		/// </summary>
		/// <param name="sql"></param>
		/// <param name="dbname"></param>
		/// <returns></returns>
		public static IDictionary ExecuteHash(string sql, string dbname)
		{

			using (IDataReader rdr = ExecuteDataReader(sql, dbname))
			{
				// Only the first row is converted. The loop returns on its first pass, and null is
				// returned when there are no rows.
				while (rdr.Read())
				{
					return _dataReaderToHash(rdr);
				}
			}
			return null;
		}

		public static int ExecuteScalarColumns(string sql, string dbname)
		{
			SqlHelper db = new SqlHelper();
			return db.ExecuteNonQuery(sql, CommandType.Text, dbname);
		}

		public static object ExecuteScalarResult(string sql, string dbname)
		{
			SqlHelper db = new SqlHelper();

			using (IDataReader rdr = db.ExecuteReader(sql, CommandType.Text, dbname))
			{
				// Returns the first column of the first row as the reader gives it, so a database
				// null comes back as DBNull. Returns null only when there are no rows.
				if (rdr.Read())
				{
					return rdr.GetValue(0);
				}
			}
			return null;
		}

		#endregion

		#region 构造
		/// <summary>
		/// 构造Map
		/// </summary>
		/// <param name="key"></param>
		public Map(string key,string path)
		{
			_key = key;
			// "Shop.Orders" gives _dbName "Shop" and _table "Orders". A key without a dot throws
			// IndexOutOfRangeException, and parts after the second are ignored. These fields must
			// be set before _initDocument, which needs DBName and the table to generate macros.
			_dbName = _key.Split('.')[0];
			_table = _key.Split('.')[1];
			_initDocument(path);
		}
		
		private string _key;
		
		/// <summary>
		/// Holds the file's function text followed by the generated macros. _generalSql prepends it
		/// to every statement, so the macros can be used from any statement.
		/// </summary>
		private string _commonTemplate;
		public string CommonTemplate
		{
			get { return _commonTemplate; }
			set { _commonTemplate = value; }
		}

		/// <summary>
		/// Maps statement id to the Statement built once by _setStatement. After construction it is
		/// read-only in this class.
		/// </summary>
		private IDictionary<string, Statement> _statementList;
		public IDictionary<string, Statement> StatementList
		{
			get { return _statementList; }
			set { _statementList = value; }
		}

		//每次取新的SqlHelper：其命令与参数不能在并发的请求间共用
		public SqlHelper DB
		{
			get
			{
				return new SqlHelper();
			}
		}

		private string _dbName;
		public string DBName
		{
			get { return _dbName; }
		}

		private string _table;
		public string Table
		{
			get { return _table; }
		}
		#endregion

		#region 执行方法
		#region delete

		public int Delete(string statementid, IDictionary properties)
		{
			// _getStatement throws DALException for an unknown id, so statement is never null
			// here.
			Statement statement = _getStatement(statementid);
			if (statement.DeleteQuery == null)
			{
				throw new DALException("数据映射：" + _key + "." + statementid + "的delete不存在！");
			}
			// Delete uses the overload without parameters, so property values are written straight
			// into the SQL text. String values only get their single quotes doubled in
			// _getTemplateValue.
			return DB.ExecuteNonQuery(_generalSql(statement.DeleteQuery, properties), CommandType.Text, DBName);
		}
		#endregion

		#region insert
		public object Insert(string statementid, IDictionary properties)
		{
			Statement statement = _getStatement(statementid);
			if (statement.InsertQuery == null)
			{
				throw new DALException("数据映射：" + _key + "." + statementid + "的insert不存在！");
			}
			// The same SqlHelper must both receive the parameters added while the SQL is generated
			// and run the command. A second read of DB would return a fresh instance that has no
			// parameters.
			SqlHelper db = DB;
			string sql = _generalSql(statement.InsertQuery, properties, db);
			//格式有问题,time后边加“,”
			sql = ValidateString.Replace(sql, ",[\r\n\t ]+[)]{1}", ")");
			// Returns the first column of the first row, for example an identity selected by the
			// insert statement, or null when the statement yields no row.
			using (IDataReader rdr = db.ExecuteReader(sql, CommandType.Text, DBName))
			{
				if (rdr.Read())
				{
					return rdr.GetValue(0);
				}
			}
			return null;
		}
		#endregion

		#region update
		public int Update(string statementid, IDictionary properties)
		{
			Statement statement = _getStatement(statementid);
			if (statement.UpdateQuery == null)
			{
				throw new DALException("数据映射：" + _key + "." + statementid + "的update不存在！");
			}
			SqlHelper db = DB;
			string sql = _generalSql(statement.UpdateQuery, properties, db);
			//格式有问题
			sql = ValidateString.Replace(sql, ",[\r\n\t ]+where", " where");
			return db.ExecuteNonQuery(sql, CommandType.Text, DBName);
		}
		#endregion

		#region get
		public IDictionary Get(string statementid, IDictionary properties)
		{
			Statement statement = _getStatement(statementid);
			if (statement.GetQuery == null)
			{
				throw new DALException("数据映射：" + _key + "." + statementid + "的get不存在！");
			}
			// When the get has query children, their SQL is appended after the main SQL, so one
			// command returns several result sets.
			string sql = _generalSql(_getSelectQuery(statement.GetQuery.Sql, statement.GetQuery.SelectDictionary), properties);
			using (IDataReader rdr = DB.ExecuteReader(sql, CommandType.Text, DBName))
			{
				// With no child queries only the first row is returned, or null when there is
				// none.
				if (statement.GetQuery.SelectDictionary == null)
				{
					while (rdr.Read())
					{
						return _dataReaderToHash(rdr);
					}
				}
				else
				{
					// The rows are stitched into a tree, and the first row of the root result set
					// is returned.
					IList<IDictionary> result = _fillOneListResult(statement.GetQuery.SelectDictionary, rdr);
					if (result != null)
					{
						if (result.Count > 0)
							return result[0];
						else
							return null;
					}
				}
			}
			return null;
		}
		#endregion

		#region select
		public IList<IDictionary> Select(string statementid, IDictionary properties)
		{
			IList<IDictionary> results = null;
			Statement statement = _getStatement(statementid);
			if (statement.SelectQuery == null)
			{
				throw new DALException("数据映射：" + _key + "." + statementid + "的select不存在！");
			}
			string sql = _generalSql(_getSelectQuery(statement.SelectQuery.Sql, statement.SelectQuery.SelectDictionary), properties);
			using (IDataReader rdr = DB.ExecuteReader(sql, CommandType.Text, DBName))
			{
				// Plain selects return every row of the first result set. Selects with child
				// queries return the root list with child rows nested inside the parent rows.
				if (statement.SelectQuery.SelectDictionary == null)
				{
					results = _fillResult(rdr);
				}
				else
				{
					results = _fillOneListResult(statement.SelectQuery.SelectDictionary, rdr);
				}
			}
			return results;
		}

		//获得所有结果集,将结果结合成关系对应树
		private IList<IDictionary> _fillOneListResult(IDictionary<string, Query> select, IDataReader rdr)
		{
			// Result sets are taken in the dictionary's enumeration order. _getSelectQuery
			// appended the SQL by enumerating the same dictionary, so the orders match. Reading
			// stops early if the command returned fewer result sets.
			IDictionary<string, IList<IDictionary>> results = new Dictionary<string, IList<IDictionary>>();
			
			//获取所有结果
			foreach (KeyValuePair<string, Query> pair in select)
			{
				results.Add(pair.Key, _fillResult(rdr));
				if (!rdr.NextResult())
				{
					break;
				}
			}
			// Only the first entry is processed. It is the root: its tree is built recursively and
			// its list is returned.
			foreach (KeyValuePair<string, Query> pair in select)
			{
				//如果有子元素的，将子元素放入父元素中
				_generationTreeHash(results[pair.Key], pair.Value, results,select);
				//默认第一个为主结果集
				return results[pair.Key];
			}
			return null;
		}

		/// <summary>
		/// Indexes the rows in list by the lowercased string of their Primary column. For each
		/// child id it first builds that child's own subtree, then appends each child row to the
		/// parent row whose primary value equals the child's Foreign value, stored under the child
		/// id. Example: order rows keyed by "id" with child "items" keyed by foreign "order_id" —
		/// an item with order_id 7 goes into the list at row["items"] of the order whose id is 7.
		/// Child rows with no matching parent are dropped.
		/// </summary>
		private void _generationTreeHash(IList<IDictionary> list,Query query,
			IDictionary<string,IList<IDictionary>> result, IDictionary<string, Query> select)
		{
			if (query.Children == null || list==null)
				return;
			if (query.Primary == null && query.Children !=null)
				throw new DALException("拥有子节点的Query未配置primary属性，映射路径为："+_key);
			//提取出主键索引
			IDictionary<string, IDictionary> primaryIndex = new Dictionary<string, IDictionary>();
			string key;
			foreach (IDictionary hash in list)
			{
				// A null column gives an empty-string key. When primary values repeat, the later
				// row replaces the earlier one in the index.
				key = hash[query.Primary]+string.Empty;
				primaryIndex[key.ToLower()] = hash;
			}

			IList<IDictionary> childrenValue ;
			//如果有子结果
			foreach(string str  in query.Children  )
			{
				//如果子节点不存在，则返回
				if(!select.ContainsKey(str))return;
				//如果Foreign没有指定，则抛出异常
				if (select[str].Foreign == null)
					throw new DALException("Query为："+str+"的未配置foreign属性，映射路径为："+_key);
				_generationTreeHash(result[str], select[str],result, select);
				childrenValue = null;
				//将子结果放入父结果中
				foreach (IDictionary hash in result[str])
				{
					key = hash[select[str].Foreign] + string.Empty;
					key = key.ToLower();
					if (primaryIndex.ContainsKey(key))
					{
						// The first matching child creates the list, and later matches append to
						// it.
						if (!primaryIndex[key].Contains(str))
						{
							childrenValue = new List<IDictionary>();
							primaryIndex[key][str] = childrenValue;
						}
						else
						{
							childrenValue = (IList<IDictionary>)primaryIndex[key][str];
						}
						childrenValue.Add(hash);
					}
				}
			}
		}
		#endregion

		#region getpage
		/// <summary>
		/// 获取分页映射
		/// </summary>
		/// <param name="statementid"></param>
		/// <param name="page"></param>
		/// <returns></returns>
		public IDictionary GetPageMappingInfo(string statementid, QueryPage page)
		{
			// Returns only the placeholder dictionary the page template would receive. No SQL is
			// run.
			Statement statement = _getStatement(statementid);
			return _getPageInfo(statement,page);
		}

		public IList<IDictionary> GetPage(string statementid, QueryPage page)
		{
			Statement statement = _getStatement(statementid);
			// dbDictionary holds DBType, DBVersion and the primary key column name for each table,
			// keyed by table name. The rendered page SQL must return the page rows first, then a
			// row with a "total" column, then one result set per child query.
			IDictionary dbDictionary = DBDictionary.GetRelationDictionary(DBName);
			IDictionary where = _getPageInfo(statement,page);
			
			//COUNT
			if (string.IsNullOrEmpty(statement.PageQuery.Count))
				where["return"] = page.Size > 0;
			else
			{
				where["return"] = false;
				string str = _generalSql(statement.PageQuery.Count, page.Form);
				// Rendered count text that matches the whitespace-then-select pattern is used as a
				// complete query. Otherwise it is treated as a column expression, so "count(*)"
				// becomes "select count(*) from <table> where ...".
				if (ValidateString.IsMatch(str, "[\\t\\r\\n ]+select[\\t\\r\\n \\w,(*)\\[\\]]+", true))
				{
					where["count"] = str;
				}
				else
				{
					where["count"] = "select " + str + " from " + where["table"] + (statement.PageQuery.Where == null ? string.Empty : where["where"]);
				}
				
			}
			
			//children构建
			if (statement.PageQuery.Children != null)
			{
				// Each child SQL goes on its own line. A child without a parent is limited to rows
				// whose foreign key is in the filtered table's primary keys. Example: "select *
				// from items" plus " where order_id in (select Orders.id from Orders where ...)".
				// The subquery covers every filtered row, not only the current page.
				StringBuilder str = new StringBuilder();
				foreach (KeyValuePair<string, Query> pair in statement.PageQuery.Children)
				{
					str.Append("\n");
					str.Append(pair.Value.Sql);
					//如果parent不为空则省去in的构建
					if (string.IsNullOrEmpty(pair.Value.Parent))
					{
						if (ValidateString.IsMatch(pair.Value.Sql, "[\\t\\r\\n ]+where[\\t\\r\\n ]+"))
							str.Append(" and ");
						else
							str.Append(" where ");
						str.Append(pair.Value.Foreign);
						str.Append(" in (select ");
						str.Append(where["primary"]);
						str.Append(" from ");
						str.Append(where["table"]);
						str.Append(statement.PageQuery.Where == null ? string.Empty : where["where"]);
						str.Append(")");
					}
				}
					where["children"] = str;
			}

			
			where["index"] = page.Current;
			where["size"] = page.Size;
			where["dispersion"] = page.Size * page.Current;
			// Pages are 1-based. With size 10 and current 3, pfrom is 21, pto is 30 and dispersion
			// is 30.
			int from = page.Size * (page.Current - 1) + 1;
			where["pfrom"] = from;
			where["pto"] = from + page.Size - 1;
			
			string fileName;
			// Only SQL Server is supported. A version starting with "8." picks the 2000 template
			// and any other version picks the 2005 template. Any other database type throws.
			if ((string.Empty + dbDictionary[DBDictionary.DBType]) == DBDictionary.SQLServer)
			{
				string str = string.Empty + dbDictionary[DBDictionary.DBVersion];
				if (str.StartsWith("8."))
				{
					fileName = "SqlServer2000Page.sql";
				}
				else
				{
					fileName = "SqlServer2005Page.sql";
				}
			}
			else
			{
				throw new Exception("未实现现有数据库分页接口！");
			}
			// The page template is an embedded resource loaded from the DBDictionary.NS namespace,
			// unlike statement SQL, which is rendered from a string.
			INVelocityEngine velocityEngine = NVelocityEngineFactory.CreateNVelocityAssemblyEngine(DBDictionary.NS, true);
			string sql = velocityEngine.Process(where, fileName);

			IList<IDictionary> result = new List<IDictionary>();
			IDictionary<object, IDictionary> primaryIndex = new Dictionary<object, IDictionary>();
			using (IDataReader rdr = DB.ExecuteReader(sql, CommandType.Text, DBName))
			{
				while (rdr.Read())
				{
					IDictionary hash = _dataReaderToHash(rdr);
					result.Add(hash);
					// Page rows are indexed by the lowercased value of the table's primary key
					// column so child rows can be attached. A repeated key value makes
					// Dictionary.Add throw.
					if (hash.Contains(dbDictionary[Table]))
					{
						string str = hash[dbDictionary[Table]] + string.Empty;
						primaryIndex.Add(str.ToLower(), hash);
					}
				}
				//取得总共记录数
				rdr.NextResult();
				if (rdr.Read())
				{
					page.CountResult = _dataReaderToHash(rdr);
					page.Total = Convert.ToInt32(page.CountResult["total"]);
					// This is ceiling division: 25 rows at size 10 gives (24)/10+1 = 3 pages.
					// PageTotal is left untouched when the total or the size is zero.
					if (page.Total > 0 && page.Size > 0)
						page.PageTotal = (page.Total - 1) / page.Size + 1;
				}
				//取得所有的结果集
				if (statement.PageQuery.Children != null)
				{
					// Child result sets follow in the same order the child SQL was appended above.
					// Children with a parent still use up a result set, but their rows are not
					// attached.
					IDictionary<string, IList<IDictionary>> results = new Dictionary<string, IList<IDictionary>>();
					foreach (KeyValuePair<string, Query> pair in statement.PageQuery.Children)
					{
						if (string.IsNullOrEmpty(pair.Value.Parent))
						{
							if (!rdr.NextResult())
							{
								break;
							}
							results.Add(pair.Key, _fillResult(rdr));
						}
						//有parent的语句也输出结果集，跳过
						else if (!rdr.NextResult())
						{
							break;
						}
					}
					// Each child row is attached to the page row whose primary key matches the
					// child's foreign value, under the child id. Rows for keys outside the current
					// page are dropped.
					foreach (KeyValuePair<string,IList<IDictionary>> pair in results)
					{
						foreach (IDictionary hash in pair.Value)
						{
							string str = statement.PageQuery.Children[pair.Key].Foreign;
							str = hash[str] + string.Empty;
							str = str.ToLower();
							IList<IDictionary> list;
							
							if (primaryIndex.ContainsKey(str))
							{
								if (primaryIndex[str].Contains(pair.Key))
								{
									list = (IList<IDictionary>)primaryIndex[str][pair.Key];
								}
								else
								{
									list = new List<IDictionary>();
									primaryIndex[str][pair.Key] = list;
								}
								list.Add(hash);
							}
						}
					}
				}
			}
			return result;
		}
		#endregion
		#endregion


		#region 方法
		#region 取得分页信息
		/// <summary>
		/// 取得分页配置信息
		/// </summary>
		/// <param name="statement"></param>
		/// <param name="page"></param>
		/// <returns></returns>
		private IDictionary _getPageInfo(Statement statement, QueryPage page)
		{
			// Builds the placeholders for the page template: primary, filter, table, query, order,
			// deorder and, when configured, where. Each configured fragment is rendered against
			// page.Form.
			IDictionary where = new Hashtable();
			if (statement.PageQuery == null)
			{
				throw new DALException("数据映射：" + _key + "." + statement.ID + "的page不存在！");
			}

			IDictionary dbDictionary = DBDictionary.GetRelationDictionary(DBName);
			// The table's entry in dbDictionary is its primary key column name, so "primary"
			// becomes "Orders.id" for table Orders with key id.
			if (dbDictionary.Contains(Table))
			{
				where["primary"] = Table + "." + dbDictionary[Table];
			}
			else
			{
				throw new DALException("表格中没有主键");
			}
			where["filter"] = _generalSql(statement.PageQuery.Columns, page.Form);
			where["table"] = _generalSql(statement.PageQuery.Table, page.Form);
			where["query"] = _generalSql(statement.PageQuery.Query, page.Form);
			//ORDER
			string order = string.Empty;
			if (!string.IsNullOrEmpty(page.Order))
			{
				//排序字段只能是列名
				if (!ValidateString.IsMatch(page.Order, "^[\\w.]+$"))
				{
					throw new DALException("排序字段有误：" + page.Order);
				}
				// Way 1 sorts descending, and every other value sorts ascending.
				if (page.Way == 1)
				{
					order = page.Order + " desc";
				}
				else
				{
					order = page.Order + " asc";
				}
			}
			else
			{
				if (!string.IsNullOrEmpty(statement.PageQuery.Order))
				{
					// The configured order is lowercased so the " asc"/" desc" replacements below
					// match. When it renders empty, the order falls back to the primary key
					// descending.
					order = _generalSql(statement.PageQuery.Order, page.Form).ToLower();
				}
				if (string.IsNullOrEmpty(order))
				{
					order = where["primary"] + " desc";
				}
			}
			where["order"] = order;
			where["deorder"] = order.Replace(" asc", " TMP").Replace(" desc", " asc").Replace(" TMP", " desc");
			
			// "where" is absent when no where fragment is configured. GetPage checks
			// PageQuery.Where before reading it.
			if (statement.PageQuery.Where != null)
				where["where"] = " where " + _generalSql(statement.PageQuery.Where, page.Form);
			
			return where;
		}
		#endregion

		#region 初始化方法

		/// <summary>
		/// 取得Path
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		private static string getPath(string key)
		{
			// Dots become folder separators, so "Shop.Orders" fills {0} with "Shop/Orders".
			return string.Format(ConfigPath, key.Replace(".","/"));
		}
		/// <summary>
		/// 初始化数据
		/// </summary>
		/// <param name="path"></param>
		private void _initDocument(string path)
		{
			// The order of steps matters. The embedded resource is merged before the function node
			// is read, the generated macros are appended after the function text, and statements
			// are built last.
			XmlDocument doc = new XmlDocument();
			doc.Load(path);
			XmlNode actionmap = doc.SelectSingleNode("sqlMap");
			mergeAssemblyNode(doc, actionmap);
			_commonTemplate = _getInnerText(actionmap.SelectSingleNode("function"));
			//根据结构生成实现语句
			_setCommonTemplateByField();
			//构建Statement
			_setStatement(actionmap.SelectNodes("statement"));
		}

		
		#region 合并程序集里配置
		/// <summary>
		/// Merges the embedded resource for the same key into the loaded file, and the file's own
		/// nodes always win. If the file has no function node, the resource's is imported. Resource
		/// statements whose id is not in the file are appended whole. For a statement with a
		/// matching id, each of get, select, delete, page, insert and update is copied only when
		/// the file's statement lacks it.
		/// </summary>
		private void mergeAssemblyNode(XmlDocument doc, XmlNode root)
		{

			XmlNode node = getAssemblyXmlParentNode();
			if (node != null)
			{
				appendNode(doc,"function",root, node);
				XmlNodeList list = root.SelectNodes("statement");
				//合并Statement
				XmlNodeList list2 = node.SelectNodes("statement");
				string _id;
				string name;
				bool isFind = false;
				XmlNode currentNode = null;
				foreach (XmlNode cnode in list2)
				{
					// When the file has no statements, every resource statement is imported
					// without comparing ids.
					if (list.Count == 0)
					{
						root.AppendChild(doc.ImportNode(cnode,true));
					}
					else
					{
						name = XmlUtils.InAttributesValue(cnode, "id");
						foreach (XmlNode node2 in list)
						{
							_id = XmlUtils.InAttributesValue(node2, "id");
							if (_id == name)
							{
								currentNode = node2;
								isFind = false;
								break;
							}
							else
							{
								isFind = true;
							}

						}
						if (isFind)
						{
							root.AppendChild(doc.ImportNode(cnode,true));
						}
						else
						{
							appendNode(doc, "get", currentNode, cnode);
							appendNode(doc, "select", currentNode, cnode);
							appendNode(doc, "delete", currentNode, cnode);
							appendNode(doc, "page", currentNode, cnode);
							appendNode(doc, "insert", currentNode, cnode);
							appendNode(doc, "update", currentNode, cnode);
						}
					}
				}
			}
		}
		#region 添加节点方法
		/// <summary>
		/// Copies node2's xpath child into node1 only when node1 has none. ImportNode is needed
		/// because node2 belongs to a different XmlDocument.
		/// </summary>
		private void appendNode(XmlDocument doc ,string xpath, XmlNode node1, XmlNode node2)
		{
			XmlNode node = node1.SelectSingleNode(xpath);
			if(node == null)
			{
				XmlNode node3 = node2.SelectSingleNode(xpath);
				if(node3 != null)
				{
					node1.AppendChild(doc.ImportNode(node3,true));
				}
			}
		}
		#endregion
		private XmlNode getAssemblyXmlParentNode()
		{
			XmlDocument doc = getAssemblyXmlDoc();
			if(doc != null)
			{
				return doc.SelectSingleNode("sqlMap");
			}
			return null;
		}
		/// <summary>
		/// Looks for the resource name "Ralvinex.DALService.Config." + key + ".dal". Key
		/// "Shop.Orders" gives "Ralvinex.DALService.Config.Shop.Orders.dal". Returns null when no
		/// such resource is embedded.
		/// </summary>
		private XmlDocument getAssemblyXmlDoc()
		{
			Assembly asm = Assembly.GetExecutingAssembly();
			string[] resourceNames = asm.GetManifestResourceNames();
			string str = "Ralvinex.DALService.Config."+_key+".dal";
			foreach(string name in resourceNames)
			{
				if(name == str)
				{
					using (Stream stream = asm.GetManifestResourceStream(str))
					{
						XmlDocument doc = new XmlDocument();
						doc.Load(stream);
						return doc;
					}
				}
			}
			return null;
		}
		#endregion
		#region 生成相应的表insert,update,delete代码
		/// <summary>
		/// Builds NVelocity macros Update, Insert and Delete from the table's field list. A column
		/// appears only when its context variable is set, and numeric columns also need a non-empty
		/// value. Example for an int field Age: "#if($Age&amp;&amp;$Age!=\"\") Age, #end" in the
		/// column list and "#if(...) '$!__p$Age$!__p', #end" in the values list.
		/// </summary>
		private void _setCommonTemplateByField()
		{
			IList<Field> fields = DBDictionary.getFields(_dbName, _table);
			StringBuilder fs1 = new StringBuilder();
			StringBuilder fsv1 = new StringBuilder();
			StringBuilder fv1 = new StringBuilder();
			
			fs1.Append(" #macro(Insert) ");
			fs1.Append("insert into ");
			fs1.Append(_table);
			fs1.Append("(");
			fsv1.Append(") values(");
			
			fv1.Append(" #macro(Update) ");
			fv1.Append("update ");
			fv1.Append(_table);
			fv1.Append(" set ");

			bool isnumber;
			foreach (Field field in fields)
			{
				isnumber = isFieldNumber(field.Type);
				fs1.Append("#if($");
				fs1.Append(field.Name);
				if (isnumber)
				{
					fs1.Append("&&$");
					fs1.Append(field.Name);
					fs1.Append("!=\"\"");
				}
				fs1.Append(") ");
				fs1.Append(field.Name);
				fs1.Append(", #end ");
				fsv1.Append("#if($");
				fsv1.Append(field.Name);
				if (isnumber)
				{
					fsv1.Append("&&$");
					fsv1.Append(field.Name);
					fsv1.Append("!=\"\"");
				}
				fsv1.Append(") ");
				fsv1.Append(_getValue("$" + field.Name, field.Type));
				fsv1.Append(", #end ");

				// Primary key fields are never written by Update. A non-primary numeric field
				// whose value is an empty string is set to null instead.
				if (!field.IsPrimary)
				{
					
					//修改自动生成
					fv1.Append("#if($");
					fv1.Append(field.Name);
					if (isnumber)
					{
						fv1.Append("&&$");
						fv1.Append(field.Name);
						fv1.Append("!=\"\"");
					}
					fv1.Append(") ");
					fv1.Append(field.Name);
					fv1.Append("=");
					fv1.Append(_getValue("$" + field.Name, field.Type));
					fv1.Append(", #end ");
					if (isnumber)
					{
						fv1.Append("#if($");
						fv1.Append(field.Name);
						fv1.Append("==\"\")");
						fv1.Append(field.Name);
						fv1.Append("=null, #end ");
					}
				}
			}

			// $!Fields and $!FieldValues let the caller append extra columns and values. The quiet
			// "$!" reference renders nothing when they are absent.
			fs1.Append("$!Fields");
			fsv1.Append("$!FieldValues");
			fsv1.Append(")");
			fs1.Append(fsv1);
			fs1.Append(" #end ");
			fv1.Append(" #end ");
			fv1.Append(fs1);
			fv1.Append(" #macro(Delete) ");
			fv1.Append("delete from ");
			fv1.Append(_table);
			fv1.Append(" #end ");
			string template = fv1.ToString();
			// Builds a second copy of the macros that reads values from a nested "forms"
			// dictionary. "$!__p$Age$!__p" becomes "$!__r$forms.Age$!__r", and the macros are
			// renamed to UpdateByForm and InsertByForm. Delete keeps its name in both copies.
			string formTemplate = template.Replace("$", "$forms.").Replace("forms.!Fields", "!Fields")
				.Replace("forms.!FieldValues", "!FieldValues").Replace("forms.!__p", "!__r").Replace("#macro(Update)", "#macro(UpdateByForm)")
				.Replace("#macro(Insert)", "#macro(InsertByForm)");
			// The function text comes first, then the plain macros, then the forms macros.
			_commonTemplate = _commonTemplate + template + formTemplate;
		}

		/// <summary>
		/// Wraps the reference in $!__p markers, which the parameter step later replaces. The value
		/// is quoted unless the database is Access and the field is numeric. Example on SQL Server:
		/// "$Age" becomes "'$!__p$Age$!__p'", and the quotes disappear once the marker span becomes
		/// a parameter name.
		/// </summary>
		private string _getValue(string o, string type)
		{
			//值在$!__p标记间，Insert与Update执行时换成参数
			o = "$!__p" + o + "$!__p";
			if ((string.Empty + DBDictionary.GetRelationDictionary(DBName)[DBDictionary.DBType]) == DBDictionary.Access)
			{
				if (isFieldNumber(type))
					return o;
			}
			return "'" + o + "'";
		}
		/// <summary>
		/// Type names are compared case-insensitively. Any type not listed, including every date
		/// and text type, is treated as non-numeric.
		/// </summary>
		private bool isFieldNumber(string type)
		{
			switch (type.ToLower())
			{
				case "bigint":
				case "bit":
				case "smallint":
				case "smallmoney":
				case "int":
				case "money":
				case "decimal":
				case "float":
				case "real":
				case "numeric":
				case "tinyint":
					return true;
				default:
					return false;
			}
		}
		#endregion

		#region 根据路径设置属性
		private string _getInnerText(XmlNode xmlNode)
		{
			if (xmlNode == null)
				return null;
			return xmlNode.InnerText;
		}


		/// <summary>
		/// 表格映射
		/// </summary>
		/// <param name="xmlNodeList"></param>
		private void _setStatement(XmlNodeList xmlNodeList)
		{
			_statementList = new Dictionary<string, Statement>();
			Statement statement; string id;
			Statement extendStatement;
			string[] array;
			XmlNode node;
			foreach (XmlNode xmlNode in xmlNodeList)
			{
				//太丑了！但是没有办法排除注释
				if (xmlNode is XmlComment)
				{
                }
                else
                {
                    // When the same id appears twice, the later statement replaces the earlier one
                    // at the end of this block.
                    statement = new Statement();
                    id = XmlUtils.InAttributesValue(xmlNode, "id");
                    if (string.IsNullOrEmpty(id))
                    {
                        throw new DALException(DBName + "." + Table + "配置的dal文档中未在statements标记中指明id属性:" + _key);
                    }
                    statement.ID = id;

                    string extend = XmlUtils.InAttributesValue(xmlNode, "extend");
                    if (!string.IsNullOrEmpty(extend))
                    {
                        // Extend has the form "db.table.statementId". The other map is loaded
                        // through GetMap, so it comes from the cache, and its statement supplies
                        // the parts this node leaves out.
                        statement.Extend = extend;
                        array = extend.Split('.');
                        if (array.Length != 3)
                            throw new DALException(DBName + "." + Table + "文档中继承KEY有误");
                        try
                        {
                            // Any failure here, including a missing .dal file for the other map,
                            // is reported as a missing statement id.
                            extendStatement = GetMap(array[0] + "." + array[1]).StatementList[array[2]];
                        }
                        catch
                        {
                            throw new DALException(DBName + "." + Table + "继承的文档" + extend + "中不存在statementid=" + array[2]);
                        }
                    }
                    else
                    {
                        extendStatement = null;
                    }
                    //GET
                    statement.GetQuery = _setSelect(xmlNode.SelectSingleNode("get"), extendStatement, true);
                    //SELECT

                    statement.SelectQuery = _setSelect(xmlNode.SelectSingleNode("select"), extendStatement, false);

                    //INSERT
                    node = xmlNode.SelectSingleNode("insert");
                    // A missing insert node inherits the parent's insert. A present node uses its
                    // own text and, when it has any non-empty expand attribute, appends the
                    // parent's text after it. Update and delete follow the same rule.
                    if (node == null)
                    {
                        if (extendStatement != null)
                            statement.InsertQuery = extendStatement.InsertQuery;
                    }
                    else
                    {
                        statement.InsertQuery = _getQueryString(node);
                        if (extendStatement != null)
                        {
                            if (!string.IsNullOrEmpty(XmlUtils.InAttributesValue(node, "expand")))
                            {
                                statement.InsertQuery += extendStatement.InsertQuery;
                            }
                        }
                    }
                    //UPDATE
                    node = xmlNode.SelectSingleNode("update");
                    if (node == null)
                    {
                        if (extendStatement != null)
                            statement.UpdateQuery = extendStatement.UpdateQuery;
                    }
                    else
                    {
                        statement.UpdateQuery = _getQueryString(node);
                        if (extendStatement != null)
                        {
                            if (!string.IsNullOrEmpty(XmlUtils.InAttributesValue(node, "expand")))
                            {
                                statement.UpdateQuery += extendStatement.UpdateQuery;
                            }
                        }
                    }
                    //DELETE
                    node = xmlNode.SelectSingleNode("delete");
                    if (node == null)
                    {
                        if (extendStatement != null)
                            statement.DeleteQuery = extendStatement.DeleteQuery;
                    }
                    else
                    {
                        statement.DeleteQuery = _getQueryString(node);
                        if (extendStatement != null)
                        {
                            if (!string.IsNullOrEmpty(XmlUtils.InAttributesValue(node, "expand")))
                            {
                                statement.DeleteQuery += extendStatement.DeleteQuery;
                            }
                        }
                    }

                    //PAGE
                    statement.PageQuery = _getPage(xmlNode.SelectSingleNode("page"), extendStatement);

                    _statementList[id] = statement;
                }
			}
		}

		/// <summary>
		/// With no node, the inherited get or select is returned, or null. A node without query
		/// children yields plain SQL, and empty text falls back to the inherited query. Query
		/// children build a dictionary of Query objects, with parent links turned into Children
		/// lists.
		/// </summary>
		private Select _setSelect(XmlNode xmlNode, Statement extendStatement, bool isget)
		{
			if (xmlNode == null)
			{
				if (extendStatement == null)
					return null;
				if (isget)
					return extendStatement.GetQuery;
				return extendStatement.SelectQuery;
			}
			Select result = new Select();
			XmlNodeList queryNodeList = xmlNode.SelectNodes("query");
			if (queryNodeList.Count == 0)
			{
				result.Sql = _getQueryString(xmlNode);
				if (string.IsNullOrEmpty(result.Sql) && extendStatement != null)
				{
					if (isget)
						return extendStatement.GetQuery;
					return extendStatement.SelectQuery;
				}
			}
			else
			{
				IDictionary<string, Query> queryList = new Dictionary<string, Query>();
				// Only expand="true" pulls in the inherited queries. They are added first, so own
				// queries with the same id are skipped below.
				if (XmlUtils.InAttributesValue(xmlNode, "expand") == "true")
				{
					Select select = isget ? extendStatement.GetQuery : extendStatement.SelectQuery;
					if (select.SelectDictionary != null)
					{
						foreach (KeyValuePair<string, Query> pair in select.SelectDictionary)
						{
							queryList.Add(pair);
						}
					}
				}
				
				Query query;
				string id;
				foreach (XmlNode node in queryNodeList)
				{
					query = new Query();
					id = XmlUtils.InAttributesValue(node, "id");
					if (string.IsNullOrEmpty(id))
						throw new DALException("配置文件中，未指定的id,Key:" + _key);

					if (queryList.ContainsKey(id))
					{
						continue;
					}
					queryList.Add(id, query);
					query.Primary = XmlUtils.InAttributesValue(node, "primary");
					query.Foreign = XmlUtils.InAttributesValue(node, "foreign");
					query.Sql = node.InnerText;
					query.Parent = XmlUtils.InAttributesValue(node, "parent");
				}
				//生成树结构
				foreach (KeyValuePair<string, Query> pair in queryList)
				{
					// Queries without a parent are roots. A parent id missing from the dictionary
					// makes the indexer throw KeyNotFoundException.
					if (pair.Value.Parent == null)
					{
						continue;
					}
					if (queryList[pair.Value.Parent].Children == null)
						queryList[pair.Value.Parent].Children = new List<string>();
					queryList[pair.Value.Parent].Children.Add(pair.Key);
				}
				result.SelectDictionary = queryList;
			}
			return result;
		}

		private string _getQueryString(XmlNode xmlNode)
		{
			if (xmlNode == null)
				return null;
			return xmlNode.InnerText;
		}
		/// <summary>
		/// 取得分页部分
		/// </summary>
		/// <param name="xmlNode"></param>
		/// <returns></returns>
		private Page _getPage(XmlNode xmlNode, Statement extendStatement)
		{
			// Each fragment falls back to the inherited page. Columns default to "*" and the table
			// defaults to this map's table. With no page node, the inherited Page, or null, is
			// returned whole.
			Page page = null;
			if (xmlNode != null)
			{
				page = new Page();
				//SELECT部分
				page.Columns = _getQueryString(xmlNode.SelectSingleNode("select"));
				if (page.Columns == null)
				{
					if (extendStatement == null)
					{
						page.Columns = "*";
					}
					else
					{
						page.Columns = extendStatement.PageQuery.Columns;
					}

				}

				//FROM部分
				page.Table = _getQueryString(xmlNode.SelectSingleNode("from"));
				if (page.Table == null)
				{
					if (extendStatement == null)
					{
						page.Table = Table;
					}
					else
					{
						page.Table = extendStatement.PageQuery.Table;
					}
				}

				//WHERE部分
				page.Where = _getQueryString(xmlNode.SelectSingleNode("where"));
				if (page.Where == null && extendStatement!=null)
					page.Where = extendStatement.PageQuery.Where;
				//ORDER部分
				page.Order = _getQueryString(xmlNode.SelectSingleNode("order"));
				if (page.Order == null && extendStatement!=null)
					page.Order = extendStatement.PageQuery.Order;
				//QUERY部分
				page.Query = _getQueryString(xmlNode.SelectSingleNode("query"));
				if (page.Query == null && extendStatement!=null)
					page.Query = extendStatement.PageQuery.Query;

				//COUNT部分
				page.Count = _getQueryString(xmlNode.SelectSingleNode("count"));
				if (page.Count == null && extendStatement!=null)
					page.Count = extendStatement.PageQuery.Count;
				//CHILDREN
				XmlNodeList childrenList = xmlNode.SelectNodes("children");
				if (childrenList.Count > 0)
				{
					IDictionary<string, Query> queryList = new Dictionary<string, Query>();
					Query query;
					string id;
					foreach (XmlNode node in childrenList)
					{
						query = new Query();
						id = XmlUtils.InAttributesValue(node, "id");
						if (string.IsNullOrEmpty(id))
							throw new DALException("page children配置文件中，未指定的id,Key:" + _key);

						// Unlike select queries, a repeated children id here is an error rather
						// than being skipped.
						if (queryList.ContainsKey(id))
						{
							throw new DALException("page children配置文件中，在同一个statement的配置中多次数现Key：" + id + "   来自：" + _key);
						}
						queryList.Add(id, query);
						query.Primary = XmlUtils.InAttributesValue(node, "primary");
						query.Foreign = XmlUtils.InAttributesValue(node, "foreign");
						query.Sql = node.InnerText;
						query.Parent = XmlUtils.InAttributesValue(node, "parent");
					}
					page.Children = queryList;
				}

			}
			else
			{
				if (extendStatement != null)
					page = extendStatement.PageQuery;
			}

			return page;
		}
		#endregion




		#region 方法
		private Statement _getStatement(string statementid)
		{
			if (!_statementList.ContainsKey(statementid))
				throw new DALException("数据映射：" + _key + "." + statementid + "不存在！");
			return _statementList[statementid];
		}

		#region nvelocity
		/// <summary>
		/// Renders the template string with an in-memory engine. Top-level string values get their
		/// single quotes doubled, so "O'Neil" becomes "O''Neil". Nested values such as the forms
		/// dictionary are passed through unchanged.
		/// </summary>
		private string _getTemplateValue(string template, IDictionary context)
		{
			if (context == null)
				context = new Hashtable();
			INVelocityEngine velocityEngine = NVelocityEngineFactory.CreateNVelocityMemoryEngine(true);
			//值中的单引号在SQL字符串中双写
			IDictionary values = new Hashtable();
			foreach (DictionaryEntry entry in context)
				values[entry.Key] = entry.Value is string ? ((string)entry.Value).Replace("'", "''") : entry.Value;
			return velocityEngine.Process(values, template);
		}
		#endregion

		private string _generalSql(string query, IDictionary properties)
		{
			string sql = query;
			// A null CommonTemplate also passes this check and simply concatenates as empty text.
			if (CommonTemplate != "")
			{
				sql = CommonTemplate + "\r\n" + sql;
			}

			return _getTemplateValue(sql, properties);
		}

		/// <summary>
		/// 生成语句，宏中标记间的值换成参数放入db
		/// </summary>
		private string _generalSql(string query, IDictionary properties, SqlHelper db)
		{
			// Each call creates two random 32-hex markers. __p marks top-level values, whose
			// quotes were doubled, and __r marks forms values, which were not. Every marker pair,
			// with optional surrounding quotes, is replaced by @p0, @p1, ... in text order, and
			// its inner text is added as that parameter. Example: Name "O'Neil" renders as
			// "'<m>O''Neil<m>'", which becomes "@p0" with the value "O'Neil".
			string value = Guid.NewGuid().ToString("N"), form = Guid.NewGuid().ToString("N");
			// The caller's dictionary is copied, so __p and __r are never added to it.
			IDictionary context = properties == null ? new Hashtable() : new Hashtable(properties);
			context["__p"] = value;
			context["__r"] = form;
			int index = 0;
			// Singleline lets a value span several lines. The lazy match with the \1 backreference
			// ends the span at the next copy of the same marker.
			return Regex.Replace(_generalSql(query, context), "'?(" + value + "|" + form + ")(.*?)\\1'?", match =>
			{
				string name = "@p" + index++;
				//上下文中的字符串已双写单引号，forms中的没有
				db.AddInParameter(name, match.Groups[1].Value == value ? match.Groups[2].Value.Replace("''", "'") : match.Groups[2].Value);
				return name;
			}, RegexOptions.Singleline);
		}

		/// <summary>
		/// Appends each child query's SQL on a new line, in the order the dictionary enumerates.
		/// </summary>
		private string _getSelectQuery(string sql, IDictionary<string, Query> select)
		{

			if (select != null)
			{
				foreach (KeyValuePair<string, Query> pair in select)
				{
					sql = sql + "\r\n" + pair.Value.Sql;
				}
			}
			return sql;
		}

		/// <summary>
		///  通过reader返回数据
		/// </summary>
		/// <param name="rdr"></param>
		/// <returns></returns>
		private static IDictionary _dataReaderToHash(IDataReader rdr)
		{
			// DBNull becomes null. A DateTime at exactly midnight becomes a "yyyy-MM-dd" string,
			// and any other time stays a DateTime. When a column name repeats, the first column's
			// value is kept.
			IDictionary hash = new Hashtable();

			string key;
			for (int i = 0; i < rdr.FieldCount; i++)
			{
				object value = rdr.GetValue(i);

				if (value is DBNull)
				{
					value = null;
				}
				if (value is DateTime)
				{
					DateTime date = (DateTime)value;
					if (date.Millisecond == 0 &&
						date.Second == 0 &&
						date.Minute == 0 &&
						date.Hour == 0 &&
						date.TimeOfDay.Milliseconds == 0)
					{
						value = date.ToString("yyyy-MM-dd");
				}
				}
				key = rdr.GetName(i);
				if(hash.Contains(key))
				{
					continue;
				}
				hash[rdr.GetName(i)] = value;
				
			}
			return hash;
		}
		/// <summary>
		/// 将数据填充到列表
		/// </summary>
		/// <param name="rdr"></param>
		/// <returns></returns>
		private IList<IDictionary> _fillResult(IDataReader rdr)
		{
			// Reads the remaining rows of the current result set only. The caller moves to the
			// next set with NextResult.
			IList<IDictionary> result = new List<IDictionary>();
			while (rdr.Read())
			{
				IDictionary hash = _dataReaderToHash(rdr);
				result.Add(hash);
			}
			return result;
		}
		#endregion
		#endregion
		#endregion
	}
}
