/*
 * Exposes list, form, create, edit, delete, image-upload and validation-script endpoints for the
 * "Jobmate.AD" mapping, mostly passing the request context through to the base controller. Create,
 * edit and delete each clear an app-cache entry before handing off to the base action.
 */
using System.Collections;
using System.Collections.Generic;
using Ralvinex.View.Plugins;
using Selberix.Controllers.Plugins;

namespace Selberix.Controllers.integration {
    public class AD : Abstract.ControllerProperty
    {
        /// <summary>
        /// Removes the app-cache entry whose key is the same string that Mapping returns.
        /// </summary>
        protected override void clearCache(System.Collections.IDictionary context)
        {
            new AppCachePlugin() { CacheKey = "Jobmate.AD" }.ClearCacheKey(context);
        }

        public override string Mapping
        {
            get { return @"Jobmate.AD"; }
        }
        
        
        /// <summary>
        /// Passes the context straight to the base list handling.
        /// </summary>
        public virtual System.Collections.IDictionary ManageList(System.Collections.IDictionary context)
        {
            return base.ManageList(context);
        }

        /// <summary>
        /// Returns the context unchanged; any work is left to the attributes.
        /// </summary>
        [Get]
        [MyRoleCheck]
        [MyLogin]
        [QueryData]
        public virtual System.Collections.IDictionary New(System.Collections.IDictionary context)
        {
            return context;
        }

        [Get]
        [MyRoleCheck]
        [MyLogin]
        [QueryData]
        public virtual System.Collections.IDictionary Edit(System.Collections.IDictionary context)
        {
            return context;
        }

        [Filter]
        public virtual object NewAction(System.Collections.IDictionary context) {
            // The cache is cleared before the insert runs, so it is already gone even if the
            // insert throws.
            clearCache(context);
            return NewLongAction(context);
        }

        [Filter]
        public virtual object EditAction(System.Collections.IDictionary context) {
            clearCache(context);
            return base.EditAction(context);
        }

        /// <summary>
        /// Unlike the create and edit actions, this one carries no Filter attribute.
        /// </summary>
        public virtual object DeleteAction(System.Collections.IDictionary context) {
            clearCache(context);
            return base.DeleteAction(context);
        }

        /// <summary>
        /// 上传图片
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public virtual object UploadImageAction(System.Collections.IDictionary context)
        {
            return base.UploadImageAction(context);
        }

        /// <summary>
        /// 获取用于验证表单的JS
        /// </summary>
        /// <returns></returns>
        [MyLogin]
        [QueryData]
        public virtual IDictionary GetJs(IDictionary context)
        {
            // Returns the received context unchanged.
            return context;
        }



    }
}
