/*
 * Declares attribute classes across several namespaces that carry no behavior of their own. Most
 * are empty. The few with members only store what they are given: AuthorizationAttribute keeps an
 * ExecuteMethod string, and the two attributes in the PostSharp namespaces keep a LogFormat
 * Formatter, but nothing in these classes reads those values. RalvinexTraceAttribute and
 * ParameterAspect accept constructor arguments and drop them. All are plain Attribute subclasses
 * with default usage, so each may be applied once per target and is inherited by derived classes.
 */
using System;

// 切面标记：由编织工具处理的日志、异常、跟踪、授权等切面，在本程序中不改变动作的执行
namespace Ralvinex
{
    [Serializable]
    public class AuthorizationAttribute : Attribute
    {
        /// <summary>
        /// Set where the attribute is applied; the class only holds the string.
        /// </summary>
        public string ExecuteMethod { get; set; }
    }

    [Serializable]
    public class DataSetAdapterAttribute : Attribute
    {
    }

    [Serializable]
    public class LogAttribute : Attribute
    {
    }

    [Serializable]
    public class SoapLogAttribute : Attribute
    {
    }
}

namespace Ralvinex.AOP.Exceptions
{
    [Serializable]
    public class LogExceptionAttribute : Attribute
    {
    }

    [Serializable]
    public class LogHandleExceptionsAttribute : Attribute
    {
    }
}

namespace Ralvinex.AOP.Log
{
    [Serializable]
    public class LogDebugParametersAndReturnValueAttribute : Attribute
    {
    }
}

namespace Ralvinex.AOP.MonoRPC
{
    [Serializable]
    public class EntityListStateTransactionAttribute : Attribute
    {
    }
}

namespace Ralvinex.Aop.Aspect.Log4Net
{
    [Serializable]
    public class Log4NetExceptionAspectAttribute : Attribute
    {
    }
}

namespace Ralvinex.Aspect.Inject
{
    [Serializable]
    public class HandleExceptionAttribute : Attribute
    {
    }
}

namespace Ralvinex.DA
{
    [Serializable]
    public class AccessControlAttribute : Attribute
    {
    }

    [Serializable]
    public class ProcessModelsAttribute : Attribute
    {
    }

    [Serializable]
    public class ProcessParamAttribute : Attribute
    {
    }

    [Serializable]
    public class ProcessUrlEncodeAttribute : Attribute
    {
    }

    [Serializable]
    public class ProcessValidateAttribute : Attribute
    {
    }

    [Serializable]
    public class ProcessWriterAttribute : Attribute
    {
    }
}

namespace Ralvinex.NA.AOP.PostSharp.Log
{
    public enum LogFormat
    {
        /// <summary>
        /// This is the only member, so Formatter always names it, and it is also the zero default.
        /// </summary>
        SkyWalking
    }
}

namespace Ralvinex.NA.AOP.PostSharp.Exception
{
    [Serializable]
    public class RalvinexCatchExcepitonAttribute : Attribute
    {
        public Log.LogFormat Formatter { get; set; }
    }
}

namespace Ralvinex.NA.AOP.PostSharp.Trace
{
    [Serializable]
    public class RalvinexTraceAttribute : Attribute
    {
        /// <summary>
        /// The three flags are accepted but not stored, so every use produces the same attribute
        /// state.
        /// </summary>
        public RalvinexTraceAttribute(bool enableExitValue, bool enableInputParameterValue, bool enableNameSpace)
        {
        }

        public Log.LogFormat Formatter { get; set; }
    }
}

namespace Ralvinex.Web.Aspect
{
    [Serializable]
    public class InitControllerAttribute : Attribute
    {
    }
}

namespace Ralvinex.View.Interceptors
{
    [Serializable]
    public class ParameterAspect : Attribute
    {
        public const string ContextProperty = "ContextProperty";

        /// <summary>
        /// The mode is not stored; only the ContextProperty constant is available to callers.
        /// </summary>
        public ParameterAspect(string mode)
        {
        }
    }

    [Serializable]
    public class SetSessionAttribute : Attribute
    {
    }
}
