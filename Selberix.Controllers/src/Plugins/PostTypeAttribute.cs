/*
 * Declares a plugin attribute whose Beforehand hook copies its long Value into the shared context
 * dictionary under the "PostType" key, and whose Stage places it two steps after InputStage.
 */
using System;

namespace Selberix.Controllers.Plugins
{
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

        /// <summary>
        /// Any existing "PostType" entry is overwritten, and when the parameterless constructor is
        /// used and nothing sets Value, 0 is written.
        /// </summary>
        public override void Beforehand(System.Collections.IDictionary myContext)
        {
            myContext["PostType"] = Value;
        }

        public PostTypeAttribute()
        {
        }

        public PostTypeAttribute(long value)
        {
            Value = value;
        }

        /// <summary>
        /// PostType is an alias over the same _value field, so setting either property changes what
        /// Beforehand writes.
        /// </summary>
        public long PostType
        {
            get { return Value; }
            set { Value = value; }
        }

        /// <summary>
        /// 在读取数据之前写入类型
        /// </summary>
        public override int Stage
        {
            get { return InputStage + 2; }
        }
    }
}
