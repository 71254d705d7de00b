/*
 * Handles upload-related actions for an editor. Each action receives a plugin context dictionary
 * and returns either a raw context value or a hand-built single-quoted JSON string. Most actions
 * only echo context["my_state"] back to the caller, and none of them sets that entry itself. The
 * two image upload actions also copy that value into ImageURL, add a fresh ID and the CompanyFiles
 * post type, and then run an InsertAttribute over the same context. ImageManager instead lists
 * image files in the calling user's folder, using IsWithinDirectory to keep the lookup under the
 * shared users folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Web;
using Ralvinex.Core;
using Ralvinex.View;
using Ralvinex.View.Plugins;
using Selberix.Controllers.Plugins;

namespace Selberix.Controllers.integration 
{
    /// <summary>
    ///  编辑器上传控制器。
    /// </summary>
    public class Editor
    {
        /// <summary>
        /// 测试action。
        /// </summary>
        /// <param name="context">插件上下文。</param>
        /// <returns></returns>
        [MyRoleCheck]
        [Uploader]
        [FileInsert]
        [UserLogger]
        public virtual Object TestAction(IDictionary context)
        {
            return context["my_state"];
        }

        /// <summary>
        /// 测试action。
        /// </summary>
        /// <param name="context">插件上下文。</param>
        /// <returns></returns>
        [MyRoleCheck]
        [QueryData]
        public virtual Object Doc2HTML(IDictionary context)
        {
            // Returns the whole context dictionary rather than one entry, so every key present
            // when the body runs goes back to the caller.
            return context;
        }

        /// <summary>
        /// 测试action。
        /// </summary>
        /// <param name="context">插件上下文。</param>
        /// <returns></returns>
        [MyRoleCheck]
        [QueryData]
        public virtual Object Office2SWF(IDictionary context)
        {
            // Like Doc2HTML, this hands back the entire context unchanged.
            return context;
        }

        /// <summary>
        /// 编辑器图片上传 action。
        /// </summary>
        /// <param name="context">插件上下文。</param>
        /// <returns></returns>
        [MyRoleCheck]
        [ImageUpload, FileInsert]
        [UserLogger]
        public virtual Object EditorImageUploaderAction(IDictionary context)
        {
            // ImageURL, ID and PostType are written before the insert below runs, because
            // Beforehand receives this same dictionary.
            context["ImageURL"] = context["my_state"];
            // Each call gets a fresh long ID, so two uploads of the same file still produce
            // separate entries.
            context["ID"] = StringFactory.GetLongID();
            context["PostType"] = PostType.CompanyFiles;

            // The insert is built and run by hand with a fixed key, working on the dictionary just
            // filled above.
            InsertAttribute insert = new InsertAttribute();
            insert.Key = "Jobmate.Images.Images";
            insert.Beforehand(context);
            // The reply echoes ImageURL, which is my_state, in an {'err','msg'} shape with an
            // empty err; the editor Flash, video and document actions share this shape.
            return "{'err':'','msg':'" + context["ImageURL"] + "'}";
        }


        /// <summary>
        /// 图片上传 action。
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [MyRoleCheck]
        [Uploader, FileInsert]
        [UserLogger]
        [Data]
        public virtual Object ImageUploaderAction(IDictionary context)
        {
            // Appending String.Empty turns a missing or null entry into an empty string, so the
            // Split below never sees null.
            String title = context["pictitle"] + String.Empty;
            String original = context["fileName"] + String.Empty;

            // A comma-separated name keeps only its second part. For example, "a,b" and "a,b,c"
            // both give "b", while a name with no comma, including an empty one, is kept whole.
            String[] str = original.Split(',');
            if (str.Length > 1)
            {
                original = str[1];
            }
            // Title and original pass through JavaScriptStringEncode, so quotes and control
            // characters are escaped inside the single-quoted values; the url goes in as it
            // stands.
            String json = "{'url':'" + context["my_state"] + "','title':'" + HttpUtility.JavaScriptStringEncode(title) + "','original':'" + HttpUtility.JavaScriptStringEncode(original) + "','state':'SUCCESS'}";

            // The JSON is already built at this point, and it is returned unchanged after the
            // context is filled and the insert has run.
            context["ImageURL"] = context["my_state"];
            context["ID"] = StringFactory.GetLongID();
            context["PostType"] = PostType.CompanyFiles;           

            InsertAttribute insert = new InsertAttribute();
            insert.Key = "Jobmate.Images.Images";
            insert.Beforehand(context);


            return json;
        }


        /// <summary>
        /// 文件上传 action。
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [MyRoleCheck]
        [Uploader,FileInsert]
        [UserLogger]
        [Data]
        public virtual Object FileUploaderAction(IDictionary context)
        {
            // fileType comes from the Extension entry and original from originalName, and only
            // originalName is escaped.
            return "{'url':'" + context["my_state"] + "','fileType':'" + context["Extension"] + "','original':'"
                   + HttpUtility.JavaScriptStringEncode(context["originalName"] + String.Empty) + "','state':'SUCCESS'}";
        }

        /// <summary>
        /// 图片管理器action。
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [MyRoleCheck]
        public virtual Object ImageManager(IDictionary context)
        {
            // The list is lowercase, and each file's extension is lowered before lookup, so ".JPG"
            // matches too.
            String[] imageExtensions = new String[] { ".gif", ".png", ".jpg", ".jpeg", ".bmp" };
            String files = String.Empty;

            var config = (IDictionary)context["Application"];
            // path stays virtual (it may start with ~) for building URLs, while root and
            // userDirectory are the physical paths MapPath gives for the users folder and the
            // user's own subfolder.
            String path = config["SavedFileDirectory"] + "users/" + context["userid"];
            String root = HttpContext.Current.Server.MapPath(config["SavedFileDirectory"] + "users");
            DirectoryInfo userDirectory = new DirectoryInfo(HttpContext.Current.Server.MapPath(path));
            // Both the containment check and Exists must hold. Otherwise files stays empty and an
            // empty string is returned.
            if (IsWithinDirectory(root, userDirectory.FullName) && userDirectory.Exists)
            {
                FileInfo[] fs = userDirectory.GetFiles();
                for (int i = 0; i < fs.Length; i++)
                {
                    FileInfo fi = fs[i];
                    if (Array.IndexOf(imageExtensions, fi.Extension.ToLower()) != -1)
                    {
                        // Each URL swaps ~ for the application path and is followed by the
                        // ue_separate_ue marker, so a non-empty result always ends with a marker.
                        // With files a.png and b.txt, only the a.png URL plus one marker is added.
                        files += path.Replace("~", context["applicationPath"] + String.Empty) + "/" + fi.Name + "ue_separate_ue";
                    }
                }
            }
            return files;
        }

        /// <summary>
        /// Returns true only when target lies strictly below root.
        /// </summary>
        private static bool IsWithinDirectory(String root, String target)
        {
            String baseDir = Path.GetFullPath(root).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            String full = Path.GetFullPath(target).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return full.Length > baseDir.Length && full.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Office上传 action。
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [MyRoleCheck]
        [Uploader, FileInsert]
        [UserLogger]
        public virtual Object OfficeUploaderAction(IDictionary context)
        {
            // Returns my_state as a raw value, not wrapped in JSON as the editor actions do.
            return context["my_state"];
        }

        /// <summary>
        /// Doc文件上传 action。
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [MyRoleCheck]
        [Uploader,FileInsert]
        [UserLogger]
        public virtual Object DocUploaderAction(IDictionary context)
        {
            return context["my_state"];
        }

        /// <summary>
        /// Flv文件上传 action。
        /// </summary>
        /// <param name="context">插件上下文。</param>
        /// <returns></returns>
        [MyRoleCheck]
        [Uploader,FileInsert]
        [UserLogger]
        public virtual Object FlvUploaderAction(IDictionary context)
        {
            return context["my_state"];
        }

        /// <summary>
        /// Swf文件上传 action。
        /// </summary>
        /// <param name="context">插件上下文。</param>
        /// <returns></returns>
        [MyRoleCheck]
        [Uploader,FileInsert]
        [UserLogger]
        public virtual Object SwfUploaderAction(IDictionary context)
        {
            return context["my_state"];
        }

        /// <summary>
        /// 编辑器Flash文件上传 action。
        /// </summary>
        /// <param name="context">插件上下文。</param>
        /// <returns></returns>
        [MyRoleCheck]
        [Uploader,FileInsert]
        [UserLogger]
        public virtual Object EditorFlashUploaderAction(IDictionary context)
        {
            // Same {'err','msg'} reply as the editor image action, but without the image insert.
            return "{'err':'','msg':'" + context["my_state"] + "'}";
        }

        /// <summary>
        /// 编辑器Video文件上传 action。
        /// </summary>
        /// <param name="context">插件上下文。</param>
        /// <returns></returns>
        [MyRoleCheck]
        [Uploader,FileInsert]
        [UserLogger]
        public virtual Object EditorVedioUploaderAction(IDictionary context)
        {
            return "{'err':'','msg':'" + context["my_state"] + "'}";
        }

        /// <summary>
        /// 编辑器doc文件上传 action。
        /// </summary>
        /// <param name="context">插件上下文。</param>
        /// <returns></returns>
        [MyRoleCheck]
        [Uploader,FileInsert]
        [UserLogger]
        public virtual Object EditorDocumentUploaderAction(IDictionary context)
        {
            return "{'err':'','msg':'" + context["my_state"] + "'}";
        }

        /// <summary>
        /// 文件上传 action。
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [MyRoleCheck]
        [Uploader,FileInsert]
        [UserLogger]
        public virtual Object DocumentUploaderAction(IDictionary context)
        {
            // Returns my_state as it stands, like the other plain upload actions.
            return context["my_state"];
        }
    }
}
