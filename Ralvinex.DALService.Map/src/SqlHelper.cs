/*==========================================
 * 用于数据库访问,获取值
 * function:
 *   AddInParameter   --添加数据类型之输入型参数
 *   AddOutParameter  --添加数据类型之输出型参数
 *   setDB            --设置使用的数据库名
 *   setDbCommand     --设置执行语句的类型
 *   ExecuteReader    --执行sql语句返回数据可读性表
 *   ExecuteScalar    --执行sql语句返回某行某列的值
 *   ExecuteNonQuery  --执行sql语句使某些数据增删
 *   ExecuteDataSet   --执行返回DataSet类型的方法
 *===========================================*/
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Ralvinex.Core;
using Ralvinex.Core.Excpetion;

namespace Ralvinex.DALService.Map
{
    /// <summary>
    /// Wraps an Enterprise Library Database for one unit of work: callers stage parameters with
    /// AddInParameter or AddOutParameter, then call an execute method, which picks the database,
    /// builds the command and copies the staged parameters onto it. The database, the last command
    /// and the staged list are shared instance state, so staged parameters persist across calls
    /// until ClearParameters is used.
    /// </summary>
    public class SqlHelper
    {
        /// <summary>
        /// Command timeout in seconds, one hour, applied to every command built by setDbCommand.
        /// </summary>
        private const int OutTime = 3600; //程序执行最长的时间(单位:秒)

        private Database db;
        private DbCommand cmd;
        /// <summary>
        /// Staged parameters, kept as SqlParameter objects only as holders of name, direction,
        /// type, value and size; they are turned into provider parameters on each new command.
        /// </summary>
        private IList<SqlParameter> procParms;

        public SqlHelper()
        {
            procParms = new List<SqlParameter>();
        }

        #region 参数设置

        public void AddInParameter(string paramName, object val)
        {
            SqlParameter item = new SqlParameter();
            item.Direction = ParameterDirection.Input;
            item.ParameterName = paramName;
            item.Value = val;
            // The DbType is inferred from the runtime value by ReflectionUtil, so the value's type
            // decides the parameter type sent.
            item.DbType = ReflectionUtil.GetDbType(val);
            procParms.Add(item);
        }

        public void AddOutParameter(string paramName, DbType dbType, int size)
        {
            SqlParameter item = new SqlParameter();
            item.Direction = ParameterDirection.Output;
            item.ParameterName = paramName;
            item.DbType = dbType;
            // A size of 0 or less leaves Size unset on the staged parameter.
            if (size > 0)
            {
                item.Size = size;
            }
            procParms.Add(item);
        }

        #endregion 参数设置

        #region 执行过程

        //数据库选择
        private void setDB(string dbname)
        {
            // Only the first call creates the database, so a different dbname passed later to the
            // same instance is ignored.
            if (db == null)
            {
                db = DatabaseFactory.CreateDatabase(dbname);
            }
        }
        //释放数据库连接资源
        public void DisposeDB()
        {
            GC.SuppressFinalize(db);
        }

        //参数设置
        private void setParameters()
        {
            // Input parameters carry type and value; any other direction is added as an output
            // parameter with its size.
            foreach (SqlParameter sqlParameter in procParms)
            {
                if (sqlParameter.Direction == ParameterDirection.Input)
                {
                    db.AddInParameter(cmd, sqlParameter.ParameterName, sqlParameter.DbType,sqlParameter.Value);
                }
                else
                {
                    db.AddOutParameter(cmd, sqlParameter.ParameterName, sqlParameter.DbType, sqlParameter.Size);
                }
            }
        }
        //执行命令行的创建
        public void setDbCommand(string query, CommandType type)
        {
            // A Text query carries the input parameters added before it, as Map's insert and update do.
            if (type == CommandType.Text)
            {
                cmd = db.GetSqlStringCommand(query);
                setParameters();
            }
            else
            {
                if (procParms.Count == 0)
                {
                    cmd = db.GetStoredProcCommand(query);
                }
                else
                {
                    cmd = db.GetStoredProcCommand(query);
                    setParameters();
                }
            }
            cmd.CommandTimeout = OutTime;
        }

