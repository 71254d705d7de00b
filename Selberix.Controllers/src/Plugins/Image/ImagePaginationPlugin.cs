/*
 * Sets up paging for image records. It uses a PaginationAttribute with a fixed statement key and
 * page key, and can override the page size.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Ralvinex.View.Plugins;

namespace Selberix.Controllers.Plugins.Image
{
    [Serializable]
    public class ImagePaginationPlugin : ProceedPlugin
    {
        /// <summary>
        /// -1 means not configured, so the attribute keeps its own default size.
        /// </summary>
        private int size = -1;
        public int Size
        {
            get { return size; }
            set { size = value; }
        }

        public override void Proceed(IDictionary myContext)
        {
            PaginationAttribute pagination = new PaginationAttribute();
            // Any value from 0 up is passed on, including 0.
            if (Size > -1)
                pagination.Size = Size;
            pagination.Key = "Jobmate.Images.Image";
            pagination.PageKey = "ImagePage";
            pagination.Beforehand(myContext);
        }
    }
}
