/*
 * Serves the "Jobmate.Admin_SearchFields" mapping by passing an IDictionary context through
 * attribute-driven steps and base controller methods. The New and Edit screens put the "Jobmate"
 * relation dictionary into the context under "Tables". They then run the matching base step, and
 * finally load form-field options through a SelectAttribute. GetTableFields reads one table's
 * field list from that same dictionary and renders it through AjaxParseAttribute. The remaining
 * actions delegate to the base class, apart from ChooseShareAction, which returns the "my_state"
 * entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Ralvinex.View.Plugins;
using Ralvinex.DALService.Map;
using Selberix.Controllers.Plugins;
using Selberix.Controllers.Plugins.Class;

namespace Selberix.Controllers.integration
{
    [Serializable()]
    public class SearchField : Selberix.Controllers.Abstract.ControllerProperty
    {
        /// <summary>
        /// Names the data mapping the base controller works against for every inherited list, new,
        /// edit and delete step.
        /// </summary>
        public override string Mapping
        {
            get
            {
                return "Jobmate.Admin_SearchFields";
            }
        }

        [UserCachePlugin]
        protected override void clearCache(IDictionary context)
        {

        }
        /// <summary>
        /// 分享选择控制器-默认
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [ClassPlugin]
        [Pagination]
        [QueryData]
        [MyRoleCheck]
        [MyLogin]
        public virtual IDictionary ChooseShare(IDictionary context)
        {
            // Returns the same context it received, so the view gets whatever the applied
            // attributes put into it.
            return context;
        }
        /// <summary>
        /// 分享选择控制器-Action
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [Insert]
        [Data]
        [BreakRomoteURL]
        [MyRoleCheck]
        [UserLogger]
        public virtual object ChooseShareAction(IDictionary context)
        {
            // Returns only the "my_state" entry rather than the whole context.
            return context["my_state"];
        }

        #region 搜索项目管理

        //-------------------------搜索项目管理-----------------------
        /// <summary>
        /// 无ajax菜单选择菜单
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public virtual IDictionary ManageList(IDictionary context)
        {
            return base.ManageList(context);
        }
        /// <summary>
        /// 无ajax
        /// 新建界面
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [ClassPlugin]
        public virtual IDictionary New(IDictionary context)
        {
            // "Tables" is set before base.New, so the view gets the table dictionary together with
            // whatever the base step adds.
            context["Tables"] = DBDictionary.GetRelationDictionary("Jobmate");

            base.New(context);

            // Runs after base.New, so the options for the module form fields are added to a
            // context the base step has already filled.
            new SelectAttribute()
            {
                Key = "Jobmate.Admin_FormFields.ModuleFormFields"
            }.Beforehand(context);

            return context;
        }
        /// <summary>
        /// AJAX获取表名相关字段（无ajax）
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [QueryData]
        public virtual object GetTableFields(IDictionary context)
        {
            if (context.Contains("Table"))
            {
                IDictionary tables = DBDictionary.GetRelationDictionary("Jobmate");
                // The lookup key is the table name followed by DBDictionary.FIELDS, so table
                // "Orders" gives "Orders" + FIELDS.
                string key = context["Table"] + DBDictionary.FIELDS;
                if (tables.Contains(key))
                {
                    context["Fields"] = tables[key];

                    new AjaxParseAttribute().Beforehand(context);

                    // Returns the "TempleteKey" entry once the AJAX parse step has run on the
                    // context holding "Fields".
                    return context["TempleteKey"];
                }
            }
            // A missing "Table" entry or an unknown table both give an empty string.
            return string.Empty;
        }
        /// <summary>
        /// 无ajax新建动作
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [Filter]
        public virtual object NewAction(IDictionary context)
        {
            // NewAction, EditAction and DeleteAction add nothing to the base behaviour beyond the
            // attributes placed on them.
            return base.NewAction(context);
        }
        /// <summary>
        /// 无ajax编辑界面
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [ClassPlugin]
        public virtual IDictionary Edit(IDictionary context)
        {
            // Follows the same order as New: set the tables, run the base step, then load the
            // form-field options.
            context["Tables"] = DBDictionary.GetRelationDictionary("Jobmate");

            base.Edit(context);

            new SelectAttribute()
            {
                Key = "Jobmate.Admin_FormFields.ModuleFormFields"
            }.Beforehand(context);

            return context;
        }
        /// <summary>
        /// 无ajax编辑动作
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [Filter]
        public virtual object EditAction(IDictionary context)
        {
            return base.EditAction(context);
        }
        /// <summary>
        /// Ajax删除界面（无ajax）
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public virtual object DeleteAction(IDictionary context)
        {
            return base.DeleteAction(context);
        }
        #endregion
    }
}
