/*
 * Site entry controller for JSON data and administration tools; every action takes the shared
 * request context dictionary. GetJson picks one of three lookups by which context key is present,
 * in the priority key, then appkey, then obj, and returns JSON text or an empty string.
 * GetSystemDirectory turns an id or a type into a physical folder and adds that folder's
 * subfolders and files to the context. GetSystemTables serves table metadata. GetSystemModules
 * produces an install script whose SQL appendInsertSql assembles, one INSERT per row dictionary.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Ralvinex.Core.Files;
using System.Collections;
using Ralvinex.DALService.Map;
using Ralvinex.View;
using Ralvinex.View.Plugins;
using log4net;
using Selberix.Controllers.Plugins;

namespace Selberix.Controllers {
    /// <summary>
    ///网站入口类
    /// </summary>
    public class Action {


        /// <summary>
        /// 通过json操作获取数据
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [MyLogin, QueryData]
        public virtual object GetJson(IDictionary context)
        {
           
            // The key takes the form "map.part.statement": "Jobmate.Images.Image" splits into
            // three parts, giving map "Jobmate.Images" and statement "Image". Any other part count
            // falls through to the empty string at the end.
            if (context.Contains("key")) {
               
                string method = context["method"] + string.Empty;
                string keys = context["key"]+string.Empty;
                
                string[] models = keys.Split('.');
               
                 
                   
                if (models.Length == 3)
                { 
                    // Only the literal "get" returns one record through Map.Get. Every other
                    // method value, including a missing one, returns a list through Map.Select.
                    switch (method)
                    {
                        case "get":
                            Map _map=Map.GetMap(models[0] + "." + models[1]);
                            IDictionary obj = _map.Get(models[2], context);
                            return Ralvinex.Core.StringFactory.ConvertJson(obj) ;
                        default:
                            Map _map2 = Map.GetMap(models[0] + "." + models[1]);
                            IList<IDictionary> list = _map2.Select(models[2], context);
                            return Ralvinex.Core.StringFactory.ConvertJson(list);
                    }
                    
                }
               
              
            }else if(context.Contains("appkey")){
                string keys = context["appkey"] + string.Empty;
                // Requires context["Application"] to hold a dictionary. The Fields lookup below is
                // reached only when appkey is also a key of Application itself.
                IDictionary application = (IDictionary)context["Application"];
                if(application.Contains(keys)){
                    string strkey = context["result"]+string.Empty;
                    
                    // An empty result returns the whole Application entry. A non-empty one returns
                    // the entry of the same name from Application["Fields"], or falls through to
                    // the empty string when Fields lacks it.
                    if(string.IsNullOrEmpty(strkey)){
                        return Ralvinex.Core.StringFactory.ConvertJson(application[keys]);
                    }else{
                        IDictionary fieldContext=(IDictionary)application["Fields"];
                        if(fieldContext.Contains(keys)){
                            return Ralvinex.Core.StringFactory.ConvertJson(fieldContext[keys]);
                        }
                    }
                }
            }else if(context.Contains("obj")){
                // obj names another context entry. With result present, that entry is returned as
                // JSON. Without result, the entry is handed to AjaxParseAttribute as _SHAREDATA,
                // and whatever that plugin leaves in TempleteKey is returned as is.
                string objkey = context["obj"]+string.Empty;
                if(context.Contains("result")){
                        if(context.Contains(objkey)){
                         return Ralvinex.Core.StringFactory.ConvertJson(context[objkey]);
                    }
                    }
                    else{
                       if(context.Contains(objkey)){
                            BeforehandCommonAttribute ajaxParse = new AjaxParseAttribute();
                            context["_SHAREDATA"] = context[objkey];
                            ajaxParse.Beforehand(context);
                            return context["TempleteKey"];
                       }
                    }
                    
                }
            

            // Reached whenever no branch returned, for example with a two-part key or an obj entry
            // missing from the context.
            return string.Empty;
        }


        /// <summary>
        /// 系统文件
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [MyRoleCheck("admin", 0, "权限不足"), Data(1)]
        public virtual IDictionary GetSystemDirectory(IDictionary context)
        {

            string id = context["id"] + string.Empty;
            string t = context["t"]+string.Empty;
            bool resolveId = true;
            // A type with no id maps to a site folder: "dal" to ~/config, "controller" to
            // ~/App_Code, anything else to ~/ plus t. These are already physical paths, so no
            // decryption follows.
            if (!string.IsNullOrEmpty(t) && string.IsNullOrEmpty(id))
            {
                switch (t)
                {
                    case "dal":
                        id = HttpContext.Current.Server.MapPath("~/config");
                        resolveId = false;
                        break;
                    case "controller":
                        id = HttpContext.Current.Server.MapPath("~/App_Code");
                        resolveId = false;
                        break;
                    default:
                        id = HttpContext.Current.Server.MapPath("~/" + t);
                        resolveId = false;
                        break;

                }


            }
            // Without t, an empty id means the template root. A non-empty id must be a code
            // produced by ViewUtility.GetDESEPath in the current process.
            if (resolveId)
            {
                if (string.IsNullOrEmpty(id))
                    id = Const.TemplatePath;
                else
                    id = ViewUtility.GetDESDPath(id);

            }

            // IDictionary.Add throws ArgumentException if dirlist or filelist is already in the
            // context, so these keys must not be set earlier.
            context.Add("dirlist", FileOpt.AllDirectory(id));
            context.Add("filelist", FileOpt.AllDirectoryFiles(id));
            return context;
        }

        /// <summary>
        /// 系统数据表
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [MyRoleCheck("admin", 0, "权限不足"), Data(1)]
        public virtual object GetSystemTables(IDictionary context)
        {
            // Reads the relation dictionary of the Jobmate database and serializes only its table
            // section, found under DBDictionary.TableKey.
            IDictionary relation = DBDictionary.GetRelationDictionary("Jobmate");
            return Ralvinex.Core.StringFactory.ConvertJson(relation[DBDictionary.TableKey]);
        }

        /// <summary>
        /// 系插入模块所需SQL脚本
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [MyRoleCheck("admin", 0, "权限不足"), Get(Key = "Jobmate.Admin_Module.ModuleItem"), Data(1)]
        public virtual object GetSystemModules(IDictionary context)
        {
            // Without an ID there is nothing to script, and an empty string is returned.
            if (context.Contains("ID"))
            {
                // ModuleItem maps section names such as Module or Actions to lists of row
                // dictionaries. Each section below becomes a commented block of INSERTs into its
                // admin table, in this fixed order.
                IDictionary moduleItem = (IDictionary)context["ModuleItem"];
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append("--请复制创建插件数据表格的sql代码\r\n\r\n--以下是插入模块插件相关的功能项\r\n");
                sb.Append("\r\n--1模块\r\n");
                appendInsertSql(sb, moduleItem, "Module", "Admin_Module");
                sb.Append("\r\n--2模块相关行为url\r\n");
                appendInsertSql(sb, moduleItem, "ModuleToActions", "Admin_ModuleToAction");
                sb.Append("\r\n--3模块处理行为\r\n");
                appendInsertSql(sb, moduleItem, "Actions", "Admin_Actions");
                sb.Append("\r\n--4模块处理行为插件\r\n");
                appendInsertSql(sb, moduleItem, "ActionPlugins", "Admin_ActionPlugins");
                sb.Append("\r\n--5模块字段行为\r\n");
                appendInsertSql(sb, moduleItem, "ActionURL", "Admin_ActionURL");
                sb.Append("\r\n--6模块行为引用\r\n");
                appendInsertSql(sb, moduleItem, "FormFieldActions", "Admin_FormFieldActions");
                sb.Append("\r\n--7动态表单权限\r\n");
                appendInsertSql(sb, moduleItem, "FieldLimits", "Admin_FieldLimits");
                sb.Append("\r\n--8行为功能\r\n");
                appendInsertSql(sb, moduleItem, "ActionForms", "Admin_ActionForms");
                sb.Append("\r\n--9.标签\r\n");
                appendInsertSql(sb, moduleItem, "Tags", "Admin_Tags");
                sb.Append("\r\n--10.1表单字段\r\n");
                appendInsertSql(sb, moduleItem, "FormFields", "Admin_FormFields");
                 sb.Append("\r\n--10.2搜索字段\r\n");
                appendInsertSql(sb, moduleItem, "SearchFields", "Admin_SearchFields");
                sb.Append("\r\n--10.3限制字段\r\n");
                appendInsertSql(sb, moduleItem, "LimitRecords", "Admin_LimitRecords");
                sb.Append("\r\n--10.4排序字段\r\n");
                appendInsertSql(sb, moduleItem, "OrderRecords", "Admin_OrderRecords");
                sb.Append("\r\n--10.5列表字段\r\n");
                appendInsertSql(sb, moduleItem, "ListFields", "Admin_ListFields");
                sb.Append("\r\n--分配给管理员权限\r\n");
                // Grants the module to a fixed power id by deleting any existing allotment row
                // before inserting one, so running the script twice leaves a single row.
                sb.Append(@"delete from Admin_PowerAllot where AdminPowerId='d461c842-cef5-42a1-bc64-9d9800fe751f' and ModuleID='");
                sb.Append(context["ID"]);
                sb.Append("'\r\n");
                sb.Append(@"insert into Admin_PowerAllot values('d461c842-cef5-42a1-bc64-9d9800fe751f','");
                sb.Append(context["ID"]);
                sb.Append("')\r\n");
                string str = sb.ToString();
                // Every occurrence of the module ID in the whole script, row values included, is
                // swapped for one new comb GUID. The script therefore installs the module under a
                // fresh id while all references inside it stay consistent.
                return str.Replace(context["ID"].ToString(), Ralvinex.Core.StringFactory.GenerateComb().ToString());
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Appends one INSERT per row of moduleItem[key] into table. A missing key or an empty list
        /// appends nothing, and a value that is not an IList&lt;IDictionary&gt; makes the cast
        /// throw.
        /// </summary>
        private void appendInsertSql(System.Text.StringBuilder sb, IDictionary moduleItem, string key, string table)
        {
            if (moduleItem.Contains(key))
            {
                bool needComma = false;
                IList<IDictionary> value = (IList<IDictionary>)moduleItem[key];
                if (value.Count > 0)
                {
                    foreach (IDictionary item in value)
                    {
                        sb.Append("insert into ");
                        sb.Append(table);
                        sb.Append("(");
                        needComma = false;
                        // Column names follow the row's enumeration order and skip indexID. The
                        // values loop below walks the same unmodified dictionary, so names and
                        // values line up.
                        foreach (System.Collections.DictionaryEntry column in item)
                        {
                            if (column.Key.ToString() != "indexID")
                            {
                                if (needComma)
                                    sb.Append(",");
                                sb.Append(column.Key);
                                needComma = true;
                            }
                        }
                        sb.Append(@")values(");
                        needComma = false;
                       
                        foreach (System.Collections.DictionaryEntry column in item)
                        {
                            if (column.Key.ToString() != "indexID")
                            {
                                if (needComma)
                                    sb.Append(",");
                                // Non-null values are quoted with single quotes doubled, so
                                // numbers become strings too; null becomes the literal null.
                                // Example: the row {Name: O'K, Sort: 1} gives insert into
                                // T(Name,Sort)values('O''K','1').
                                if (column.Value != null)
                                {
                                    sb.Append("'");  
                                    string text=(column.Value)+string.Empty;
                                    sb.Append(text.Replace("'", "''"));   
                                    sb.Append("'");
                                }
                                else
                                    sb.Append("null");
                                needComma = true;
                            }
                        }
                        sb.Append(")\r\n");
                    }
                }
            }
        }
    }
}
