/*
 * Provides shared save, cache-clear and image-upload actions, each of which builds a plugin
 * object, configures it and runs it against the request's context dictionary. That dictionary is
 * the only state the steps share: the save and upload actions pass it to each Beforehand hook and
 * then return whatever was left under "my_state". The two save actions differ only in the LongID
 * versus GUID attribute and in the PostInterval set on the GUID variant.
 */
using System.Collections.Generic;
using System.Web;
using Ralvinex.View.Plugins;
using System.Collections;
using log4net;
using Selberix.Controllers.Plugins;

namespace Selberix.Controllers.Abstract
{
    /// <summary>
    /// 组合属性
    /// </summary>
    public abstract partial class ControllerProperty
    {
        //保存数据
        [HasSession]
        [BreakRomoteURL()]//解开远程URL的Base64编码
        [LongID()]//使用LongID(10000000000~1000000000)
        [FormData()]//提供POST数据的支持
        [MyRoleCheck()]//系统角色验证验证
        [UserLogger()]//操作日志
        [UserRemind()]//动作提醒
        [IP()]//IP限制
        protected object CommonNewLongAction(IDictionary context)
        {
            InsertAttribute onlyInsert = new InsertAttribute()
            {
                Key = Mapping,
                ValidateKey = "code",
                StatementID = "Common"
            };
            // The insert gives back no result directly, so the read of "my_state" below must come
            // after this call.
            onlyInsert.Beforehand(context);
            return context["my_state"];
        }


        //清除数据
        protected virtual void clearCache(IDictionary context)
        {
            // Clears the app cache entry keyed by this controller's Mapping.
            new AppCachePlugin { CacheKey = Mapping }.ClearCacheKey(context);
        }

        //清除数据
        protected virtual void clearCache(IDictionary context, string cacheKey)
        {
            // Unlike the Mapping-based overload, this clears whatever key the caller passes.
            new ClearCacheAttribute { Key = cacheKey }.Beforehand(context);
        }

        /// <summary>
        /// 清楚当前登愿者的缓冲
        /// </summary>
        /// <param name="context"></param>
        protected virtual void clearLoginMemberCache(IDictionary context)
        {
            // Uses the same Mapping key as clearCache, but clears it through the user cache plugin
            // instead.
            new UserCachePlugin { CacheKey = Mapping }.ClearCacheKey(context);
        }

        //保存数据
        [HasSession]
        [BreakRomoteURL()]//解开远程URL的Base64编码
        [GUID()]//使用GUID的特性
        [FormData()]//请求类型为POST
        [MyRoleCheck()]//角色验证
        [UserLogger()]//操作日志
        [UserRemind()]//动作提醒
        [IP()]//IP限制
        protected object CommonNewAction(IDictionary context)
        {
            // PostInterval = 30 is the only insert setting that differs from CommonNewLongAction.
            InsertAttribute onlyInsert = new InsertAttribute()
            {
                Key = Mapping,
                PostInterval = 30,
                ValidateKey = "code",
                StatementID = "Common"
            };
            onlyInsert.Beforehand(context);
            return context["my_state"];
        }

        #region 图片上传相关

        //图片文件上传
        [MyRoleCheck()]//角色判断
        [UserLogger()]//操作日志
        [UserRemind()]//动作提醒
        protected object UploadImageWidthAction(IDictionary context, int width)
        {
            ImageUploadAttribute imageUpload = new ImageUploadAttribute();
            imageUpload.Width = width;
            // The upload hook runs first, so anything the later insert needs from it is already in
            // the context.
            imageUpload.Beforehand(context);
            FileInsertAttribute insert = new FileInsertAttribute();//调用插入方法
            insert.Beforehand(context);
            // Whichever hook last wrote "my_state" decides the returned value.
            return context["my_state"];

        }
        #endregion
    }
}
