/*
 * Sets up paging for post records by running a PaginationAttribute with a fixed statement key and
 * page key on the context dictionary.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Ralvinex.View.Plugins;

namespace Selberix.Controllers.Plugins.Post
{
    [Serializable]
    public class PostPaginationPlugin : ProceedPlugin
    {
        public override void Proceed(IDictionary myContext)
        {
            PaginationAttribute pagination = new PaginationAttribute();
            pagination.Key = "Jobmate.Posts.Post";
            pagination.PageKey = "PostPage";
            pagination.Beforehand(myContext);
        }
    }
}
