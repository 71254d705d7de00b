/*
 * The action bodies only return the shared context dictionary or its "my_state" entry, so any
 * reading, inserting, cache clearing or checking tied to these actions has to come from the
 * attributes stacked on each method. The two Common actions return the whole dictionary, while the
 * two insert actions return a single status value.
 */
using Ralvinex.View.Plugins;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;
using Ralvinex;
using Selberix.Controllers.Plugins;

namespace Selberix.Controllers.Abstract
{
    public abstract partial class ControllerProperty
    {
        /// <summary>
        /// 加入data成功後，在清除相關快取，然後在context["my_state"]的值為OK
        /// </summary>
        /// <param name="context">即時資料集合，會自動公用並輸出成JSON</param>
        [BeforehandCommon(Key = "Mapping", StatementID = "Common_")]
        [ClearCache]
        [AfterwardCommon(ResultValue = "OK")]
        [QueryData()]
        [Selberix.Controllers.Plugins.MyLoginAttribute()]//使用加密验证
        protected IDictionary CommonNew_(IDictionary context)
        {
            // Returns the same dictionary instance it received, so whatever entries were placed in
            // it before this call reach the caller untouched by this body.
            return context;
        }
        /// <summary>
        /// 取得data，若data不存在則轉向
        /// </summary>
        /// <param name="context">即時資料集合，會自動公用並輸出成JSON</param>
        [Get(Key = "Mapping", NoExistRedirect = true, StatementID = "Common_")]
        [QueryData()]
        [Selberix.Controllers.Plugins.MyLoginAttribute()]//使用加密验证
        protected IDictionary CommonDetail_(IDictionary context)
        {
            // Nothing here checks whether the data exists; the body just hands the dictionary
            // back.
            return context;
        }
        /// <summary>
        /// 直接新增成功後，把context["my_state"]的值輸出
        /// </summary>
        /// <param name="context">即時資料集合，會自動公用並輸出成JSON</param>
        [Insert(Key = "Mapping"),
        BeforehandCommon,
        ClearCache,
        StatusValue("my_state")]
        [UserLogger()] //用户操作日志
        [UserRemind()]//动作提醒
        [GUID()]//使用GUID的特性
        [BreakRomoteURL()]//解开远程URL的Base64编码
        [FormData()]//请求类型为POST
        [MyRoleCheck()]//角色验证
        protected object NewAction(IDictionary context)
        {
            // Only the "my_state" value is returned, not the whole context; what a missing key
            // yields depends on the dictionary implementation passed in.
            return context["my_state"];
        }
        /// <summary>
        /// 長文章直接新增成功後，把context["my_state"]的值輸出
        /// </summary>
        /// <param name="context">即時資料集合，會自動公用並輸出成JSON</param>
        [Method(InlineMethod = true),
        Insert(Key = "Mapping"),
        BeforehandCommon,
        ClearCache,
        StatusValue("my_state")]
        [BreakRomoteURL()]//解开远程URL的Base64编码
        [LongID()]//使用LongID(10000000000~1000000000)
        [FormData()]//提供POST数据的支持
        [MyRoleCheck()]//系统角色验证验证
        [UserLogger()]//操作日志
        [UserRemind()]//动作提醒
        protected object NewLongAction(IDictionary context)
        {
            // Same body as NewAction; the two differ only in their attributes, such as LongID here
            // in place of GUID and the added Method(InlineMethod = true).
            return context["my_state"];
        }
    }
}
