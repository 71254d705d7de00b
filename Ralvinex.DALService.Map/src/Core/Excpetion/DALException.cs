/*
 * A serializable Exception subclass built from a message alone, with no inner exception.
 */
using System;

namespace Ralvinex.Core.Excpetion
{
    /// <summary>
    /// 数据层异常
    /// </summary>
    [Serializable]
    public class DALException : Exception
    {
        public DALException(string message)
            : base(message)
        {
        }
    }
}
