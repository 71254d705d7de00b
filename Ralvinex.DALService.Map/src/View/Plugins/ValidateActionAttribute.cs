/*
 * Gates an action on login and roles. SignedIn first redirects anonymous or kicked-out users to
 * the forms login URL. The required roles gathered from five properties are then matched against
 * the user's Roles column, and the request is refused with 403 when none is held. Role checks are
 * skipped when IsDefaultChecked is false or no role is given.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.Security;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 角色验证：未登录时转向登录页；指定了角色时，用户信息Roles列（逗号分隔）中须有其一，否则拒绝
    /// </summary>
    [Serializable]
    public class ValidateActionAttribute : BeforehandCommonAttribute
    {
        public ValidateActionAttribute()
        {
            IsDefaultChecked = true;
        }

        public string m { get; set; }
        public string RequiredRole { get; set; }
        public string CanViewRoles { get; set; }
        public string NoCanViewMessage { get; set; }
        public string role { get; set; }
        public string data_scope { get; set; }
        public string Roles { get; set; }
        public string Role { get; set; }
        public bool IsDefaultChecked { get; set; }

        public override int Stage
        {
            get { return CheckStage + 2; }
        }

        public override void Beforehand(IDictionary myContext)
        {
            if (!LoginAttribute.SignedIn(myContext, FormsAuthentication.LoginUrl))
                return;
            // All five lists are merged, and holding any single one of these roles is enough.
            List<string> required = roles(Role, Roles, role, RequiredRole, CanViewRoles);
            if (!IsDefaultChecked || required.Count == 0)
                return;
            IDictionary user = LoginAttribute.CurrentUser(myContext, "Jobmate.Admin_User", "User");
            // A missing user record gives an empty owned list, so any required role leads to
            // refusal.
            List<string> owned = roles(user == null ? null : user["Roles"] + string.Empty);
            // Matching is exact and case-sensitive: a required "admin" against an owned
            // "Admin,editor" is refused.
            if (!required.Exists(owned.Contains))
                Refuse(403, NoCanViewMessage ?? "权限不足");
        }

        private static List<string> roles(params string[] lists)
        {
            List<string> result = new List<string>();
            foreach (string list in lists)
            {
                if (string.IsNullOrEmpty(list))
                    continue;
                foreach (string item in list.Split(','))
                {
                    // Spaces and surrounding single quotes are removed, so " 'admin' " becomes
                    // admin, and empty items from doubled commas are dropped.
                    string name = item.Trim().Trim('\'');
                    if (name.Length > 0)
                        result.Add(name);
                }
            }
            return result;
        }
    }
}
