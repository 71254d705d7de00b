using System;
using System.Collections;
using System.IO;
using System.Web;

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
            string path = HttpContext.Current.Server.MapPath(DeleteFilePath);
            if (File.Exists(path))
                File.Delete(path);
        }
    }

    /// <summary>
    /// 保存上传的图片
    /// </summary>
    [Serializable]
    public class ImageUploadAttribute : BeforehandCommonAttribute
    {
        public int Width { get; set; }

        public override void Beforehand(IDictionary myContext)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// 新增上传文件的记录
    /// </summary>
    [Serializable]
    public class FileInsertAttribute : BeforehandCommonAttribute
    {
        public override void Beforehand(IDictionary myContext)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// 保存上传的文件
    /// </summary>
    [Serializable]
    public class UploaderAttribute : BeforehandCommonAttribute
    {
        public override void Beforehand(IDictionary myContext)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// 保存内容中引用的远程图片：Key第三段（去掉@，默认Content）为内容字段，其中其它站点的&lt;img src&gt;
    /// 下载到 ~/upload/Base（默认remote）/ 并改为本站地址；下载失败时保留原地址
    /// </summary>
    [Serializable]
    public class SaveRemoteImageAttribute : BeforehandCommonAttribute
    {
        public string Base { get; set; }
        public int Width { get; set; }

        /// <summary>
        /// 在写入数据之前
        /// </summary>
        public override int Stage
        {
            get { return CheckStage + 5; }
        }

        public override void Beforehand(IDictionary myContext)
        {
            string[] parts = (Key ?? string.Empty).Split('.');
            string field = parts.Length > 2 ? parts[2].TrimStart('@') : "Content";
            string content = myContext[field] as string;
            if (string.IsNullOrEmpty(content))
                return;
            HttpContext http = HttpContext.Current;
            string folder = "~/upload/" + (Base ?? "remote") + "/";
            myContext[field] = System.Text.RegularExpressions.Regex.Replace(content, @"(<img\b[^>]*?\bsrc\s*=\s*[""']?)(https?://[^""'\s>]+)", match =>
            {
                Uri uri;
                if (!Uri.TryCreate(match.Groups[2].Value, UriKind.Absolute, out uri)
                    || string.Equals(uri.Host, http.Request.Url.Host, StringComparison.OrdinalIgnoreCase))
                    return match.Value;
                string extension = Path.GetExtension(uri.AbsolutePath);
                string name = Guid.NewGuid().ToString("N") + (extension.Length > 1 && extension.Length <= 5 ? extension : ".jpg");
                try
                {
                    Directory.CreateDirectory(http.Server.MapPath(folder));
                    using (System.Net.WebClient client = new System.Net.WebClient())
                        client.DownloadFile(uri, http.Server.MapPath(folder + name));
                }
                catch (System.Net.WebException)
                {
                    return match.Value;
                }
                return match.Groups[1].Value + VirtualPathUtility.ToAbsolute(folder + name);
            }, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }
    }

    /// <summary>
    /// 附件操作
    /// </summary>
    [Serializable]
    public class AttachmentAttribute : BeforehandCommonAttribute
    {
        public enum OperationType
        {
            Deletion
        }

        public OperationType Operation { get; set; }
        public string TargetKey { get; set; }
        public string FilePathKey { get; set; }

        public override void Beforehand(IDictionary myContext)
        {
            throw new NotImplementedException();
        }
    }
}
