/*
 * Declares marker attributes with no behavior of their own. Unlike ProceedPlugin and the
 * BeforehandCommonAttribute subclasses, none of them defines a Stage or a method to run; each only
 * marks a target and carries the properties shown. Only TemplateAttribute keeps a constructor
 * argument.
 */
using System;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 标记：动态控制器
    /// </summary>
    [Serializable]
    public class DynamicAttribute : Attribute
    {
    }

    /// <summary>
    /// 标记：选中的导航
    /// </summary>
    [Serializable]
    public class SelectedAttribute : Attribute
    {
    }

    [Serializable]
    public class CompiledAttribute : Attribute
    {
    }

    [Serializable]
    public class GetPinyinAttribute : Attribute
    {
    }

    [Serializable]
    public class InitPageHiddenAttribute : Attribute
    {
        public string ModelName { get; set; }
    }

    [Serializable]
    public class LevelSetAttribute : Attribute
    {
    }

    [Serializable]
    public class LogProfileAttribute : Attribute
    {
        public LogProfileAttribute(string operation, string module)
        {
        }
    }

    [Serializable]
    [AttributeUsage(AttributeTargets.Parameter)]
    public class MemoryAttribute : Attribute
    {
    }

    [Serializable]
    public class MethodAttribute : Attribute
    {
        public bool InlineMethod { get; set; }
    }

    [Serializable]
    public class PowerPointAttribute : Attribute
    {
    }

    [Serializable]
    public class QueryAttribute : Attribute
    {
        public QueryAttribute(QueryType queryType)
        {
        }

        public string SearchOptions { get; set; }
    }

    [Serializable]
    public class FileMemoryAttribute : Attribute
    {
    }

    [Serializable]
    public class UserCacheAttribute : Attribute
    {
        public string Key { get; set; }
    }

    /// <summary>
    /// SendMailPlugin is a plain marker like the others here; the sending itself is done by
    /// SendMailAttribute.SendByTemplate.
    /// </summary>
    [Serializable]
    public class SendMailPlugin : Attribute
    {
    }

    /// <summary>
    /// 标记：动作以模板发送的邮件
    /// </summary>
    [Serializable]
    public class SendByTemplateAttribute : Attribute
    {
        public SendByTemplateAttribute(string nameKey, string subject, string template)
        {
        }
    }

    /// <summary>
    /// 以模板输出：默认模板为“控制器目录/动作名.shtml”
    /// </summary>
    [Serializable]
    public class TemplateAttribute : Attribute
    {
        public TemplateAttribute()
        {
        }

        public TemplateAttribute(string templateName)
        {
            // Only this constructor sets TemplateName; the parameterless form leaves it null.
            TemplateName = templateName;
        }

        /// <summary>
        /// Because of the private setter, TemplateName can come only from the constructor argument,
        /// not from a named argument where the attribute is applied.
        /// </summary>
        public string TemplateName { get; private set; }
        public string DataSource { get; set; }
        public string PageMapping { get; set; }
    }

    /// <summary>
    /// 以控制器目录下与动作同名的模板输出
    /// </summary>
    [Serializable]
    public class TemplateFolderAttribute : Attribute
    {
    }
}
