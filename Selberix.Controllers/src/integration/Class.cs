/*
 * Serves the management pages and actions for class records, as a controller deriving from
 * ControllerProperty. Most methods pass the request context to a base-class method or return it as
 * is, and the attributes on each method supply the rest. Mapping is the shared cache-key root.
 * NewAction clears cached data under that root after a create, so the next tree request rebuilds
 * it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Selberix.Controllers.Abstract;
using Selberix.Controllers.Plugins;
using Selberix.Controllers.Plugins.Class;
using Ralvinex.View.Plugins;

namespace Selberix.Controllers.integration
{
    public class Class : ControllerProperty
    {
        /// <summary>
        /// Every cache key removed in clearCache starts with this value, so changing it changes
        /// which cached entries a create will drop.
        /// </summary>
        public override string Mapping
        {
            get
            {
                return "Jobmate.Classes";
            }
        }

        //清除指定的缓存信息
        protected override void clearCache(IDictionary context)
        {
            // One attribute instance serves both keys below: set Key, then call Beforehand, and
            // set Key again before the second call.
            ClearCacheAttribute cc = new ClearCacheAttribute();
            // String concatenation turns a null value into an empty string, so a context without
            // AppID yields the bare Mapping key. With AppID 5 the key is "Jobmate.Classes5".
            cc.Key = Mapping + context["AppID"];
            cc.Beforehand(context);            
            // The key is built the same way from PostType. With PostType 2 it is
            // "Jobmate.Classes2".
            cc.Key = Mapping + context["PostType"];
            cc.Beforehand(context);
            // ClassPlugin keys its trees as Mapping alone (PostType 0), Mapping+PostType,
            // Mapping+AppID+PostType or Mapping+userid+PostType: drop every one of them.
            Ralvinex.View.ViewUtility.ClearCacheByPrefix(Mapping);
        }

        /// <summary>
        /// 类型管理列表
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [Compiled]
        [ClassTreePlugin]
        public virtual IDictionary ManageList(IDictionary context)
        {
            // The list page reuses base.New rather than a separate list method. It differs from
            // the New page only through its attributes.
            return base.New(context);
        }

        /// <summary>
        /// 类型新建页面
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [ClassTreePlugin]
        public virtual IDictionary New(IDictionary context)
        {
            return base.New(context);
        }

        /// <summary>
        /// 类型新建提交结果处理
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [MyRoleCheckAttribute]
        [LongID]
        [Insert(LogOperationType.ADD, LogModuleName.INTEGERATION_MANAGEMENT, LogOperationObj.CLASS)]
        [UserLogger]
        [GetPinyin()]
        [BreakRomoteURL()]
        [Data]
        public virtual Object NewAction(IDictionary context)
        {
            // The cache is cleared before the result is returned, so a class tree cached under
            // Mapping is not served after the insert.
            clearCache(context);
            // The body never sets my_state. The returned value is whatever was stored under that
            // key in context before the body ran.
            return context["my_state"];
        }

        [ClassTreePlugin]
        public virtual IDictionary Edit(IDictionary context)
        {
            // Edit, EditAction, DeleteAction and UploadImageAction pass the context straight to
            // the base class. They differ only in the attributes placed on them.
            return base.Edit(context);
        }

        [GetPinyin]
        public virtual Object EditAction(IDictionary context)
        {
            return base.EditAction(context);
        }

        public virtual Object DeleteAction(IDictionary context)
        {
            return base.DeleteAction(context);
        }

        /// <summary>
        /// 类型上移
        /// </summary>
        [MyRoleCheckAttribute]
        [QueryData]
        [Update(LogOperationType.UPDATE, LogModuleName.INTEGERATION_MANAGEMENT, LogOperationObj.CLASS)]
        [BreakRomoteURL()]
        public virtual Object ClassUpAction(IDictionary context)
        {
            // The body only reads my_state. The move-up and move-down actions below have identical
            // bodies and differ only in name, so the routing that picks each one is what tells
            // them apart.
            return context["my_state"];
        }

        /// <summary>
        /// 类型下移
        /// </summary>
        [MyRoleCheckAttribute]
        [QueryData]
        [Update(LogOperationType.UPDATE, LogModuleName.INTEGERATION_MANAGEMENT, LogOperationObj.CLASS)]
        [BreakRomoteURL()]
        public virtual Object ClassDownAction(IDictionary context)
        {
            return context["my_state"];
        }

        /// <summary>
        /// 上传图片处理
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public virtual Object UploadImageAction(IDictionary context)
        {
            return base.UploadImageAction(context);
        }

        //-----------------------后台管理-------------------------

        /// <summary>
        /// 学习类型列表
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [Compiled]
        [CommonClassTreePlugin]
        public virtual IDictionary CommonManageList(IDictionary context)
        {
            // Like ManageList, the list page reuses the base CommonNew method, and its attributes
            // set it apart from the CommonNew page.
            return base.CommonNew(context);
        }

        /// <summary>
        /// 学习类型新建和修改页面
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [CommonClassTreePlugin]
        public virtual IDictionary CommonNew(IDictionary context)
        {
            return base.CommonNew(context);
        }

        /// <summary>
        /// 学习类型新建操作
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [QueryData]
        public virtual Object CommonNewAction(IDictionary context)
        {
            // Creation goes through the inherited CommonNewLongNotSessionAction rather than
            // base.CommonNewAction.
            return CommonNewLongNotSessionAction(context);
        }

        /// <summary>
        /// 学习类型编辑页面
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [CommonClassTreePlugin]
        public virtual IDictionary CommonEdit(IDictionary context)
        {
            return base.CommonEdit(context);
        }

        /// <summary>
        /// 学习类型编辑操作
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public virtual Object CommonEditAction(IDictionary context)
        {
            return base.CommonEditAction(context);
        }

        /// <summary>
        /// 学习类型删除操作
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public virtual Object CommonDeleteAction(IDictionary context)
        {
            return base.CommonDeleteAction(context);
        }

        /// <summary>
        /// 学习类型上移
        /// </summary>
        [MyRoleCheckAttribute]
        [QueryData]
        [Update(LogOperationType.UPDATE, LogModuleName.INTEGERATION_MANAGEMENT, LogOperationObj.CLASS)]
        [BreakRomoteURL()]
        public virtual Object CommonClassUpAction(IDictionary context)
        {
            return context["my_state"];
        }

        /// <summary>
        /// 学习类型下移
        /// </summary>
        [MyRoleCheckAttribute]
        [QueryData]
        [Update(LogOperationType.UPDATE, LogModuleName.INTEGERATION_MANAGEMENT, LogOperationObj.CLASS)]
        [BreakRomoteURL()]
        public virtual Object CommonClassDownAction(IDictionary context)
        {
            return context["my_state"];
        }

        /// <summary>
        /// 类型选择
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [Compiled]
        [QueryData()]
        [MyLogin()]
        [ClassTreePlugin]
        public virtual IDictionary SelectClass(IDictionary context)
        {
            // The context is returned unchanged, so the selection page gets only what its
            // attributes add to it.
            return context;
        }

        /// <summary>
        /// 类型下拉树选择
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [QueryData]
        [ClassTreePlugin]
        public virtual IDictionary SelectTreeValue(IDictionary context)
        {
            // The dropdown tree uses the same base.New call as the New page, and its attributes
            // set it apart.
            return base.New(context);
        }
    }
}
