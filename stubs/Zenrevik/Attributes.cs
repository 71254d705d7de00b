// Stand-in for the Zenrevik aspect library (not served by any package registry): the attribute
// types Image.Lists.cs applies, as plain markers that change nothing.
using System;

namespace Zenrevik.Aop.Aspect.MethodHandler
{
    public enum Refuse
    {
        Null
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ZenrevikExceptionAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class LoggingSubsystemAttribute : Attribute
    {
        public LoggingSubsystemAttribute(string subsystem)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ReceiveMessageAttribute : Attribute
    {
        public Refuse FullFactor { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class BenchMarkingAttribute : Attribute
    {
    }
}
