/*
 * Company-site pages are defined as actions that take a context dictionary, and every body is
 * empty, so a request's behaviour rests entirely on the attributes placed on the class and on each
 * action. List actions carry a PaginationAttribute with a table key, and most have a detail action
 * whose GetAttribute uses the same key. Index alone returns the context it receives.
 */
using System;
using System.Collections;
using System.Web;
using log4net;
using Selberix.Controllers.Plugins;
using Selberix.Controllers.Plugins.Viewer;
using Ralvinex.View.Plugins;
using Selberix.Controllers.Plugins.Image;

namespace Selberix.Controllers.integration
{
    /// <summary>
    /// Every action except Index repeats these three class-level attributes on itself as well.
    /// </summary>
    [CompanyWebAttribute]
    [QueryDataAttribute]
    [MyLoginAttribute]
    public class Company
    {
        /// <summary>
        /// Returns the same dictionary it was given, unchanged, and carries no attributes of its
        /// own.
        /// </summary>
        public IDictionary Index(IDictionary context)
        {
            return context;
        }



        /// <summary>
        /// This pagination key matches the GetAttribute key on ProductDetail, so a rename must
        /// change both.
        /// </summary>
        [QueryDataAttribute]
        [MyLoginAttribute]
        [PaginationAttribute(Key = "Jobmate.Admin_T_Templates.Products")]
        [CompanyWebAttribute]
        public void ProductList (IDictionary context)
        {
        }

        /// <summary>
        /// This is the only action that also carries ImagePaginationPlugin and ViewerVistorPlugin.
        /// </summary>
        [GetAttribute(Key = "Jobmate.Admin_T_Templates.Products")]
        [QueryDataAttribute]
        [MyLoginAttribute]
        [ImagePaginationPlugin]
        [ViewerVistorPlugin]
        [CompanyWebAttribute]
        public void ProductDetail(IDictionary context)
        {

        }



        //关于我们
        [QueryDataAttribute]
        [MyLoginAttribute]
        [CompanyWebAttribute]
        public void About(IDictionary context)
        {
        }



        //新闻
        [ QueryDataAttribute]
        [MyLoginAttribute]
        [PaginationAttribute(Key = "Jobmate.Admin_T_Templates.News")]
        [CompanyWebAttribute]
        public void NewsList(IDictionary context)
        {
        }

        /// <summary>
        /// Uses the same key as the pagination on NewsList.
        /// </summary>
        [GetAttribute(Key = "Jobmate.Admin_T_Templates.News")]
        [QueryDataAttribute]
        [MyLoginAttribute]
        [CompanyWebAttribute]
        public void NewsDetail(IDictionary context)
        {
        }

        //买家供求
        [QueryDataAttribute]
        [MyLoginAttribute]
        [PaginationAttribute(Key = "Jobmate.Admin_T_Templates.Demands")]
        [CompanyWebAttribute]
        public void DemandList(IDictionary context)
        {

        }

        /// <summary>
        /// Uses the same key as the pagination on DemandList.
        /// </summary>
        [GetAttribute(Key = "Jobmate.Admin_T_Templates.Demands")]
        [QueryDataAttribute]
        [MyLoginAttribute]
        [CompanyWebAttribute]
        public void DemandDetail(IDictionary context)
        {
        }



        [QueryDataAttribute]
        [MyLoginAttribute]
        [PaginationAttribute(Key = "Jobmate.Admin_T_Templates.Topics")]
        [CompanyWebAttribute]
        public void Topics(IDictionary context)
        {
        }

        /// <summary>
        /// Pairs with Topics through the shared Topics key.
        /// </summary>
        [GetAttribute(Key = "Jobmate.Admin_T_Templates.Topics")]
        [QueryDataAttribute]
        [MyLoginAttribute]
        [CompanyWebAttribute]
        public void Topic(IDictionary context)
        {
        }
        /// <summary>
        /// This key has no GetAttribute counterpart in this class, so qualifications have a list
        /// action but no detail action.
        /// </summary>
        [QueryDataAttribute]
        [MyLoginAttribute]
        [PaginationAttribute(Key = "Jobmate.Admin_T_Templates.Qualifications")]
        [CompanyWebAttribute]
        public void QualificationList(IDictionary context)
        {
        }
        /// <summary>
        /// Like About, Credit, GuestBook and Contact carry only the three shared attributes, with
        /// no key.
        /// </summary>
        [QueryDataAttribute]
        [MyLoginAttribute]
        [CompanyWebAttribute]
        public void Credit(IDictionary context)
        {
        }

        [QueryDataAttribute]
        [MyLoginAttribute]
        [CompanyWebAttribute]
        public void GuestBook(IDictionary context)
        {
        }

		[QueryDataAttribute]
        [MyLoginAttribute]
		[CompanyWebAttribute]
		public void Contact(IDictionary context)
		{
		}

    }
}
