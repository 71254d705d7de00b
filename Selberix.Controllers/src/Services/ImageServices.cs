/*
 * Resolves image and file paths for the request context and streams files back. WebFilePathService
 * is a process-wide singleton whose indexer maps a virtual path to a physical one, returning null
 * for empty input. ResourceService prefers the image record's stored URL when a primary key is
 * present and accepts only existing files under the upload folder. DataGetFile writes a physical
 * file to the response and then ends the request.
 */
using System;
using System.Collections;
using System.IO;
using System.Web;
using Ralvinex.DALService.Map;

namespace Selberix.Services
{
    /// <summary>
    /// 站点地址对应的物理路径
    /// </summary>
    public class WebFilePathService
    {
        private static readonly WebFilePathService instance = new WebFilePathService();

        public static WebFilePathService Instance
        {
            get { return instance; }
        }

        public object this[string filePath]
        {
            get { return string.IsNullOrEmpty(filePath) ? null : HttpContext.Current.Server.MapPath(filePath); }
        }
    }

    public static class ImageService
    {
        /// <summary>
        /// 请求的图片主键
        /// </summary>
        public static object GetPrimaryKey(IDictionary context)
        {
            return context["ID"];
        }
    }

    public static class ResourceService
    {
        /// <summary>
        /// 图片文件的物理路径：有主键时取其记录的ImageURL，否则取ResourceCode；文件不存在或不在上传目录（~/upload/）中时为空串
        /// </summary>
        public static string GetImageResource(IDictionary context)
        {
            string path = context["ResourceCode"] as string;
            if (!string.IsNullOrEmpty(context["PrimaryKeyValue"] + string.Empty))
            {
                IDictionary image = Map.GetMap("Jobmate.Images").Get("Images", context);
                // A missing record leaves path null, which makes the method return an empty
                // string.
                path = image == null ? null : HttpContext.Current.Server.MapPath(image["ImageURL"] + string.Empty);
            }
            // The root always ends with exactly one separator, so a sibling folder such as upload2
            // cannot pass the prefix test. GetFullPath resolves .. segments before the ordinal,
            // case-sensitive comparison.
            string root = Path.GetFullPath(HttpContext.Current.Server.MapPath("~/upload/")).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return path != null && Path.GetFullPath(path).StartsWith(root, StringComparison.Ordinal) && File.Exists(path) ? path : string.Empty;
        }
    }
}

namespace Selberix.Services.Base
{
    public static class DataGetFile
    {
        /// <summary>
        /// 输出context["ResourceID"]所指的文件并结束请求
        /// </summary>
        public static void ReturnFile(IDictionary context)
        {
            string path = context["ResourceID"] + string.Empty;
            HttpResponse response = HttpContext.Current.Response;
            response.ContentType = MimeMapping.GetMimeMapping(path);
            response.WriteFile(path);
            // Response.End stops the request by throwing ThreadAbortException, so code after the
            // call does not run.
            response.End();
        }
    }
}
