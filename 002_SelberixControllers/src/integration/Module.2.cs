using System.Collections;
using System.Collections.Generic;
using Selberix.Controllers.Abstract;
using Selberix.Controllers.utils;
using Ralvinex.Model.Entity;
using Ralvinex.Model.Views.Helper;
using Ralvinex.ScheduleService;
using Selberix.Controllers.Aop;
using Ralvinex.Security;

namespace Selberix.Controllers.integration
{
	public partial class Module : ControllerProperty
	{
		#region  跳转对接模块 

		/// <summary>
		/// Builds the adapter from the incoming context and returns its ContextFull, so the caller
		/// gets the adapter's context rather than the one passed in.
		/// </summary>
		public virtual IDictionary Redirect(IDictionary context)
		{

			YunQieMiAdapter service = new YunQieMiAdapter(context);
			Service.Set(service.CryptoFlag);
			// UserName is stored in the context only when the adapter supplies a non-empty value.
			if (Flag<string>.NotEmpty(service.UserName))
			{
				Service.Set(context, "UserName", service.UserName);
			}
			context = service.ContextFull;
			return context;
		}

		/// <summary>
		/// Returns the context unchanged.
		/// </summary>
		public virtual IDictionary AuthList(IDictionary context)
		{
			return context;
		}

		public virtual IDictionary AuthExport(IDictionary context)
		{
			return context;
		}
		#endregion
	}
}
