/*
 * Serves every request routed to it as a controller action. The factory hands back the same
 * instance, which keeps no per-request fields, and IRequiresSessionState makes session state
 * available. ProcessRequest turns the path into a controller type and action method, and records
 * the controller folder and action name in HttpContext.Items for TemplateName. It then gathers
 * attributes, lets prepare keep and order the plugins, and runs their Beforehand or Proceed steps.
 * Next it invokes the action with a shared case-insensitive dictionary, runs the Afterward steps
 * and writes the result. An unknown path or action gives a 404.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Web;
using System.Web.SessionState;
using Ralvinex.Core;
using Ralvinex.View.Plugins;

namespace Ralvinex.View
{
    /// <summary>
    /// 控制器调用：/命名空间…/控制器/动作.aspx 调用控制器程序集中“程序集名.命名空间….控制器”类的公共方法“动作”（不区分大小写）。
    /// 插件取自方法、类及基类中同名方法（派生类已有的插件类型不再取），按阶段执行；
    /// IDictionary结果输出为JSON，有[Template]/[TemplateFolder]时以模板输出；字符串原样输出；其它值输出其文本
    /// </summary>
    public class ControllerHandler : IHttpHandlerFactory, IHttpHandler, IRequiresSessionState
    {
        /// <summary>
        /// These Items keys are written per request by ProcessRequest and read by TemplateName, so
        /// TemplateName only works while a controller request is being processed.
        /// </summary>
        private const string FolderItem = "Ralvinex.View.ControllerFolder";
        private const string ActionItem = "Ralvinex.View.ActionName";

        public IHttpHandler GetHandler(HttpContext context, string requestType, string url, string pathTranslated)
        {
            return this;
        }

        public void ReleaseHandler(IHttpHandler handler)
        {
        }

        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext http)
        {
            // Example: "~/Admin/User/List.aspx" gives the parts Admin, User and List.aspx, the
            // action "List", and the type name ControllerAssemblyName plus ".Admin.User", which is
            // looked up ignoring case.
            string[] parts = http.Request.AppRelativeCurrentExecutionFilePath.TrimStart('~', '/').Split('/');
            string actionName = System.IO.Path.GetFileNameWithoutExtension(parts[parts.Length - 1]);
            Assembly assembly = Assembly.Load(Const.ControllerAssemblyName);
            // A path with a single segment has no controller folder, so it ends in a 404.
            Type type = parts.Length < 2 ? null
                : assembly.GetType(Const.ControllerAssemblyName + "." + string.Join(".", parts, 0, parts.Length - 1), false, true);
            // Abstract types are skipped because they cannot be created.
            MethodInfo method = type == null || type.IsAbstract ? null : findAction(type, actionName);
            if (method == null)
                throw new HttpException(404, "找不到 " + http.Request.Path);

            // A new controller is created per request; passing true allows a non-public
            // parameterless constructor.
            object controller = Activator.CreateInstance(type, true);
            // The folder is taken from the found type, so its casing follows the class:
            // "admin/user/list.aspx" still records "Admin/User".
            http.Items[FolderItem] = type.FullName.Substring(Const.ControllerAssemblyName.Length + 1).Replace('.', '/');
            http.Items[ActionItem] = method.Name;
            // The same dictionary reaches every plugin and the action, so values placed by plugins
            // are visible to the action; applicationPath is always present.
            IDictionary context = new Hashtable(StringComparer.OrdinalIgnoreCase);
            context["applicationPath"] = ViewUtility.ApplicationUrl;
            List<Attribute> attributes = collect(type, method);
            List<Attribute> plugins = prepare(attributes, controller, method.Name);

            // prepare keeps only BeforehandCommonAttribute and ProceedPlugin items, so the cast in
            // the else branch holds.
            foreach (Attribute plugin in plugins)
            {
                if (plugin is BeforehandCommonAttribute)
                    ((BeforehandCommonAttribute)plugin).Beforehand(context);
                else
                    ((ProceedPlugin)plugin).Proceed(context);
            }
            object result;
            try
            {
                result = method.Invoke(controller, new object[] { context });
            }
            catch (TargetInvocationException ex)
            {
                // Rethrows the action's own exception with its stack trace kept, instead of the
                // reflection wrapper. The throw after it never runs, but it lets result count as
                // assigned.
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
            // Afterward steps run in the same stage order, and only when the action did not throw.
            foreach (Attribute plugin in plugins)
            {
                if (plugin is AfterwardCommonAttribute)
                    ((AfterwardCommonAttribute)plugin).Afterward(context);
            }
            // write receives all collected attributes, not only the plugins, so template
            // attributes are seen there.
            write(http.Response, method, attributes, result);
        }

        /// <summary>
        /// 当前动作的模板名：控制器目录/name（默认动作名）
        /// </summary>
        public static string TemplateName(string name)
        {
            // Example: folder "Admin/User", action "List" and a null name give "Admin/User/List".
            return HttpContext.Current.Items[FolderItem] + "/" + (name ?? HttpContext.Current.Items[ActionItem]);
        }

        private static MethodInfo findAction(Type type, string actionName)
        {
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                ParameterInfo[] parameters = method.GetParameters();
                // The parameter must be exactly IDictionary. Inherited public methods count, and
                // the first match GetMethods returns is used.
                if (string.Equals(method.Name, actionName, StringComparison.OrdinalIgnoreCase)
                    && parameters.Length == 1 && parameters[0].ParameterType == typeof(IDictionary))
                    return method;
            }
            return null;
        }

        /// <summary>
        /// 方法、基类同名方法、类上的特性；较派生处已有的特性类型不再从基类方法与类上取
        /// </summary>
        private static List<Attribute> collect(Type type, MethodInfo method)
        {
            List<Attribute> result = new List<Attribute>();
            HashSet<Type> seen = new HashSet<Type>();
            // Method attributes are read without inheritance because the base methods are walked
            // explicitly below.
            add(result, seen, method.GetCustomAttributes(false));
            for (Type current = method.DeclaringType.BaseType; current != null; current = current.BaseType)
            {
                List<object> found = new List<object>();
                // Every same-named method declared on that base class, public or not, counts
                // regardless of its parameters.
                foreach (MethodInfo baseMethod in current.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (baseMethod.Name == method.Name)
                        found.AddRange(baseMethod.GetCustomAttributes(false));
                }
                add(result, seen, found.ToArray());
            }
            // Class attributes include inherited ones, so base-class attributes of types not yet
            // seen are added last.
            add(result, seen, type.GetCustomAttributes(true));
            return result;
        }

        private static void add(List<Attribute> result, HashSet<Type> seen, object[] attributes)
        {
            // Types are added to seen only after the whole level, so several attributes of one
            // type at the same level are all kept. For example, a method with [Log] and a base
            // method with [Log] and [X] give the method's Log and the base method's X.
            List<Type> level = new List<Type>();
            foreach (Attribute attribute in attributes)
            {
                if (seen.Contains(attribute.GetType()))
                    continue;
                result.Add(attribute);
                level.Add(attribute.GetType());
            }
            seen.UnionWith(level);
        }

        /// <summary>
        /// 插件按阶段排序；Key（或CacheKey）为空或为"Mapping"时取控制器的Mapping，一段的Key为Mapping中的语句
        /// </summary>
        private static List<Attribute> prepare(List<Attribute> attributes, object controller, string methodName)
        {
            // Mapping is read by reflection and used only when it is a string; without it, keys
            // are left unchanged.
            PropertyInfo mappingProperty = controller.GetType().GetProperty("Mapping");
            string mapping = mappingProperty == null ? null : mappingProperty.GetValue(controller, null) as string;
            List<Attribute> plugins = new List<Attribute>();
            foreach (Attribute attribute in attributes)
            {
                if (!(attribute is BeforehandCommonAttribute) && !(attribute is ProceedPlugin))
                    continue;
                // Example with mapping "Sys.User.List": an empty or "Mapping" key becomes
                // "Sys.User.List". Key "Detail" on a Beforehand plugin that is not a Filter
                // becomes "Sys.User.Detail". Keys that contain a dot stay as they are.
                foreach (string name in new[] { "Key", "CacheKey" })
                {
                    // Only writable string properties named Key or CacheKey are touched.
                    PropertyInfo property = attribute.GetType().GetProperty(name, typeof(string));
                    if (property == null || !property.CanWrite || mapping == null)
                        continue;
                    // GetCustomAttributes builds new attribute objects on each call, so these
                    // writes affect this request only.
                    string key = (string)property.GetValue(attribute, null);
                    if (string.IsNullOrEmpty(key) || key == "Mapping")
                        property.SetValue(attribute, mapping, null);
                    else if (key.IndexOf('.') < 0 && attribute is BeforehandCommonAttribute && !(attribute is Filter))
                        property.SetValue(attribute, string.Join(".", mapping.Split('.'), 0, 2) + "." + key, null);
                }
                // MethodName receives the method's real name, not the casing used in the URL.
                if (attribute is BeforehandCommonAttribute)
                    ((BeforehandCommonAttribute)attribute).MethodName = methodName;
                plugins.Add(attribute);
            }
            // OrderBy is stable, so plugins with equal stages keep their collection order: the
            // method first, then base methods, then the class.
            return plugins.OrderBy(stageOf).ToList();
        }

        private static int stageOf(Attribute plugin)
        {
            return plugin is BeforehandCommonAttribute ? ((BeforehandCommonAttribute)plugin).Stage : ((ProceedPlugin)plugin).Stage;
        }

        private static void write(HttpResponse response, MethodInfo method, List<Attribute> attributes, object result)
        {
            // A null result writes nothing to the body.
            if (result == null)
                return;
            string template = null;
            // The last template attribute in collection order wins; TemplateFolder passes null, so
            // the action name is used.
            foreach (Attribute attribute in attributes)
            {
                if (attribute is TemplateAttribute || attribute is TemplateFolderAttribute)
                    template = TemplateName(attribute is TemplateAttribute ? ((TemplateAttribute)attribute).TemplateName : null);
            }
            response.ContentType = "text/html";
            response.Charset = "utf-8";
            // A template is used only for IDictionary results; other results ignore it.
            if (result is IDictionary && template != null)
            {
                response.Write(TemplateProcess.Output((IDictionary)result, template));
            }
            else if (result is IDictionary)
            {
                // Only JSON output changes the content type from text/html.
                response.ContentType = "application/json";
                response.Write(StringFactory.ConvertJson(result));
            }
            else if (result is bool)
            {
                response.Write((bool)result ? "true" : "false");
            }
            else
            {
                // Strings pass through as they are; other values use the invariant culture, so 3.5
                // writes "3.5" whatever the server's locale.
                response.Write(Convert.ToString(result, CultureInfo.InvariantCulture));
            }
        }
    }
}
