using System;
using PostSharp;
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;
using PostSharp.Aspects.Advices;
using PostSharp.Extensibility;

namespace Selberix.Controllers.Plugins
{
    /// <summary>
    /// Attribute that writes its Value into the request context under "PostType" before the action
    /// runs, so later steps can read which post type the page handles.
    /// </summary>
    [global::System.Serializable]
    public class PostTypeAttribute : global::Ralvinex.View.Plugins.BeforehandCommonAttribute
    {
        private long _value;

        public long Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        public override void Beforehand(System.Collections.IDictionary myContext)
        {
            // Overwrites any "PostType" already in the context; an unset Value stores 0.
            myContext["PostType"] = Value;
        }

        public PostTypeAttribute()
        {
        }
    }
}
