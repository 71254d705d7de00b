/*
 * Attributes for file work around an action: deleting a site file, saving uploads, recording
 * upload metadata, fetching remote images referenced in content, and deleting attachment records
 * together with their files. All of them rely on UploadedFile. It picks the first non-empty posted
 * file, checks the lower-cased extension against an allowed list, and builds a unique site path
 * under the upload root, creating folders as needed. It writes the stream, shrinking wide images,
 * and it only deletes files inside the upload root. Upload plugins sit at DataStage - 2 and
 * metadata plugins at DataStage - 1, so both finish before data writes at DataStage.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Web;
using Ralvinex.DALService.Map;

namespace Ralvinex.View.Plugins
{
    /// <summary>
    /// 删除站点内的文件（DeleteFilePath为站点地址或~/相对路径）
    /// </summary>
    [Serializable]
    public class FileDeleteAttribute : BeforehandCommonAttribute
    {
        public string DeleteFilePath { get; set; }

        public override void Beforehand(IDictionary myContext)
        {
            // MapPath accepts "~/" and site-relative paths. A missing file is ignored, so deleting
            // twice does not fail.
            string path = HttpContext.Current.Server.MapPath(DeleteFilePath);
            if (File.Exists(path))
                File.Delete(path);
        }
    }

    /// <summary>
    /// 保存上传的图片（gif、png、jpg、jpeg、bmp）：Width大于0时宽于Width的图片按比例缩到Width；
    /// 图片的站点地址放入context["my_state"]
    /// </summary>
    [Serializable]
    public class ImageUploadAttribute : BeforehandCommonAttribute
    {
        public int Width { get; set; }

        public override int Stage
        {
            // At 18, the saved address is already in my_state when plugins of the data band run.
            get { return DataStage - 2; }
        }

        public override void Beforehand(IDictionary myContext)
        {
            // Refuses with 400 when nothing is uploaded and with 415 for an extension outside the
            // image list.
            myContext["my_state"] = UploadedFile.Save(myContext, UploadedFile.Images, Width);
        }
    }

    /// <summary>
    /// 上传文件的记录放入context：originalName（原文件名）、Extension（扩展名），未提交fileName时fileName为原文件名
    /// </summary>
    [Serializable]
    public class FileInsertAttribute : BeforehandCommonAttribute
    {
        public override int Stage
        {
            // At 19: after uploads are saved at 18, and before data writes at 20.
            get { return DataStage - 1; }
        }

        public override void Beforehand(IDictionary myContext)
        {
            HttpPostedFile file = UploadedFile.Posted();
            if (file == null)
                return;
            // Strips any directory part of the client file name. The extension is lower-cased, so
            // "Report.PDF" gives ".pdf".
            string name = Path.GetFileName(file.FileName);
            myContext["originalName"] = name;
            myContext["Extension"] = Path.GetExtension(name).ToLowerInvariant();
            // A fileName sent with the request takes precedence; only an empty or missing one is
            // replaced.
            if (string.IsNullOrEmpty(myContext["fileName"] + string.Empty))
                myContext["fileName"] = name;
        }
    }

    /// <summary>
    /// 保存上传的文件（图片、文档、压缩包、音视频、flash），文件的站点地址放入context["my_state"]
    /// </summary>
    [Serializable]
    public class UploaderAttribute : BeforehandCommonAttribute
    {
        public override int Stage
        {
            get { return DataStage - 2; }
        }

        public override void Beforehand(IDictionary myContext)
        {
            // Uses the wider Files list and never resizes, because the width is 0.
            myContext["my_state"] = UploadedFile.Save(myContext, UploadedFile.Files, 0);
        }
    }

    /// <summary>
    /// 保存内容中引用的远程图片：Key（或其最后一段）为"@字段"时取该字段（默认Content），图片存入上传目录下的Base
    /// （默认用户目录），宽于Width的缩到Width，内容中的地址换为本站地址；取不到的图片保留原地址
    /// </summary>
    [Serializable]
    public class SaveRemoteImageAttribute : BeforehandCommonAttribute
    {
        /// <summary>
        /// Captures the absolute http or https address in an img tag's src attribute, quoted or
        /// not, up to a quote, whitespace or "&gt;".
        /// </summary>
        private static readonly Regex image = new Regex("<img[^>]+src\\s*=\\s*[\"']?(https?://[^\"'\\s>]+)", RegexOptions.IgnoreCase);

        public string Base { get; set; }
        public int Width { get; set; }

        /// <summary>
        /// 在新增、修改之前
        /// </summary>
        public override int Stage
        {
            get { return DataStage - 1; }
        }

        public override void Beforehand(IDictionary myContext)
        {
            // Only the text after the last dot of Key counts: "Shop.Articles.@Body" reads the Body
            // field. A null Key, or one whose last segment has no "@", uses Content.
            string last = (Key ?? string.Empty).Substring((Key ?? string.Empty).LastIndexOf('.') + 1);
            string field = last.StartsWith("@") ? last.Substring(1) : "Content";
            string content = myContext[field] as string;
            if (string.IsNullOrEmpty(content))
                return;
            // Skips images already on this host (same authority, port included) and src values
            // that do not parse as absolute URIs.
            string host = HttpContext.Current.Request.Url.Authority;
            foreach (Match match in image.Matches(content))
            {
                string url = match.Groups[1].Value;
                Uri uri;
                if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || string.Equals(uri.Authority, host, StringComparison.OrdinalIgnoreCase))
                    continue;
                // When Download returns null, the remote address stays in the content. Otherwise
                // Replace swaps every occurrence of that address for the local one.
                string local = UploadedFile.Download(myContext, uri, Base, Width);
                if (local != null)
                    content = content.Replace(url, local);
            }
            // The field is written back even when nothing was replaced.
            myContext[field] = content;
        }
    }

    /// <summary>
    /// 附件操作。Upload：保存上传的附件，站点地址放入context["my_state"]；
    /// Deletion：删除context[TargetKey]所指的附件记录及其文件（记录的FilePathKey列；记录已被本次请求删除时取删除前读出的context[语句ID]），
    /// 删除的条数放入context["AttachementKey"]
    /// </summary>
    [Serializable]
    public class AttachmentAttribute : BeforehandCommonAttribute
    {
        public enum OperationType
        {
            Upload,
            Deletion
        }

        public OperationType Operation { get; set; }
        public string TargetKey { get; set; }
        public string FilePathKey { get; set; }

        public override int Stage
        {
            // DataStage - 2, the same slot as the upload plugins, so a deletion runs after any
            // DataStage - 1 plugins have not yet started and before data writes.
            get { return DataStage - 2; }
        }

        public override void Beforehand(IDictionary myContext)
        {
            if (Operation == OperationType.Upload)
            {
                myContext["my_state"] = UploadedFile.Save(myContext, UploadedFile.Files, 0);
                return;
            }
            // Deletion: the record is looked up by ID alone, taken from context[TargetKey] or
            // context["ID"]. The Hashtable compares keys without regard to case.
            string key = Key ?? "Jobmate.Attachments";
            Map map = GetMap(key);
            string statement = GetStatementID(key, StatementID);
            Hashtable target = new Hashtable(StringComparer.OrdinalIgnoreCase);
            target["ID"] = myContext[TargetKey ?? "ID"];
            IDictionary record = map.Get(statement, target);
            // If the record no longer exists, the row read earlier in the request is taken from
            // the context under the statement ID.
            IDictionary read = record ?? myContext[statement] as IDictionary;
            object path = read != null ? read[FilePathKey] : null;
            // An existing record is deleted here, and the count comes from that delete. Otherwise
            // the count is taken from my_state, or 0 when my_state is absent.
            int deleted = record != null ? map.Delete(statement, target) : Convert.ToInt32(myContext["my_state"] ?? 0);
            // The file is removed only when at least one row was deleted; an empty path is ignored
            // by Delete.
            if (deleted > 0)
                UploadedFile.Delete(myContext, path + string.Empty);
            myContext["AttachementKey"] = deleted;
        }
    }

    /// <summary>
    /// 上传文件的保存：存入应用程序的上传目录（SavedFileDirectory，默认~/upload/）下的 users/用户ID/
    /// </summary>
    internal static class UploadedFile
    {
        public static readonly string[] Images = { ".gif", ".png", ".jpg", ".jpeg", ".bmp" };

        /// <summary>
        /// Save and Download compare lower-cased extensions by exact match with Array.IndexOf, so
        /// entries must be lower case with a leading dot.
        /// </summary>
        public static readonly string[] Files = { ".gif", ".png", ".jpg", ".jpeg", ".bmp", ".doc", ".docx", ".xls", ".xlsx",
            ".ppt", ".pptx", ".pdf", ".txt", ".rtf", ".wps", ".zip", ".rar", ".7z", ".swf", ".flv", ".mp3", ".mp4",
            ".wmv", ".wma", ".wav", ".mid", ".avi", ".mov", ".mpg", ".mpeg", ".rm", ".rmvb" };

        /// <summary>
        /// 请求中第一个非空的上传文件
        /// </summary>
        public static HttpPostedFile Posted()
        {
            HttpFileCollection files = HttpContext.Current.Request.Files;
            for (int i = 0; i < files.Count; i++)
            {
                // Empty file inputs have zero length and are skipped, so the first field with
                // content wins.
                if (files[i] != null && files[i].ContentLength > 0)
                    return files[i];
            }
            return null;
        }

        public static string Root(IDictionary myContext)
        {
            IDictionary application = myContext["Application"] as IDictionary;
            string root = application == null ? null : application["SavedFileDirectory"] as string;
            // No Application dictionary in the context, or an empty SavedFileDirectory, both give
            // "~/upload/".
            return string.IsNullOrEmpty(root) ? "~/upload/" : root;
        }

        /// <summary>
        /// 保存上传的文件，返回其站点地址；没有文件或类型不允许时拒绝请求
        /// </summary>
        public static string Save(IDictionary myContext, string[] allowed, int width)
        {
            HttpPostedFile file = Posted();
            if (file == null)
                BeforehandCommonAttribute.Refuse(400, "没有上传文件");
            string extension = Path.GetExtension(file.FileName).ToLowerInvariant();
            if (Array.IndexOf(allowed, extension) < 0)
                BeforehandCommonAttribute.Refuse(415, "不允许上传的文件类型：" + extension);
            // Files go to the upload root under users/<userid>/. With no userid the folder is just
            // "users".
            string url = NewFile(myContext, "users/" + myContext["userid"], extension);
            using (Stream input = file.InputStream)
                Write(input, HttpContext.Current.Server.MapPath(url), width);
            return url;
        }

        /// <summary>
        /// 下载远程图片存入上传目录，返回其站点地址；不是图片或取不到时为null
        /// </summary>
        public static string Download(IDictionary myContext, Uri uri, string folder, int width)
        {
            // Network failures give null, and so do ArgumentException cases, which include data
            // System.Drawing cannot read as an image while resizing. The caller then keeps the
            // remote address.
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
                // Waits at most 10000 ms (10 seconds) for a response.
                request.Timeout = 10000;
                using (WebResponse response = request.GetResponse())
                {
                    string type = response.ContentType ?? string.Empty;
                    // The extension is taken from the URL path first, so "/a/b.JPG" gives ".jpg".
                    string extension = Path.GetExtension(uri.AbsolutePath).ToLowerInvariant();
                    if (!type.StartsWith("image/", StringComparison.OrdinalIgnoreCase))
                        return null;
                    // Otherwise it comes from the content type: "image/jpeg; charset=x" becomes
                    // ".jpg", while "image/webp" becomes ".webp", fails the next check, and
                    // returns null.
                    if (Array.IndexOf(Images, extension) < 0)
                        extension = "." + type.Substring(6).Split(';')[0].Trim().Replace("jpeg", "jpg");
                    if (Array.IndexOf(Images, extension) < 0)
                        return null;
                    // An empty folder falls back to the user's folder. A given folder is relative
                    // to the upload root.
                    string url = NewFile(myContext, string.IsNullOrEmpty(folder) ? "users/" + myContext["userid"] : folder, extension);
                    using (Stream input = response.GetResponseStream())
                        Write(input, HttpContext.Current.Server.MapPath(url), width);
                    return url;
                }
            }
            catch (WebException)
            {
                return null;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// 删除上传目录中的文件
        /// </summary>
        public static void Delete(IDictionary myContext, string url)
        {
            if (string.IsNullOrEmpty(url))
                return;
            string root = Path.GetFullPath(HttpContext.Current.Server.MapPath(Root(myContext))).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string path = Path.GetFullPath(HttpContext.Current.Server.MapPath(url));
            if (path.StartsWith(root, StringComparison.Ordinal) && File.Exists(path))
                File.Delete(path);
        }

        private static string NewFile(IDictionary myContext, string folder, string extension)
        {
            // A root of "~/upload/" and folder "users/42" give "~/upload/users/42/"; the folder is
            // created when missing.
            string directory = VirtualPathUtility.AppendTrailingSlash(Root(myContext) + folder.Trim('/'));
            Directory.CreateDirectory(HttpContext.Current.Server.MapPath(directory));
            // The name is a local yyyyMMddHHmmss timestamp plus the first 8 hex digits of a new
            // GUID and the extension. ToAbsolute turns the "~/" path into an application-rooted
            // one.
            return VirtualPathUtility.ToAbsolute(directory + DateTime.Now.ToString("yyyyMMddHHmmss") + Guid.NewGuid().ToString("N").Substring(0, 8) + extension);
        }

        private static void Write(Stream input, string path, int width)
        {
            // With width 0 or less, the stream is copied unchanged. Otherwise it is buffered so it
            // can be read once as an image and, if no resize is needed, read again for the copy.
            if (width > 0)
            {
                MemoryStream data = new MemoryStream();
                input.CopyTo(data);
                data.Position = 0;
                using (System.Drawing.Image picture = System.Drawing.Image.FromStream(data))
                {
                    if (picture.Width > width)
                    {
                        // Keeps the aspect ratio, rounded and at least 1 pixel: 1600x1200 at width
                        // 800 gives 800x600.
                        int height = Math.Max(1, (int)Math.Round((double)picture.Height * width / picture.Width));
                        using (Bitmap small = new Bitmap(width, height))
                        {
                            using (Graphics graphics = Graphics.FromImage(small))
                            {
                                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                                graphics.DrawImage(picture, 0, 0, width, height);
                            }
                            // Saved in the source image's format.
                            small.Save(path, picture.RawFormat);
                        }
                        return;
                    }
                }
                // Images no wider than width rewind the buffer and fall through to the plain copy,
                // so they are stored byte for byte.
                data.Position = 0;
                input = data;
            }
            using (FileStream output = File.Create(path))
                input.CopyTo(output);
        }
    }
}
