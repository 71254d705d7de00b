/*
 * Request filter at CheckStage + 4 (14). It runs its steps in order: validates fields against a
 * rule string, fills a default for a missing parameter, and sets a fixed context value. It then
 * hands role checks to ValidateActionAttribute and extra checks to a plugin type it creates. A
 * failed validation ends the request with the rule's prompt.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 请求过滤：
    /// MapName为验证规则“字段[noempty,numeric,...]:名称:提示”（多条以分号分隔），不通过时输出提示并结束请求；
    /// Param缺少时取DefaultValue；Key与Value给出时设置context[Key]；
    /// 给出角色（或验证插件类型）时按角色验证
    /// </summary>
    [Serializable]
    public class Filter : BeforehandCommonAttribute
    {
        public enum FilterType
        {
            MetadataFilter
        }

        private readonly string roles;
        private readonly Type checkType;

        public Filter()
        {
        }

        public Filter(Type filterType)
        {
            checkType = filterType;
        }

        public Filter(FilterType filterType)
        {
        }

        public Filter(string key, string roles)
        {
            this.roles = roles;
        }

        public Filter(string key, string roles, string action)
            : this(key, roles)
        {
            Action = action;
        }

        public string Action { get; set; }
        public string MapName { get; set; }
        public string PageName { get; set; }
        public string SheetName { get; set; }
        public string SheetCaption { get; set; }
        public string CommandName { get; set; }
        public string CommandArgument { get; set; }
        public string AdapterName { get; set; }
        public FilterRunType ReferenceRedirectRunType { get; set; }
        public string Value { get; set; }
        public Type ParamType { get; set; }
        public string Param { get; set; }
        public string DefaultValue { get; set; }
        public string RedirectURL { get; set; }
        public string Message { get; set; }
        public TopLogLevel ReadType { get; set; }

        public override int Stage
        {
            get { return CheckStage + 4; }
        }

        public override void Beforehand(IDictionary myContext)
        {
            if (!string.IsNullOrEmpty(MapName))
            {
                string message = Validate(MapName, myContext);
                // The refusal uses status 200 with the prompt text as the body, and nothing below
                // it runs.
                if (message != null)
                    Refuse(200, message);
            }
            // Missing and empty values both count, since the value is turned into a string first.
            // DefaultValue may itself be null.
            if (!string.IsNullOrEmpty(Param) && string.IsNullOrEmpty(myContext[Param] + string.Empty))
                myContext[Param] = DefaultValue;
            // Only a null Value means unset; an empty string is still written to context[Key].
            if (Value != null)
                myContext[Key] = Value;
            // Roles come only from the (key, roles) constructors.
            if (roles != null)
                new ValidateActionAttribute { Roles = roles }.Beforehand(myContext);
            // checkType must have a parameterless constructor and derive from
            // BeforehandCommonAttribute, or the creation or cast throws. The new instance's
            // properties keep their defaults.
            if (checkType != null)
                ((BeforehandCommonAttribute)Activator.CreateInstance(checkType)).Beforehand(myContext);
        }

        /// <summary>
        /// 按规则验证，通过时为null，否则为提示
        /// </summary>
        public static string Validate(string rules, IDictionary myContext)
        {
            foreach (string rule in rules.Split(';'))
            {
                // A rule has the form field[checks]:name:prompt, as in
                // "Age[noempty,numeric]:Age:Enter a number". Rules that do not match this form are
                // skipped.
                Match match = Regex.Match(rule.Trim(), @"^(\w+)\[([^\]]*)\](?::([^:]*))?(?::(.*))?$");
                if (!match.Success)
                    continue;
                // A missing field becomes "", which fails noempty and passes numeric.
                string value = myContext[match.Groups[1].Value] + string.Empty;
                foreach (string check in match.Groups[2].Value.Split(','))
                {
                    bool valid;
                    switch (check.Trim())
                    {
                        case "noempty": valid = value.Length > 0; break;
                        // numeric accepts empty so it can be paired with noempty. It allows an
                        // optional minus and a decimal part: "-3.5" passes, but "1e3" and ".5" do
                        // not. Unknown check names always pass.
                        case "numeric": valid = value.Length == 0 || Regex.IsMatch(value, @"^-?\d+(\.\d+)?$"); break;
                        default: valid = true; break;
                    }
                    // The first failing check of the first failing rule decides. The prompt is the
                    // fourth part when non-empty, else the third (the name).
                    if (!valid)
                        return match.Groups[4].Success && match.Groups[4].Value.Length > 0 ? match.Groups[4].Value : match.Groups[3].Value;
                }
            }
            return null;
        }
    }
}
