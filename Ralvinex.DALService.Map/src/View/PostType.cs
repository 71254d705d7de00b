/*
 * Holds numeric codes for content types and entry points as long constants.
 */
namespace Ralvinex.View
{
    /// <summary>
    /// 内容类型
    /// </summary>
    public static class PostType
    {
        /// <summary>
        /// Positive long codes suit ClassTreePlugin.PostType, which only applies a type filter when
        /// above zero.
        /// </summary>
        public const long Json = 1;
        public const long CompanyFiles = 2;
    }

    /// <summary>
    /// 入口类型
    /// </summary>
    public static class EntryPoint
    {
        public const long Ajax = 1;
    }
}
