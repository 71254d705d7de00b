/*
 * Sets up paging for commend records by giving a new PaginationAttribute a fixed statement key and
 * page key, then running its Beforehand step on the request's context dictionary.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Ralvinex.View.Plugins;

namespace Selberix.Controllers.Plugins.Commend
{
    [Serializable]
    public class CommendPaginationPlugin : ProceedPlugin
    {
        public override void Proceed(IDictionary myContext)
        {
            PaginationAttribute pagination = new PaginationAttribute();
            pagination.Key = "Jobmate.Commends.Commend";
            pagination.PageKey = "CommendPage";
            pagination.Beforehand(myContext);
        }
    }
}
