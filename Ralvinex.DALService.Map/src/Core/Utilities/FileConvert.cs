/*
 * Derives the .swf path by replacing the extension, so report.docx becomes report.swf in the same
 * folder. Passes both paths to OfficeToSwf.SwfPrinter.Print and returns the derived path without
 * checking that the file exists.
 */
using System.IO;

namespace Ralvinex.Core.Utilities
{
    public static class FileConvert
    {
        /// <summary>
        /// Office文件转为swf（与原文件同目录同名），返回其物理路径；转换由stubs/OfficeToSwf的替身完成
        /// </summary>
        public static string PrintFlash(string filePath)
        {
            string swf = Path.ChangeExtension(filePath, ".swf");
            OfficeToSwf.SwfPrinter.Print(filePath, swf);
            return swf;
        }
    }
}
