using System.Collections;
using System.Collections.Generic;
using Ralvinex.View;
using Ralvinex.View.Interface;
using Ralvinex.View.Plugins;
using Selberix.Controllers.Plugins;
using Selberix.Controllers.Abstract;

/*
 *类名：Module
 *功能描述：权限模块
 */

namespace Selberix.Controllers.integration
{
    public partial class Module : ControllerProperty
    {
		[UserCachePlugin]
        [WholeCachePlugin]
		protected override IPlugin clearCache(IDictionary input)
        {
			return base.clearCache(input);
        }

		[MyLogin]
        [MyRoleCheck]
        [QueryData]
        public override IPlugin Package(IDictionary input)
		{
			return base.Package(input);
		}

		[MyLogin]
        [MyRoleCheck]
        [QueryData]
		[Ralvinex.View.Plugins.Select]
        public override IPlugin SetRole(IDictionary input)
		{
			return base.SetRole(input);
		}

		[Ralvinex.View.Plugins.Update]
		[Ralvinex.View.Plugins.Data]
		[MyRoleCheck]
        public override IPlugin SetRoleAction(IDictionary input)
		{
			return base.SetRoleAction(input);
		}

		[UserCachePlugin]
		[MyLogin]
        [MyRoleCheck]
        [QueryData]
		public override IPlugin Redirect(IDictionary input)
		{
			return base.Redirect(input);
		}

		[MyLogin]
        [TemplateFolder]
        [InitPageHidden(ModelName = "run")]
		[AuthorizePlugin]
        [MyRoleCheck]
        [QueryData]
        public override IPlugin AuthList(IDictionary input)
		{
			return base.AuthList(input);
		}

		[MyLogin]
        [AuthorizePlugin]
        [MyRoleCheck]
        [QueryData]
        [TemplateFolder]
        public override IPlugin AuthExport(IDictionary input)
		{
			return base.AuthExport(input);
		}

		[MyLogin]
		[AuthorizePlugin]
        [MyRoleCheck]
        [TemplateFolder]
        [QueryData]
        public override IPlugin AuthSelect(IDictionary input)
		{
			return base.AuthSelect(input);
		}

		[MyLogin]
        [AuthorizePlugin]
        [MyRoleCheck]
        [TemplateFolder]
        [QueryData]
        public override IPlugin AuthPrint(IDictionary input)
		{
			return base.AuthPrint(input);
		}

		[MyLogin]
		[TemplateFolder]
		[AuthorizePlugin]
        [MyRoleCheck]
        [QueryData]
		public override IPlugin AuthNew(IDictionary input)
		{
			return base.AuthNew(input);
		}

		[FormData]
		[UserLogger]
		[BreakRomoteURL]
		[IP("HTTP_X_FORWARDED_FOR", new string[]{"*"})]
        [AuthorizePlugin]
        [MyRoleCheck]
        public override IPlugin AuthNewAction(IDictionary input)
		{
			return base.AuthNewAction(input);
		}

		[MyLogin]
        [AuthorizePlugin]
        [MyRoleCheck]
        [QueryData]
        [TemplateFolder]
        public override IPlugin AuthEdit(IDictionary input)
		{
			return base.AuthEdit(input);
		}

		[FormData]
		[UserLogger]
		[BreakRomoteURL]
		[IP("HTTP_X_FORWARDED_FOR", new string[]{"*"})]
        [AuthorizePlugin]
        [MyRoleCheck]
         public override IPlugin AuthEditAction(IDictionary input)
		{
			return base.AuthEditAction(input);
		}

		[Ralvinex.View.Plugins.Data]
		[UserLogger]
		[IP("HTTP_X_FORWARDED_FOR", new string[]{"*"})]
		[AuthorizePlugin]
        [MyRoleCheck]
        public override IPlugin AuthOptAction(IDictionary input)
		{
			return base.AuthOptAction(input);
		}

		[MyLogin]
		[TemplateFolder]
		[AuthorizePlugin]
        [MyRoleCheck]
        [QueryData]
        public override IPlugin AuthMinDetail(IDictionary input)
		{
			return base.AuthMinDetail(input);
		}

		[TemplateFolder]
		[AuthorizePlugin]
        [MyLogin]
        [MyRoleCheck]
        [QueryData]
        public override IPlugin AuthDetail(IDictionary input)
		{
			return base.AuthDetail(input);
		}

		[UserLogger]
		[BreakRomoteURL]
		[IP("HTTP_X_FORWARDED_FOR", new string[]{"*"})]
		[AuthorizePlugin]
		[Ralvinex.View.Plugins.Data]
        [MyRoleCheck]
        public override IPlugin AuthDeleteAction(IDictionary input)
		{
			return base.AuthDeleteAction(input);
		}

		[WholeCachePlugin]
        [MyLogin]
        [MyRoleCheck]
        [QueryData]
        public override IPlugin ManageList(IDictionary input)
		{
			return base.ManageList(input);
		}

		[WholeCachePlugin]
        public override IPlugin New(IDictionary input)
		{
			return base.New(input);
		}

		[Filter]
        public override IPlugin NewAction(IDictionary input)
		{
			return base.NewAction(input);
		}

		[MyLogin]
        [MyRoleCheck]
        [QueryData]
		[Selberix.Controllers.Plugins.Module.ModulesPlugin]
        public override IPlugin ChooseActions(IDictionary input)
		{
			return base.ChooseActions(input);
		}

		[WholeCachePlugin]
        [MyLogin]
        [MyRoleCheck]
        [QueryData]
		[Ralvinex.View.Plugins.Select]
        [Ralvinex.View.Plugins.Get]
        public override IPlugin Edit(IDictionary input)
		{
			return base.Edit(input);
		}

		[Filter]
        public override IPlugin EditAction(IDictionary input)
		{
			return base.EditAction(input);
		}

        [MyRoleCheck]
        [QueryData]
		[Ralvinex.View.Plugins.Update]
        public override IPlugin ModuleDownAction(IDictionary input)
		{
			return base.ModuleDownAction(input);
		}

        [MyRoleCheck]
        [QueryData]
		[Ralvinex.View.Plugins.Update]
        public override IPlugin ModuleUpAction(IDictionary input)
		{
			return base.ModuleUpAction(input);
		}
	}
}
