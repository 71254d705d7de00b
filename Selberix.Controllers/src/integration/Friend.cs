using System.Collections;
using System.Web;

using log4net;

using Ralvinex.View.Plugins;
using Ralvinex.DALService.Map;

using Selberix.Controllers.Plugins;
using Selberix.Controllers.Plugins.Field;
using Selberix.Controllers.Abstract;

namespace Selberix.Controllers.integration
{
    class Friend : ControllerProperty
    {
        public override string Mapping
        {
            get { return "Jobmate.Friends"; }
        }

        [FieldsPlugin]
        public virtual System.Collections.IDictionary CommonManageList(System.Collections.IDictionary context)
        {
            return base.CommonManageList(context);
        }

        [MyRoleCheck]
        [QueryData()]
        [UserLogger]
        [GUID()]
        [BreakRomoteURL()]
        // Loads the friend's configured fields before the insert, so they are already in the
        // context when the insert (the base NewAction's Insert attribute) runs. Reads the user id
        // from "FriendID" instead of the default "userid".
        [UserConfigPlugin(IsHashtable = true, UserKey = "FriendID")]
        public virtual object NewAction(System.Collections.IDictionary context)
        {
            // The insert reads everything it needs from the shared context. The result is then
            // taken from context["my_state"], not from a return value.
            return context["my_state"];
        }
    }
}
