/*
 * Partial controller actions for the redirect module: Redirect builds a YunQieMiAdapter from the
 * request context and returns its ContextFull, while AuthList and AuthExport return context
 * unchanged, leaving their work to the attached attributes.
 */
using System.Collections;
using System.Collections.Generic;
using Selberix.Controllers.Abstract;
using Selberix.Controllers.utils;
using Ralvinex.View.Plugins;
using Selberix.Controllers.Plugins;

namespace Selberix.Controllers.integration
{
	public partial class Module : ControllerProperty
	{
		#region  跳转对接模块 

		[UserCachePlugin]
		[MyLogin]
		[MyRoleCheck]
		[QueryData]
		public virtual IDictionary Redirect(IDictionary context)
		{

			YunQieMiAdapter service = new YunQieMiAdapter(context);
			Service.Set(service.CryptoFlag);
			// UserName is copied into context only when Flag<string>.NotEmpty accepts it.
			if (Flag<string>.NotEmpty(service.UserName))
			{
				Service.Set(context, "UserName", service.UserName);
			}
			return service.ContextFull;
		}

		[MyLogin]
		[TemplateFolder]
		[InitPageHidden(ModelName = "run")]
		[AuthorizePlugin]
		[MyRoleCheck]
		[QueryData]
		public virtual IDictionary AuthList(IDictionary context)
		{
			return context;
		}

		[MyLogin]
		[AuthorizePlugin]
		[MyRoleCheck]
		[QueryData]
		[TemplateFolder]
		public virtual IDictionary AuthExport(IDictionary context)
		{
			return context;
		}
		#endregion
	}
}
