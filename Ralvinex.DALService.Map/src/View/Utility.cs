/*
 * Turns an e-mail address into a webmail link by appending everything after its first '@' to the
 * fixed mail host prefix; null or '@'-less input yields an empty string.
 */
namespace Ralvinex.View
{
    public static class Utility
    {
        /// <summary>
        /// 邮箱对应的登录地址
        /// </summary>
        public static object GetMailType(string mail)
        {
            int index = (mail ?? string.Empty).IndexOf('@');
            return index < 0 ? string.Empty : "http://mail." + mail.Substring(index + 1);
        }
    }
}
