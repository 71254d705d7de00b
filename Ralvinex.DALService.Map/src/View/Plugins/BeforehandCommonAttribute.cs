/*
 * Base attribute for plugins that act on the request context before an action. The framework fills
 * MethodName and calls Beforehand. Stage returns a number, and the constants mark the input,
 * check, data and last bands, so subclasses place themselves with offsets such as CheckStage + 4.
 * Subclasses reach their data mapping through Key, a "database.table[.statement]" string that
 * GetMap and GetStatementID resolve. Refuse stops the request with a status and a plain-text
 * message.
 */
using System;
using System.Collections;
using Ralvinex.DALService.Map;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 在动作之前执行的插件。Key为数据映射“库.表[.语句]”，StatementID指定语句
    /// </summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public class BeforehandCommonAttribute : Attribute
    {
        /// <summary>
        /// 执行阶段：请求数据、验证、数据读写、缓存日志
        /// </summary>
        public const int InputStage = 0, CheckStage = 10, DataStage = 20, LastStage = 30;

        public string Key { get; set; }
        public string StatementID { get; set; }

        /// <summary>
        /// 所修饰的动作名，由框架填写
        /// </summary>
        public string MethodName { get; set; }

        /// <summary>
        /// Defaults to DataStage (20). Subclasses return offsets such as InputStage + 1 or
        /// DataStage - 2 to sit inside or just before a band.
        /// </summary>
        public virtual int Stage
        {
            get { return DataStage; }
        }

        public virtual void Beforehand(IDictionary myContext)
        {
        }

        /// <summary>
        /// 拒绝请求：写出状态码与信息并结束请求
        /// </summary>
        protected internal static void Refuse(int statusCode, string message)
        {
            // Works on the current HTTP response, so it only applies inside a web request.
            // Response.End stops the request, and callers such as UploadedFile.Save carry on as if
            // it never returns.
            System.Web.HttpResponse response = System.Web.HttpContext.Current.Response;
            response.StatusCode = statusCode;
            response.ContentType = "text/plain";
            response.Write(message);
            response.End();
        }

        protected Map GetMap()
        {
            return GetMap(Key);
        }

        protected string GetStatementID()
        {
            return GetStatementID(Key, StatementID);
        }

        /// <summary>
        /// “库.表[.语句]”中的映射
        /// </summary>
        public static Map GetMap(string key)
        {
            // Only the first two segments are used, so "Shop.Orders.List" resolves the map
            // "Shop.Orders". A null key, or one with fewer than two segments, throws.
            string[] parts = key.Split('.');
            return Map.GetMap(parts[0] + "." + parts[1]);
        }

        /// <summary>
        /// 语句：statementID，否则键的第三段，否则表名
        /// </summary>
        public static string GetStatementID(string key, string statementID)
        {
            if (!string.IsNullOrEmpty(statementID))
                return statementID;
            string[] parts = key.Split('.');
            // For example, ("Shop.Orders.List", null) gives "List" and ("Shop.Orders", "") gives
            // "Orders". A non-empty statementID always wins.
            return parts.Length > 2 ? parts[2] : parts[1];
        }
    }
}
