/*
 * Contract for a plugin that works on the request's shared context dictionary.
 */
using System.Collections;

namespace Ralvinex.View.Interface
{
    /// <summary>
    /// 插件
    /// </summary>
    public interface IPlugin
    {
        void Proceed(IDictionary myContext);
    }
}
