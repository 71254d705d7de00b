using System;

namespace Ralvinex.Core.Utilities
{
    public static class FileConvert
    {
        /// <summary>
        /// Office文件转为swf，返回其物理路径
        /// </summary>
        public static string PrintFlash(string filePath)
        {
            throw new NotImplementedException();
        }
    }
}
