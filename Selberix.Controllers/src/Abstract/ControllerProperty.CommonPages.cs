/*
 * Adds shared list, new, edit and detail actions to the partial ControllerProperty class. Each
 * action carries QueryData, MyLogin and MyRoleCheck attributes, except CommonManageList_, which
 * has no role check. The list actions build a PaginationAttribute, and edit and detail build a
 * GetAttribute. Each is keyed by this.Mapping with statement ID "Common", or "Common_", and runs
 * its Beforehand on the request context. Every action hands back the same context dictionary it
 * received, holding whatever Beforehand added.
 */
using log4net;
using Ralvinex.View.Plugins;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using Selberix.Controllers.Plugins;

namespace Selberix.Controllers.Abstract
{
    public abstract partial class ControllerProperty
    {
        [QueryData()]
        [MyLoginAttribute()]//使用加密验证
        [MyRoleCheck()]
        protected IDictionary CommonManageList(IDictionary context)
        {
            PaginationAttribute attribute = new PaginationAttribute();
            attribute.Key = this.Mapping;
            attribute.StatementID = "Common";
            // Beforehand is called here in the method body, so the paging work runs after the
            // method's own attributes have passed.
            attribute.Beforehand(context);
            return context;
        }
        [QueryData()]
        [MyLoginAttribute()]//使用加密验证
        [MyRoleCheck()]
        protected IDictionary CommonNew(IDictionary context)
        {
            // The body does nothing, so the context returns as the attributes left it.
            return context;
        }
        [QueryData()]
        [MyLoginAttribute()]//使用加密验证
        [MyRoleCheck()]
        protected IDictionary CommonEdit(IDictionary context)
        {
            GetAttribute attribute = new GetAttribute();
            attribute.Key = this.Mapping;
            attribute.StatementID = "Common";
            attribute.Beforehand(context);
            return context;
        }
        [QueryData()]//使用Query的参数自定义
        [MyLoginAttribute()]//使用加密验证
        [MyRoleCheck()]
        protected IDictionary CommonDetail(IDictionary context)
        {
            GetAttribute attribute = new GetAttribute();
            attribute.Key = this.Mapping;
            attribute.StatementID = "Common";
            attribute.Beforehand(context);
            return context;
        }
        [QueryData()]
        [Selberix.Controllers.Plugins.MyLoginAttribute()]//使用加密验证
        protected IDictionary CommonManageList_(IDictionary context)
        {
            PaginationAttribute attribute = new PaginationAttribute();
            attribute.Key = this.Mapping;
            // "Common_" names a separate statement from the role-checked list's "Common".
            attribute.StatementID = "Common_";
            attribute.Beforehand(context);
            return context;
        }
    }
}
