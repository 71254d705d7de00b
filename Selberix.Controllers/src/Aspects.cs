/*
 * Declares marker attributes in several namespaces, covering authorization, provider, roles,
 * encryption, transform and action monitoring, plus single-member enums for the encryption and
 * transform modes. The Provider and Roles constructors discard their arguments and no type holds
 * logic, so applying them records nothing that the code here reads.
 */
using System;

// 切面标记：由编织工具处理的授权、加密、转换、监控等切面，在本程序中不改变动作的执行
namespace Selberix.Controllers.share
{
    [Serializable]
    public class AuthorizeAttribute : Attribute
    {
    }

    [Serializable]
    public class ProviderAttribute : Attribute
    {
        public ProviderAttribute(string name, string scope)
        {
        }
    }

    [Serializable]
    public class RolesAttribute : Attribute
    {
        public RolesAttribute(string roles)
        {
        }
    }
}

namespace Selberix.Controllers.ControlData
{
    public enum EncrptEnableMode
    {
        PropertiesAssembly
    }

    [Serializable]
    public class RalvinexEncryptAttribute : Attribute
    {
        public EncrptEnableMode EncrptEnable { get; set; }
    }
}

namespace Selberix.Controllers.Transform
{
    public enum TransformMode
    {
        Set
    }

    [Serializable]
    public class RalvinexTransformAttribute : Attribute
    {
        public TransformMode Modes { get; set; }
    }
}

namespace Selberix.PostSharp
{
    [Serializable]
    public class ActionMonitorAttribute : Attribute
    {
    }
}
