/*
 * Holds one setting action that clears the cache and returns the context's "my_state" entry, and
 * two checks that read a "total" count from a context entry and return true when that entry is
 * absent or its count is zero or less.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;


using Selberix.Controllers.Abstract;

namespace Selberix.Controllers.integration
{
    public partial class User : ControllerProperty
    {
        [Ralvinex.View.Plugins.FormData, Ralvinex.View.Plugins.TryLogin, Ralvinex.View.Plugins.Update(StatementID = "Setting")]
        public virtual object SettingAction(IDictionary context)
        {
            clearCache(context);

            return context["my_state"];
        }

        [Ralvinex.View.Plugins.QueryData, Ralvinex.View.Plugins.Get(StatementID = "UserReady")]
        public virtual bool UserReady(IDictionary context)
        {
            // A missing "UserReady" entry or a total of 0 gives true, while 3 gives false; a null
            // total converts to 0.
            return context["UserReady"] == null || Convert.ToInt32(((IDictionary)context["UserReady"])["total"]) <= 0;
        }

        [Ralvinex.View.Plugins.QueryData, Ralvinex.View.Plugins.Get(Key = "Jobmate.Admin_Employee.EmployeeExsit")]
        public bool EmployeeNOExsitAction(IDictionary context)
        {
            // Same rule applied to "EmployeeExsit", so true means no matching employee count.
            return context["EmployeeExsit"] == null || Convert.ToInt32(((IDictionary)context["EmployeeExsit"])["total"]) <= 0;
        }
    }
}
