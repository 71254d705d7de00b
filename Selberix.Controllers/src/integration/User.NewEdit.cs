/*
 * User create and edit handlers that delegate to ControllerProperty. NewAction first hashes the
 * posted Pwd form field into "_Pwd" and runs the "Password" update of this controller's mapping,
 * then calls base.NewAction.
 */
using System.Collections;
using System.Collections.Generic;

using System.Data.SqlClient;

using Ralvinex.DALService;
using Ralvinex.Core;

using Selberix.Controllers.Abstract;
using System.Web;

namespace Selberix.Controllers.integration
{
    public partial class User
    {
        public virtual IDictionary New(IDictionary context)
        {
            return base.New(context);
        }
        public virtual object NewAction(IDictionary context)
        {
            // Pwd comes directly from the request form, not from the context.
            context["_Pwd"] = StringFactory.TMd5(HttpContext.Current.Request.Form["Pwd"]);
            // The update's result is ignored; base.NewAction runs whether or not a row changed.
            Ralvinex.DALService.Map.Map.GetMap(Mapping).Update("Password", context);
            return base.NewAction(context);
        }
        public virtual IDictionary Edit(IDictionary context)
        {
            return base.Edit(context);
        }
        public virtual object EditAction(IDictionary context)
        {
            
            return base.EditAction(context);
        }
        
    }
}
