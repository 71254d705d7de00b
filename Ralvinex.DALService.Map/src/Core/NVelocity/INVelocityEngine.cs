using System.Collections;

namespace Ralvinex.Core.NVelocity
{
    /// <summary>
    /// 模板引擎
    /// </summary>
    public interface INVelocityEngine
    {
        /// <summary>
        /// 以context渲染模板：内存引擎的template是模板内容，程序集与文件引擎的是模板名
        /// </summary>
        string Process(IDictionary context, string template);
    }
}
