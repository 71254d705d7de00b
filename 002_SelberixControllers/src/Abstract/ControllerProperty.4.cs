using System.Collections.Generic;
using System.Web;
using Ralvinex.View;
using Ralvinex.Core;
using Ralvinex.View.Plugins;
using System.Collections;
using Ralvinex.DBAccess;
using log4net;
using Selberix.Services.Abstract;
using Selberix.Models.Modules;
using PostSharp.Laos;

namespace Selberix.Controllers.Abstract
{
    /// <summary>
    /// 组合属性
    /// </summary>
    public abstract partial class ControllerProperty
    {
        //保存数据
        [HasSession]
        protected object CommonNewLongAction(IDictionary context)
        {
            // Same insert as CommonNewAction but without PostInterval, so repeat posts are not
            // throttled; ValidateKey "code" still checks for duplicates on the code field.
            InsertAttribute onlyInsert = new InsertAttribute()
            {
                Key = Mapping,
                ValidateKey = "code",
                StatementID = "Common"
            };
            onlyInsert.Beforehand(context);
            // The result is whatever the insert left in the context under "my_state"; callers get
            // null if nothing was stored there.
            return context["my_state"];
        }


        //清除数据
        protected virtual void clearCache(IDictionary context)
        {
            // Clears the application-wide cache entry keyed by Mapping, affecting every user.
            new AppCachePlugin { CacheKey = Mapping }.ClearCacheKey(context);
        }

        //清除数据
        protected virtual void clearCache(IDictionary context, string cacheKey)
        {
            new ClearCacheAttribute { Key = cacheKey }.Beforehand(context);
        }

        /// <summary>
        /// 清楚当前登愿者的缓冲
        /// </summary>
        /// <param name="context"></param>
        protected virtual void clearLoginMemberCache(IDictionary context)
        {
            // Clears only the current user's cached entry for Mapping.
            new UserCachePlugin { CacheKey = Mapping }.ClearCacheKey(context);
        }

        //保存数据
        [HasSession]
        protected object CommonNewAction(IDictionary context)
        {
            // PostInterval 30 turns on throttling of repeat posts for this action only.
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
        protected object UploadImageWidthAction(IDictionary context, int width)
        {
            ImageUploadAttribute imageUpload = new ImageUploadAttribute();
            imageUpload.Beforehand(context);
            imageUpload.Width = width;
            FileInsertAttribute insert = new FileInsertAttribute();//调用插入方法
            // Runs after the upload and shares its context.
            insert.Beforehand(context);
            return context["my_state"];

        }
        #endregion
    }
}
