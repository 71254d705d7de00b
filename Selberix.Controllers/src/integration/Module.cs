/*
 * Controller for the module table named by Mapping, which also serves as the key for the user and
 * whole caches cleared after the base cache. Package lists directories and files under a requested
 * path, falling back to the template root when the path is empty or resolves outside it; the two
 * role methods return their context unchanged.
 */
using System;
using System.Collections;

using Ralvinex.Core.Files;
using Ralvinex.View;

using Selberix.Controllers.Abstract;
using Ralvinex.View.Plugins;
using Selberix.Controllers.Plugins;

namespace Selberix.Controllers.integration
{
    /// <summary>
    /// 模块控制器
    /// </summary>
    public partial class Module : ControllerProperty
    {

        /// <summary>
        /// 表名
        /// </summary>
        public override string Mapping
        {
            get { return "Jobmate.Admin_Module"; }
        }



        [UserCachePlugin]
        [WholeCachePlugin]
        protected override void clearCache(IDictionary context)
        {
            base.clearCache(context);
            new UserCachePlugin { CacheKey = Mapping }.ClearCacheKey(context);
            new WholeCachePlugin { CacheKey = Mapping }.ClearCacheKey(context);
        }

        /// <summary>
        /// 为视图准备数据,基于列表的需要预读入数据
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [MyLogin]
        [MyRoleCheck]
        [QueryData]
        public virtual IDictionary Package(IDictionary context)
        {
            // Appending an empty string turns a null value into an empty string instead of null.
            string path = context["path"] + string.Empty;
            // A requested path that resolves outside the template root, such as one climbing out
            // with "..", is replaced by the root itself, so the listing stays within it.
            if (string.IsNullOrEmpty(path) || !IsUnderTemplatePath(path)) path = Const.TemplatePath;

            context.Add("dirlist", FileOpt.AllDirectory(path));
            context.Add("filelist", FileOpt.AllDirectoryFiles(path));

            return context;
        }

        private static bool IsUnderTemplatePath(string path)
        {
            char[] separators = { System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar };
            // An empty template path is treated as the current directory.
            string basePath = string.IsNullOrEmpty(Const.TemplatePath) ? "." : Const.TemplatePath;
            // Both paths are made absolute and end in exactly one separator so the prefix test
            // matches whole folder names: a root of /t becomes /t/, and /t2 becomes /t2/, which
            // does not start with /t/.
            string root = System.IO.Path.GetFullPath(basePath).TrimEnd(separators) + System.IO.Path.DirectorySeparatorChar;
            string full = System.IO.Path.GetFullPath(path).TrimEnd(separators) + System.IO.Path.DirectorySeparatorChar;
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 获取模块加入角色的列表
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [MyLogin]
        [MyRoleCheck]
        [QueryData]
        [Ralvinex.View.Plugins.Select]
        public virtual IDictionary SetRole(IDictionary context)
        {
            return context;
        }

        /// <summary>
        /// 获取模块加入act的角色列表
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        [Ralvinex.View.Plugins.Update]
        [Ralvinex.View.Plugins.Data]
        [MyRoleCheck]
        public virtual IDictionary SetRoleAction(IDictionary context)
        {
            return context;
        }
    }
}
