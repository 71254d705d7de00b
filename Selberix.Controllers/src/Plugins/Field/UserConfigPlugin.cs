using System;
using System.Collections;
using System.Collections.Generic;

using Ralvinex.DALService.Map;

namespace Selberix.Controllers.Plugins.Field
{
    [Serializable]
    public class UserConfigPlugin : FieldsPlugin
    {
        private string userKey = "userid";

        public string UserKey
        {
            get { return userKey; }
            set { userKey = value; }
        }

        public override void Proceed(System.Collections.IDictionary myContext)
        {
            // Copies the value under UserKey into "UserID" because the "UserFields" select reads
            // that name. A missing key stores null there. The context ignores case, so "UserID" is
            // also the signed-in "userid": its value is put back after the select.
            Map configMap = Map.GetMap("Jobmate.Admin_Config");

            object userId = myContext["UserID"];
            myContext["UserID"] = myContext[UserKey];

            IList<IDictionary> results = configMap.Select("UserFields", myContext);
            myContext["UserID"] = userId;

            // With IsHashtable set, the rows are reshaped by getList. Otherwise the raw list is
            // stored.
            if (base.IsHashtable)
                myContext["UserFields"] = getList(results, myContext);
            else
                myContext["UserFields"] = results;
        }
    }
}
