/*
 * Employee join and common user create/edit handlers, all wrapped in HandleException.
 * JoinEmployeeAction relays the Insert plugin's status. CommonNewAction hashes the posted Pwd
 * field into "_PwdConfirm" before handing the context to CommonNewNotSessionAction.
 */
using System.Collections;
using System.Collections.Generic;

using System.Data.SqlClient;

using Ralvinex.DALService;
using Ralvinex.Core;

using Selberix.Controllers.Abstract;
using System.Web;
using Ralvinex.Aspect.Inject;

namespace Selberix.Controllers.integration
{
    public partial class User
    {
        /// <summary>
        /// 加入工作检验
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [HandleException]
        [Ralvinex.View.Plugins.FormData, Ralvinex.View.Plugins.TryLogin, Ralvinex.View.Plugins.SelectApp]
        [Ralvinex.View.Plugins.Insert(Key = "Jobmate.Admin_Employee.JoinEmployee")]
       public object JoinEmployeeAction (IDictionary context)
        {
            // my_state holds the status of the Jobmate.Admin_Employee.JoinEmployee insert.
            return context["my_state"];
        }

       /// <summary>
       /// 编辑子类是不执行任何操作
       /// </summary>
       /// <returns></returns>
       [HandleException]
       public virtual IDictionary CommonEdit(IDictionary context)
       {       
           // Only HandleException is added around the base behaviour.
           return base.CommonEdit(context);
       }
        /// <summary>
       /// 新建
       /// </summary>
       /// <returns></returns>
       [HandleException]
        public virtual IDictionary CommonNew(IDictionary context)
       {
           return base.CommonNew(context);
       }

        /// <summary>
       /// 新建页面提交方法
       /// </summary>
       /// <returns></returns>
       [HandleException]
        public virtual object CommonNewAction(IDictionary context)
       {
           // Pwd is read from the raw request form rather than the context; appending "" turns a
           // missing field into "", whose hash is then stored.
           var pwdConfirm = StringFactory.TMd5(HttpContext.Current.Request.Form["Pwd"] + "");
           // Add, unlike the indexer, throws ArgumentException if "_PwdConfirm" is already in the
           // context.
           context.Add("_PwdConfirm", pwdConfirm);
           return CommonNewNotSessionAction(context);
       }
    }
}
