/*
 * Controller for integral rule management on the Jobmate.IntegralRules map. Every action forwards
 * unchanged to ControllerProperty, and only the cache-clearing hook is specialized.
 */
using System.Collections;
using System.Collections.Generic;
using Selberix.Controllers.Abstract;
using Selberix.Controllers.Plugins;

namespace Selberix.Controllers.integration
{
	public class Integral : Selberix.Controllers.Abstract.ControllerProperty
	{

		/// <summary>
		/// Names the map this controller works on; the methods below pass straight through to the
		/// base implementations.
		/// </summary>
		public override string Mapping
		{
			get
			{
				return "Jobmate.IntegralRules";
			}
		}
		#region "积分规则管理"

		public virtual IDictionary ManageList(IDictionary context)
		{
			return base.ManageList(context);
		}

		public virtual IDictionary New(IDictionary context)
		{
			return base.New(context);
		}
		public virtual object NewAction(IDictionary context)
		{
			return base.NewAction(context);
		}


		public virtual object NewLongAction(IDictionary context)
		{
			return base.NewLongAction(context);
		}

		public virtual IDictionary Edit(IDictionary context)
		{
			return base.Edit(context);
		}

		public virtual object EditAction(IDictionary context)
		{
			return base.EditAction(context);
		}

		public virtual object DeleteAction(IDictionary context)
		{
			return base.DeleteAction(context);
		}

		public virtual IDictionary CommonManageList(IDictionary context)
		{
			return base.CommonManageList(context);
		}

		/// <summary>
		/// 清除积分插件缓存的规则
		/// </summary>
		protected override void clearCache(IDictionary context)
		{
			// Hands IntegralPlugin.CacheKey to the base two-argument overload, so the cache entry
			// cleared is the one stored under the integral plugin's key.
			clearCache(context, Plugins.Integral.IntegralPlugin.CacheKey);
		}
		#endregion
	}
}
