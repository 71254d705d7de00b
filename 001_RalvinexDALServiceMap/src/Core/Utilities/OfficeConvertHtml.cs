using System;

namespace Ralvinex.Core.Utilities
{
    public static class OfficeConvertHtml
    {
        /// <summary>
        /// Word文件转为html，返回html文件的物理路径
        /// </summary>
        public static string WordToHtml(string wordFilePath)
        {
            throw new NotImplementedException();
        }
    }
}
