/*
 * Wraps file system calls for listing, checking, deleting, reading and writing files. Listings
 * come back as lists of Hashtables, so they serialize to JSON arrays of objects. Paths are used as
 * given, and all text is read and written as UTF-8.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Ralvinex.Core.Files
{
    /// <summary>
    /// 文件操作
    /// </summary>
    public static class FileOpt
    {
        /// <summary>
        /// 子目录列表：Name、Path、ID（加密的目录，ViewUtility.GetDESDPath解出）
        /// </summary>
        public static object AllDirectory(string path)
        {
            IList<IDictionary> list = new List<IDictionary>();
            // A missing directory yields an empty list rather than an exception.
            if (Directory.Exists(path))
            {
                foreach (string directory in Directory.GetDirectories(path))
                    list.Add(new Hashtable { { "Name", Path.GetFileName(directory) }, { "Path", directory }, { "ID", Ralvinex.View.ViewUtility.GetDESEPath(directory) } });
            }
            return list;
        }

        /// <summary>
        /// 文件列表：Name、Path、Length、LastWriteTime
        /// </summary>
        public static object AllDirectoryFiles(string path)
        {
            IList<IDictionary> list = new List<IDictionary>();
            if (Directory.Exists(path))
            {
                foreach (string file in Directory.GetFiles(path))
                {
                    FileInfo info = new FileInfo(file);
                    // Length is the size in bytes; LastWriteTime is in local time.
                    list.Add(new Hashtable { { "Name", info.Name }, { "Path", file }, { "Length", info.Length }, { "LastWriteTime", info.LastWriteTime } });
                }
            }
            return list;
        }

        public static bool HasFile(string path)
        {
            return File.Exists(path);
        }

        public static void FileDel(string path)
        {
            // Deleting a file that does not exist does not throw, but a missing parent directory
            // does.
            File.Delete(path);
        }

        public static void WriteFile(string path, string content)
        {
            // Creates any missing parent directories first, so writing into a new folder works; an
            // existing file is overwritten.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Encoding.UTF8 writes a byte order mark at the start of the file.
            File.WriteAllText(path, content, Encoding.UTF8);
        }

        public static string ReadFile(string path)
        {
            return File.ReadAllText(path, Encoding.UTF8);
        }
    }
}
