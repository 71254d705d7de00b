/*
 * Sets up paging for viewer records by running a PaginationAttribute with a fixed statement key
 * and page key on the context dictionary.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Ralvinex.View.Plugins;

namespace Selberix.Controllers.Plugins.Viewer
{
    [Serializable]
    public class ViewerPaginationPlugin : ProceedPlugin
    {
        public override void Proceed(IDictionary myContext)
        {
            PaginationAttribute pagination = new PaginationAttribute();
            pagination.Key = "Jobmate.Viewers.Viewer";
            pagination.PageKey = "ViewerPage";
            pagination.Beforehand(myContext);
        }
    }
}
