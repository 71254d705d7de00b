/*
 * Helper calls and pages for user profiles. GetEmployeeMaxNO reads the highest employee number
 * through the "EmployeeMaxNO" statement, MD5 hashes the request's Pwd value, and UserNotReady
 * negates UserReady after the "UserReady" row is loaded. UserLogs and UserProfile return contexts
 * filled by their paging and Get plugins, and UploadImageAction delegates unchanged.
 */
using System.Diagnostics.CodeAnalysis;

namespace Selberix.Controllers.integration
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using log4net;
	using Ralvinex.DALService.Map;
	using Selberix.Controllers.Abstract;
	
	/// <summary>
	/// User.
	/// </summary>
	public partial class User : ControllerProperty
	{
		
		/// <summary>
		/// GetEmployeeMaxNO.
		/// </summary>
		/// <param name="context">context</param>
		/// <returns>object</returns>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		[SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.Web.HttpContext.Current.Request.Item(System.String)")]
		public object GetEmployeeMaxNO(IDictionary context)
		{
			var map = Map.GetMap ("Jobmate.Admin_Employee");
			var row = map.Get ("EmployeeMaxNO",context);
			// 1000000 is returned when the statement yields no row. With a row, MaxNO is converted
			// to int, for example "1000042" becomes 1000042, and a null MaxNO becomes 0.
			int maxEmployeeNO = 1000000;
			if (null != row)
			{
				maxEmployeeNO = Convert.ToInt32(row["MaxNO"]);
			}
			return maxEmployeeNO;
		}

		/// <summary>
		/// MD5.
		/// </summary>
		/// <param name="context">context</param>
		/// <returns>object</returns>
		[SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.Web.HttpContext.Current.Request.Item(System.String)")]
		public object MD5(IDictionary context)
		{
			// HttpRequest's indexer searches the query string, form, cookies and server variables
			// in turn, so Pwd may come from any of them.
			return Ralvinex.Core.StringFactory.TMd5(System.Web.HttpContext.Current.Request["Pwd"]);
		}
		
		/// <summary>
		/// UserNotReady.
		/// </summary>
		/// <param name="context">context</param>
		/// <returns>object</returns>
		[Ralvinex.View.Plugins.QueryData, Ralvinex.View.Plugins.Get(StatementID = "UserReady")]
		public object UserNotReady(IDictionary context)
		{
			// Returns the negation of UserReady for the same context, boxed as object.
			return !UserReady(context);
		}

		/// <summary>
		/// User Logs.
		/// </summary>
		/// <param name="context">context</param>
		/// <returns>object</returns>
		[Ralvinex.View.Plugins.QueryData, Ralvinex.View.Plugins.TryLogin, Ralvinex.View.Plugins.Pagination(StatementID = "UserLogs")]
		public virtual IDictionary UserLogs(IDictionary context)
		{
			// Rows are paged through the "UserLogs" statement; the method only returns the filled
			// context.
			return context;
		}

		/// <summary>
		/// User Profile.
		/// </summary>
		/// <param name="context">context</param>
		/// <returns>object</returns>
		[Ralvinex.View.Plugins.TryLogin, Ralvinex.View.Plugins.Get(StatementID = "UserProfile")]
		public virtual IDictionary UserProfile(IDictionary context)
		{
			return context;
		}

		/// <summary>
		/// UploadImageAction.
		/// </summary>
		/// <param name="context">context</param>
		/// <returns>object</returns>
		public virtual object UploadImageAction(IDictionary context)
		{
			// Delegates to the base upload with no attributes added.
			return base.UploadImageAction(context);
		}
       
	}
}
