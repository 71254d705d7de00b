/*
 * Handles password recovery. ForgetAction hashes the submitted question and answer the same way
 * they are stored and looks up the matching account with the "Forget" statement. On a match it
 * generates a new password, saves its hash, and mails the plain value to the account's email under
 * the application's site name. Forget and MyPassword only return the context for their pages.
 */
using System.Collections;
using Ralvinex.Core;
using Ralvinex.DALService.Map;
using Ralvinex.View.Plugins;
using Selberix.Controllers.Abstract;
using Ralvinex.View.Interceptors;
using Ralvinex;
using log4net;

namespace Selberix.Controllers.integration
{
    public partial class User : ControllerProperty
    {
        [SetSession]
        [ParameterAspect(ParameterAspect.ContextProperty)]
        public virtual IDictionary Forget(IDictionary context)
        {
            return context;
        }

        [SetSession]
        [ParameterAspect(ParameterAspect.ContextProperty)]
        [SendByTemplate("WebName", "提醒您，取回密码！", "sms/ForgetAction.shtml")]
        [FormData, SelectApp]
        public virtual object ForgetAction(IDictionary context)
        {
            string my_question = context["Question"] + string.Empty;
            // "1" selects the custom question text in Question2.
            if (my_question == "1")
            {
                my_question = context["Question2"] + string.Empty;
            }
            context["Question"] = StringFactory.TMd5(my_question);
            context["Answer"] = StringFactory.TMd5(context["Answer"] + string.Empty);
            Map myMap = Map.GetMap("Jobmate.Admin_User");
            IDictionary account = myMap.Get("Forget", context);
            // A null result means no account matched the hashed pair, so my_state becomes 0 and
            // nothing is changed.
            if (account != null)
            {
                // The plain password is kept in "password" for the mail template, and its hash in
                // "md5password" for the update.
                string newpassword = StringFactory.RndNum(12);
                context["password"] = newpassword;
                context["md5password"] = StringFactory.TMd5(newpassword);
                // context is reassigned to the merged result, so everything after this line,
                // including the update and the final return, reads and writes that result.
                context = MapUtility.MergeDictionary(new IDictionary[] { context, account });
                // Mail is sent only after at least one row is updated, so a password that was not
                // saved is never mailed.
                if (myMap.Update("Forget", context) > 0)
                {
                    // context["Application"] must be a dictionary; if it is missing, appInfo is
                    // null and reading WebName throws.
                    IDictionary appInfo = (IDictionary)context["Application"];
                    SendMailAttribute.SendByTemplate(context, appInfo["WebName"] + string.Empty + "提醒您，取回密码！", account["email"] + string.Empty, "sms/ForgetAction.shtml");
                    context["my_state"] = 1;
                }
                else
                    context["my_state"] = 0;
            }
            else
                context["my_state"] = 0;
            // Returns 1 on success, and 0 when no account matched or no row was updated.
            return context["my_state"];
        }

        [SetSession]
        [ParameterAspect(ParameterAspect.ContextProperty)]
        public virtual IDictionary MyPassword(IDictionary context)
        {
            return context;
        }
    }
}
