// Stand-in for Microsoft Enterprise Library's Data Access Application Block (not served by any
// package registry): only the members this project calls, written for it. A Database is made from
// a connectionStrings entry and its ADO.NET provider (DbProviderFactories).
// SQL Server's BACKUP DATABASE is done on SQLite: the one statement shape the program sends
// (App.DatabaseOptionsAction: declare @p ... set @p='<file>' backup database [..] to disk=@p ...)
// runs as VACUUM INTO '<file>'. RESTORE DATABASE [..] FROM DISK=@p (App.DatabaseRestoreAction) attaches
// the file @p names and replaces every table's rows with the file's, in one transaction.
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public static class DatabaseFactory
    {
        public static Database CreateDatabase(string name)
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[name];
            if (settings == null)
                throw new ConfigurationErrorsException("No connection string named " + name);
            return new Database(settings.ConnectionString, DbProviderFactories.GetFactory(settings.ProviderName));
        }
    }

    public class Database
    {
        private readonly string connectionString;
        private readonly DbProviderFactory factory;

        public Database(string connectionString, DbProviderFactory factory)
        {
            this.connectionString = connectionString;
            this.factory = factory;
        }

        public virtual DbConnection CreateConnection()
        {
            DbConnection connection = factory.CreateConnection();
            connection.ConnectionString = connectionString;
            return connection;
        }

        public virtual DbCommand GetSqlStringCommand(string query)
        {
            return CreateCommand(query, CommandType.Text);
        }

        public virtual DbCommand GetStoredProcCommand(string storedProcedureName)
        {
            return CreateCommand(storedProcedureName, CommandType.StoredProcedure);
        }

        public virtual void AddInParameter(DbCommand command, string name, DbType dbType, object value)
        {
            AddParameter(command, name, dbType, ParameterDirection.Input, 0, value);
        }

        public virtual void AddOutParameter(DbCommand command, string name, DbType dbType, int size)
        {
            AddParameter(command, name, dbType, ParameterDirection.Output, size, null);
        }

        /// <summary>
        /// The reader owns its connection: disposing the reader closes it.
        /// </summary>
        public virtual IDataReader ExecuteReader(DbCommand command)
        {
            DbConnection connection = CreateConnection();
            connection.Open();
            try
            {
                command.Connection = connection;
                return command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                connection.Close();
                throw;
            }
        }

        public virtual object ExecuteScalar(DbCommand command)
        {
            using (DbConnection connection = CreateConnection())
            {
                connection.Open();
                command.Connection = connection;
                return command.ExecuteScalar();
            }
        }

        public virtual int ExecuteNonQuery(DbCommand command)
        {
            // Unlike Enterprise Library, which runs every command text as given, this method
            // rewrites or diverts the two statement shapes matched below. All other text runs
            // unchanged.
            Match backup = Regex.Match(command.CommandText, @"^\s*declare @p as nvarchar\(\d+\)\s*set @p=('(?:[^']|'')*')\s*backup database \[", RegexOptions.IgnoreCase);
            if (backup.Success)
                command.CommandText = "vacuum into " + backup.Groups[1].Value;
            if (Regex.IsMatch(command.CommandText, @"^\s*restore database \[(?:[^\]]|\]\])*\] from disk=@p\b", RegexOptions.IgnoreCase))
                return restore(command);
            using (DbConnection connection = CreateConnection())
            {
                connection.Open();
                command.Connection = connection;
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// This works on the caller's own command object. Afterwards its text, parameters and
        /// connection belong to the restore batch, not to the RESTORE statement it came with.
        /// </summary>
        private int restore(DbCommand command)
        {
            using (DbConnection connection = CreateConnection())
            {
                connection.Open();
                command.Connection = connection;
                command.CommandText = "attach database @p as backup";
                command.ExecuteNonQuery();
                command.Parameters.Clear();
                command.CommandText = "select name from backup.sqlite_master where type = 'table'";
                StringBuilder sql = new StringBuilder("begin;");
                using (IDataReader tables = command.ExecuteReader())
                    while (tables.Read())
                        sql.AppendFormat("delete from main.[{0}]; insert into main.[{0}] select * from backup.[{0}];", tables.GetString(0).Replace("]", "]]"));
                command.CommandText = sql.Append("commit;").ToString();
                return command.ExecuteNonQuery();
            }
        }

        public virtual int ExecuteNonQuery(DbCommand command, DbTransaction transaction)
        {
            command.Connection = transaction.Connection;
            command.Transaction = transaction;
            return command.ExecuteNonQuery();
        }

        public virtual DataSet ExecuteDataSet(DbCommand command)
        {
            using (DbConnection connection = CreateConnection())
            {
                connection.Open();
                command.Connection = connection;
                DbDataAdapter adapter = factory.CreateDataAdapter();
                adapter.SelectCommand = command;
                DataSet dataSet = new DataSet();
                adapter.Fill(dataSet);
                return dataSet;
            }
        }

        private DbCommand CreateCommand(string text, CommandType type)
        {
            DbCommand command = factory.CreateCommand();
            command.CommandText = text;
            command.CommandType = type;
            return command;
        }

        private static void AddParameter(DbCommand command, string name, DbType dbType, ParameterDirection direction, int size, object value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.DbType = dbType;
            parameter.Direction = direction;
            if (size > 0)
                parameter.Size = size;
            parameter.Value = value;
            command.Parameters.Add(parameter);
        }
    }
}
