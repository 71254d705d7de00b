/*
 * Administration controller for the application-site record covered by Mapping. It handles profile
 * editing, logs, cache clearing, ad-hoc SQL, database backup and restore, reminder modules and the
 * company list. Most methods return the context or my_state and rely on their attributes. The
 * methods with bodies work directly against the Jobmate database through Map or an Enterprise
 * Library Database. Per-site cache keys are Mapping plus AppID. clearCache removes one site's key,
 * ClearAllCache removes every ViewUtility entry, and ClearAppCache also clears DBDictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using Ralvinex.View;
using Ralvinex.Core;
using Ralvinex.DALService.Map;
using Ralvinex.Core.Files;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Ralvinex.View.Plugins;
using Selberix.Controllers.Plugins;
using Selberix.Controllers.Plugins.Field;
using Selberix.Controllers.Plugins.Class;


namespace Selberix.Controllers.integration
{
    public class App : Abstract.ControllerProperty
    {
        protected override void clearCache(IDictionary context)
        {
            // Example: AppID 5 gives key Jobmate.Admin_ApplicationSite.App5. A missing AppID
            // concatenates as empty, leaving the bare mapping name.
            string key = Mapping + context["AppID"];
            ViewUtility.ClearCache(key);
        }

        [ApplicationPlugin]
        [ClassPlugin]
        [QueryData]
        [MyLogin]
        [MyRoleCheck]
        public virtual IDictionary AppProfile(IDictionary context)
        {
            
            return context;
        }

        [MyRoleCheck]
        public virtual IDictionary ClearAppCache(IDictionary context)
        {
            // Clears the database metadata held by DBDictionary as well as every ViewUtility
            // entry, unlike ClearAllCache below, which leaves DBDictionary alone.
            DBDictionary.Clear();
            ViewUtility.ClearAllCache();
            return context;
        }
        [Update]
        [FormData]
        [MyRoleCheck]
        public object CMSGenerateAction(IDictionary context)
        {
            return context["my_state"];
        }
        [AppCachePlugin]
        [UserLogger]
        [MyRoleCheck]
        [Update]
        [FormData]
        [BreakRomoteURL]
        public virtual object AppProfileAction(IDictionary context)
        {
            return context["my_state"];
        }

        [QueryData]
        [Pagination]
        [MyLogin]
        [MyRoleCheck]
        public virtual IDictionary AppLogs(IDictionary context)
        {
            return context;
        }

        [Data]
        [MyLogin]
        [MyRoleCheck]
        public virtual IDictionary DoSql(IDictionary context)
        {
            // The statement text is read from the request. The table list is always added, but the
            // statement runs only when action equals sql.
            context["sql"] = HttpContext.Current.Request["sql"];
            string dbaccess ="Jobmate";
            IDictionary dictionary = DBDictionary.GetRelationDictionary(dbaccess);
            context["TableList"] = dictionary;
            string action = context["action"] + string.Empty;
            if (action == "sql")
            {
                DataSet ds = null;
                // Any failure while running or converting ends up in context["message"] and leaves
                // Tables unset.
                try
                {
                    ds = Map.ExecuteDataSet(context["sql"] + string.Empty, dbaccess);
                    context["Tables"] = DataConvert.DataSet2HashTable(ds);
                }
                catch
                {
                    context["message"] = "错误的sql语句";
                }
                
            }
            return context;
        }

        /// <summary>
        /// 备份数据库
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [MyLogin]
        [MyRoleCheck]
        public virtual IDictionary DatabaseOptions(IDictionary context)
        {
            return context;
        }
        /// <summary>
        /// 备份数据库
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [FormData]
        [MyRoleCheck]
        public virtual object DatabaseOptionsAction(IDictionary context)
        {
            // Application must supply DatabaseName and DatabaseBackupPath; the backup path is a
            // virtual path mapped to a physical one.
            IDictionary database = (IDictionary)context["Application"];
            string databaseName = database["DatabaseName"] + string.Empty;
            // The backup file goes into the configured folder and is named yyyyMMddHHmmss.bak from
            // the current time. Quotes in the path and name are doubled, and a ] in the name is
            // doubled for the bracketed identifier, so Job]mate becomes [Job]]mate]. The noinit
            // option appends to an existing file instead of overwriting it.
            string sqlEx = "declare @p as nvarchar(100)\r\nset @p='"
                            + HttpContext.Current.Server.MapPath(database["DatabaseBackupPath"] + string.Empty).Replace("'", "''") + "//"
                            + DateTime.Now.ToString("yyyyMMddHHmmss") + ".bak'\r\nbackup database [" + databaseName.Replace("]", "]]") + "] to disk=@p with noinit,nounload,name=N'"
                            + databaseName.Replace("'", "''")
                            + "',noskip,stats=10,noformat";
            return Map.Execute(sqlEx,"Jobmate");
        }
        /// <summary>
        /// 计算一个字符串的md5表示方法
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [MyLogin]
        [MyRoleCheck]
        public virtual IDictionary MD5(IDictionary context)
        {
            return context;
        }

        /// <summary>
        /// 恢复数据库
        /// </summary>
        /// <param name="context"></param>
        [MyLogin]
        [MyRoleCheck]
        public virtual IDictionary DatabaseRestore(IDictionary context)
        {
            // Lists the files of the configured backup folder for the restore page to choose from.
            IDictionary database = (IDictionary)context["Application"];
            context["fileList"] = FileOpt.AllDirectoryFiles(HttpContext.Current.Server.MapPath(database["DatabaseBackupPath"] + string.Empty));
            return context;
        }

        /// <summary>
        /// 恢复数据库
        /// </summary>
        /// <param name="context"></param>
        [BreakRomoteURL]
        [QueryData]
        [MyRoleCheck]
        public virtual object DatabaseRestoreAction(IDictionary context)
        {
            IDictionary database = (IDictionary)context["Application"];
            // Only files found in the backup folder can be restored: the requested Name is matched
            // against that listing, and the path bound to @p comes from the listing, not from the
            // request.
            foreach (IDictionary file in (IList<IDictionary>)FileOpt.AllDirectoryFiles(HttpContext.Current.Server.MapPath(database["DatabaseBackupPath"] + string.Empty)))
            {
                if (file["Name"].Equals(context["Name"]))
                {
                    Database db = DatabaseFactory.CreateDatabase("Jobmate");
                    // The database name goes into a bracketed identifier with ] doubled, while the
                    // file path is bound as a parameter rather than spliced into the text.
                    DbCommand command = db.GetSqlStringCommand("restore database [" + (database["DatabaseName"] + string.Empty).Replace("]", "]]") + "] from disk=@p with replace");
                    db.AddInParameter(command, "@p", DbType.String, file["Path"]);
                    db.ExecuteNonQuery(command);
                    // Returns 1 after the first matching file is restored, and 0 when no file name
                    // matches.
                    return 1;
                }
            }
            return 0;
        }


        public void ClearAllCache(IDictionary context)
        {
            ViewUtility.ClearAllCache();
        }

        /// <summary>
        /// Mapping also prefixes the per-site cache keys built in clearCache.
        /// </summary>
        public override string Mapping{get{ return "Jobmate.Admin_ApplicationSite.App";}}

        /// <summary>
        /// 生成事件
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [UserCachePlugin]
        [MyLogin("/login")]
        [MyRoleCheck]
        public virtual IDictionary ActionRemind(IDictionary context)
        {
            return context;
        }
        /// <summary>
        /// 生成事件
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [Select(StatementID = "RemindModules")]
        [QueryData]
        [MyRoleCheck]
        public virtual object GetRemindAction(IDictionary context)
        {
            // Expects context["RemindModules"] to hold a list of dictionaries; the cast throws if
            // it holds another type.
            return StringFactory.ConvertJson((IList<IDictionary>)context["RemindModules"]);
        }
        [QueryData]
        [Select(StatementID = "RemindModules")]
        [MyRoleCheck]
        public virtual IDictionary RemindManage(IDictionary context)
        {
            return context;
        }

        [Delete(StatementID = "RemindModules")]
        [ClearCache]
        [QueryData]
        [MyRoleCheck]
        public virtual IDictionary RemindDeleteAction(IDictionary context)
        {
            return context;
        }

        [QueryData]
        [Get(StatementID = "RemindModules")]
        [MyRoleCheck]
        public virtual IDictionary RemindEdit(IDictionary context)
        {
            return context;
        }

        [Update(StatementID = "RemindModules")]
        [ClearCache]
        [FormData]
        [MyRoleCheck]
        public virtual IDictionary RemindEditAction(IDictionary context)
        {
            return context;
        }

        [Insert(StatementID = "RemindModules")]
        [ClearCache]
        [Select(StatementID = "RemindModules")]
        [FormData]
        [MyRoleCheck]
        public virtual object ActionRemindAction(IDictionary context)
        {
            // Returns the RemindModules list in the same JSON shape as GetRemindAction.
            return StringFactory.ConvertJson((IList<IDictionary>)context["RemindModules"]);
        }


        /// <summary>
        /// 企业管理
        /// </summary>
        /// <param name="context"></param>
        [QueryData]
        [Pagination(StatementID = "Apps")]
        [MyLogin]
        [MyRoleCheck]
        public virtual IDictionary ManageList(IDictionary context)
        {
            return context;
        }

        public virtual IDictionary New(IDictionary context)
        {
            return base.New(context);
        }
        public virtual object NewAction(IDictionary context)
        {
            // Clears the site cache before the base insert. When the context has no AppID, only
            // the key equal to the bare mapping name is removed.
            clearCache(context);
            return base.NewAction(context);
        }
        public virtual IDictionary Edit(IDictionary context)
        {
            return base.Edit(context);
        }
        
        [AppCachePlugin]
        public virtual object EditAction(IDictionary context)
        {
            return base.EditAction(context);
        }

        [AppCachePlugin]
        public virtual object DeleteAction(IDictionary context)
        {
            return base.DeleteAction(context);
        }
     
    }
}
