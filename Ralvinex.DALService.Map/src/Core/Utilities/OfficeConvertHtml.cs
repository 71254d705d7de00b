/*
 * Runs soffice as a child process to convert a Word file to HTML beside it, and counts the
 * conversion as done only when the expected .html file appears.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Ralvinex.Core.Utilities
{
    public static class OfficeConvertHtml
    {
        /// <summary>
        /// Word文件转为html（LibreOffice无界面转换，与原文件同目录同名），返回html文件的物理路径
        /// </summary>
        public static string WordToHtml(string wordFilePath)
        {
            if (!File.Exists(wordFilePath))
                throw new FileNotFoundException("Word文件不存在", wordFilePath);
            string directory = Path.GetDirectoryName(wordFilePath);
            string html = Path.Combine(directory, Path.GetFileNameWithoutExtension(wordFilePath) + ".html");
            // Removing any earlier output first makes the later existence check reflect this run;
            // File.Delete does not throw when the file is absent.
            File.Delete(html);
            // Gives these conversions their own LibreOffice profile under the temp folder, passed
            // as a file URI as -env:UserInstallation expects.
            string profile = new Uri(Path.Combine(Path.GetTempPath(), "ralvinex-libreoffice")).AbsoluteUri;
            // soffice must be found on the PATH of the process.
            ProcessStartInfo start = new ProcessStartInfo("soffice")
            {
                Arguments = "-env:UserInstallation=" + profile + " --headless --norestore --convert-to html --outdir \""
                    + directory + "\" \"" + wordFilePath + "\"",
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                // The limit is 120000 ms, which is two minutes; past it the process is killed and
                // a TimeoutException is thrown.
                if (!process.WaitForExit(120000))
                {
                    process.Kill();
                    throw new TimeoutException("Word转html超时：" + wordFilePath);
                }
                // The exit code is not checked; a missing html file raises an error that carries
                // the captured output.
                if (!File.Exists(html))
                    throw new InvalidOperationException("Word转html失败：" + output);
            }
            return html;
        }
    }
}
