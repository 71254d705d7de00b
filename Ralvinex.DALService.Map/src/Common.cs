/*
 * String constants naming two permission filters and an IP-list add mode.
 */
namespace Ralvinex.Utility
{
    /// <summary>
    /// 过滤与IP限制的常量
    /// </summary>
    public static class Common
    {
        public const string Filter_Permission = "Permission";
        public const string Filter_PermissionLong = "PermissionLong";
        public const string IP_Add_Model = "Add";
    }
}
