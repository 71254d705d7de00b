/*
 * Groups string constants. SiteUrls names the page files used for editing and creating records and
 * for their actions, and BaseController holds the message text for an invalid URL parameter.
 */
namespace Selberix.Controllers.Abstract
{
    /// <summary>
    /// 站内地址
    /// </summary>
    public static class SiteUrls
    {
        public const string Update = "EditAction.aspx";
        public const string Edit = "Edit.aspx";
        public const string UpdateLong = "NewLongAction.aspx";
        public const string NewLong = "New.aspx";
        public const string CommonEdit = "CommonEdit.aspx";
        public const string CommonNewLong = "CommonNewLongAction.aspx";
    }

    /// <summary>
    /// 控制器提示信息
    /// </summary>
    public static class BaseController
    {
        public const string Message_Invalid_UrlParam = "无效的URL参数";
    }
}
