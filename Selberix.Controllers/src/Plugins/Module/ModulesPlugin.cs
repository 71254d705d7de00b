/*
 * Fills the context with the module list by running SelectAttribute with the
 * Jobmate.Admin_Module.Modules key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Ralvinex.View.Plugins;


namespace Selberix.Controllers.Plugins.Module
{
    [Serializable]
    public class ModulesPlugin : ProceedPlugin
    {
        #region 处理这个动作
        public override void Proceed(IDictionary myContext)
        {
            new SelectAttribute() { Key = "Jobmate.Admin_Module.Modules" }.Beforehand(myContext);
        }
        #endregion

    }
}
