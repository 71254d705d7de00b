/*
 * Tag controller bound to the Jobmate.Admin_Tags mapping. GetItems runs behind login, role and
 * query-data attributes; it picks a field or record map by the numeric type in the context and
 * stores the query result under list. The remaining actions expose the base ControllerProperty
 * behaviour as virtual methods of this class.
 */
using System.Collections;
using Ralvinex.DALService.Map;
using Selberix.Controllers.Plugins;
using Ralvinex.View.Plugins;
using Selberix.Controllers.Abstract;

namespace Selberix.Controllers.integration
{
    public class Tag : ControllerProperty
    {
        #region 对象关系映射
        override public string Mapping
        {
            get { return "Jobmate.Admin_Tags"; }
        }
        #endregion

        #region 获取记录集
        [MyLogin]
        [MyRoleCheck]
        [QueryData]
        public virtual IDictionary GetItems(IDictionary context)
        {
            string type = context["type"] + "";
            // Any other type, including a missing one (which becomes an empty string), leaves both
            // keys empty when GetMap is called.
            string mapKey = string.Empty, methodKey = string.Empty;
            // Types 1 to 5 select form fields, list fields, search fields, limit records and order
            // records; for example, type 3 runs ModuleSearchs on Jobmate.Admin_SearchFields.
            switch (type)
            {
                case "1": mapKey = "Jobmate.Admin_FormFields"; methodKey = "ModuleFormFields"; break;
                case "2": mapKey = "Jobmate.Admin_ListFields"; methodKey = "ModuleLists"; break;
                case "3": mapKey = "Jobmate.Admin_SearchFields"; methodKey = "ModuleSearchs"; break;
                case "4": mapKey = "Jobmate.Admin_LimitRecords"; methodKey = "ModuleLimits"; break;
                case "5": mapKey = "Jobmate.Admin_OrderRecords"; methodKey = "ModuleOrders"; break;
            }
            Map map = Map.GetMap(mapKey);
            context["list"] = map.Select(methodKey, context);
            // The same dictionary comes back with list added, so callers read the result from the
            // context they passed in.
            return context;
        }
        #endregion
        #region 对列表进行管理
        /// <summary>
        /// This and the following actions only forward the context to the base implementation and
        /// return its result unchanged.
        /// </summary>
        public virtual IDictionary ManageList(IDictionary context) { return base.ManageList(context); }
        #endregion

        #region 弹出新建页面
        public virtual IDictionary New(IDictionary context) { return base.New(context); }
        #endregion

        #region 弹出新建事件
        public virtual object NewAction(IDictionary context)
        {
            return base.NewAction(context);
        }
        #endregion

        #region 弹出编辑页面
        public virtual IDictionary Edit(IDictionary context) { return base.Edit(context); }
        #endregion

        #region 弹出编辑事件
        public virtual object EditAction(IDictionary context)
        {
            return base.EditAction(context);
        }
        #endregion

        #region 弹出删除事件
        public virtual object DeleteAction(IDictionary context)
        {
            return base.DeleteAction(context);
        }
        #endregion

    }
}
