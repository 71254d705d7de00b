/*
 * Reads each setting from appSettings on every property access, and uses the default when the key
 * is missing. TemplatePath maps the virtual path with HostingEnvironment.MapPath, which gives null
 * outside a hosted application.
 */
using System.Configuration;
using System.Web.Hosting;

namespace Ralvinex.View
{
    /// <summary>
    /// 配置值
    /// </summary>
    public static class Const
    {
        /// <summary>
        /// 模板根目录的物理路径（appSettings TemplatePath，默认 ~/Templates）
        /// </summary>
        public static string TemplatePath
        {
            get { return HostingEnvironment.MapPath(setting("TemplatePath", "~/Templates")); }
        }

        /// <summary>
        /// 控制器程序集名（appSettings ControllerAssemblyName，默认 Selberix.Controllers）
        /// </summary>
        public static string ControllerAssemblyName
        {
            get { return setting("ControllerAssemblyName", "Selberix.Controllers"); }
        }

        private static string setting(string key, string value)
        {
            return ConfigurationManager.AppSettings[key] ?? value;
        }
    }
}
