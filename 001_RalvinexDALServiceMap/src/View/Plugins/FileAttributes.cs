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
    /// 保存内容中引用的远程图片
    /// </summary>
    [Serializable]
    public class SaveRemoteImageAttribute : BeforehandCommonAttribute
    {
        public string Base { get; set; }
        public int Width { get; set; }

        public override void Beforehand(IDictionary myContext)
        {
            throw new NotImplementedException();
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