        public virtual IDataReader ExecuteReader(string query, CommandType type, string dbname)
        {
            setDB(dbname);
            setDbCommand(query, type);
            try
            {
                // The reader is returned open and the caller is responsible for closing it.
                // Failures are rethrown as DALException carrying the original exception text and
                // the SQL.
                return db.ExecuteReader(cmd);
            }
            catch (Exception ex)
            {
                throw new DALException(ex + "错误的sql语句：" + query);
            }
        }

        public Object ExecuteScalar(string query, CommandType type, string dbname)
        {
            setDB(dbname);
            setDbCommand(query, type);
            // Unlike the other execute methods, errors here reach the caller as thrown by the
            // database layer.
            return db.ExecuteScalar(cmd);
        }

        public Int32 ExecuteNonQuery(string query, CommandType type, string dbname)
        {
            setDB(dbname);
            setDbCommand(query, type);
            try
            {
                return db.ExecuteNonQuery(cmd);
            }
            catch (Exception ex)
            {
                throw new DALException(ex + "错误的sql语句：" + query);
            }
        }

        /// <summary>
        /// 执行返回DataSet的Query
        /// </summary>
        /// <param name="query"></param>
        /// <param name="type"></param>
        /// <param name="dbname"></param>
        /// <returns></returns>
        public DataSet ExecuteDataSet(string query, CommandType type, string dbname)
        {
            setDB(dbname);
            setDbCommand(query, type);
            try
            {
                return db.ExecuteDataSet(cmd);
            }
            catch (Exception ex)
            {
                throw new DALException(ex + "错误的sql语句：" + query);
            }
        }

        public Object ExecuteScalarWithReturn(string query, string paramName, string dbname)
        {
            setDB(dbname);
            // Always runs a stored procedure with the staged parameters; the scalar result is
            // discarded and the value of the named parameter, normally one added with
            // AddOutParameter, is returned instead.
            cmd = db.GetStoredProcCommand(query);
            setParameters();
            try
            {
                db.ExecuteScalar(cmd);
            }
            catch
            {
                throw new DALException("错误的sql语句：" + query);
            }
            return cmd.Parameters[paramName].Value;
        }
        /// <summary>
        /// 执行事务处理
        /// </summary>
        /// <param name="sqlList">sql数组</param>
        /// <param name="dbname">数据库名</param>
        /// <returns></returns>
        public bool ExecuteSqlTran(IList<string> sqlList, string dbname)
        {
            setDB(dbname);
            bool result = true;
            // All statements run as plain text on one new connection inside one transaction,
            // without the staged parameters. The first failure rolls every statement back and
            // throws naming the SQL that failed, so the method returns true only when all
            // committed; an empty list commits nothing and returns true.
            using (DbConnection conn = db.CreateConnection())
            {
                string query = null;
                conn.Open();
                DbTransaction trans = conn.BeginTransaction();
                try
                {
                    foreach (string sql in sqlList)
                    {
                        query = sql;
                        DbCommand cm = db.GetSqlStringCommand(query);
                        db.ExecuteNonQuery(cm, trans);
                    }
                    trans.Commit();   //提交事务
                }
                catch
                {
                    result = false;
                    trans.Rollback(); //出现异常则事务回滚
                    throw new DALException("错误的sql语句：" + query);
                }
                finally
                {
                    conn.Close();
                }
            }
            return result;
        }
        #endregion 执行过程

        #region 多一些辅助功能

        public string GetParameterValue(string paramName)
        {
            // Reads from the command built by the most recent execute call, so it is only
            // meaningful after one.
            if (cmd.Parameters[paramName] != null)
                return cmd.Parameters[paramName].Value.ToString();
            else
                return "";
        }

        // 清除参数
        public void ClearParameters()
        {
            // Clears both the staged list and the last command; cmd must already exist, so call
            // this after an execute method.
            procParms.Clear();
            cmd.Parameters.Clear();
        }

        #endregion 多一些辅助功能
    }
}
