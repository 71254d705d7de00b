/************************************************************
 * Warning:
 * This file can be repetitively generated (overwrite).
 * Please don't manually change it. Thanks.
 * 警告:
 * 文件可以被重复生成(重写)。
 * 请不要手动修改，谢谢！
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Ralvinex;
using Ralvinex.DALService;
using Selberix.Controllers.Abstract;
using Selberix.Controllers;
using Ralvinex.View.Plugins;
using Selberix.Controllers.Plugins;


namespace Selberix.Controllers.integration
{
    #region///设计者代码///
    public partial class Module : ControllerProperty
    {

        /// <summary>
        /// Every step forwards the request context unchanged to ControllerProperty and returns its
        /// result as is. Each member is virtual so a partial or derived class can override it
        /// without editing this regenerated file.
        /// </summary>
        [WholeCachePlugin]
        public virtual System.Collections.IDictionary New(System.Collections.IDictionary context)
        {
            return base.New(context);
        }
        /// <summary>
        /// New returns a dictionary and NewAction returns object, so the form step and the submit
        /// step keep separate result types; Edit and EditAction follow the same split.
        /// </summary>
        [Filter]
        public virtual object NewAction(System.Collections.IDictionary context)
        {
            clearCache(context);
            return base.NewAction(context);
        }

        [MyLogin]
        [MyRoleCheck]
        [QueryData]
        [Selberix.Controllers.Plugins.Module.ModulesPlugin]
        public virtual System.Collections.IDictionary ChooseActions(System.Collections.IDictionary context)
        {
            return base.ChooseActions(context);
        }



        [WholeCachePlugin]
        [MyLogin]
        [MyRoleCheck]
        [QueryData]
        [Ralvinex.View.Plugins.Select]
        [Ralvinex.View.Plugins.Get]
        public virtual System.Collections.IDictionary Edit(System.Collections.IDictionary context)
        {
            return base.Edit(context);
        }
        [Filter]
        public virtual object EditAction(System.Collections.IDictionary context)
        {
            return base.EditAction(context);
        }


        public virtual object DeleteAction(System.Collections.IDictionary context)
        {
            return base.DeleteAction(context);
        }
    }
    #endregion///设计者代码///
}
