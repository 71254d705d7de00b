/*
 * Builds INVelocityEngine objects that share one VelocityEngine and differ only in how a template
 * name becomes template text. The memory engine takes the name as the text itself, the assembly
 * engine reads a matching embedded resource, and the file engine reads a file under a directory.
 * Process loads the text, caches it if asked, then evaluates it with the caller's dictionary as
 * the Velocity context and returns the rendered string. Only the assembly engine honors
 * cacheTemplate; the memory and file engines always pass false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using global::NVelocity;
using global::NVelocity.App;

namespace Ralvinex.Core.NVelocity
{
    /// <summary>
    /// 模板引擎工厂：内存、程序集资源、文件三种模板来源
    /// </summary>
    public static class NVelocityEngineFactory
    {
        private static readonly VelocityEngine engine = new VelocityEngine();

        public static INVelocityEngine CreateNVelocityMemoryEngine(bool cacheTemplate)
        {
            // Name and text are the same string here, and nothing is cached even when
            // cacheTemplate is true.
            return new Engine(template => template, false);
        }

        public static INVelocityEngine CreateNVelocityAssemblyEngine(string assemblyName, bool cacheTemplate)
        {
            return new Engine(name =>
            {
                // The assembly is loaded by name on every uncached load. The first resource in
                // manifest order that equals the name, or ends with "." plus the name, is read, so
                // "list.vm" matches "A.Templates.list.vm".
                Assembly assembly = Assembly.Load(assemblyName);
                foreach (string resource in assembly.GetManifestResourceNames())
                {
                    if (resource == name || resource.EndsWith("." + name))
                    {
                        using (StreamReader reader = new StreamReader(assembly.GetManifestResourceStream(resource)))
                            return reader.ReadToEnd();
                    }
                }
                // When no resource matches, this throws, naming the assembly and the template.
                throw new FileNotFoundException(assemblyName + "中不存在模板：" + name);
            }, cacheTemplate);
        }

        public static INVelocityEngine CreateNVelocityFileEngine(string templateDirectory, bool cacheTemplate)
        {
            // Leading slashes are trimmed because Path.Combine returns the second part alone when
            // it is rooted; "/a/b.vm" therefore resolves under templateDirectory.
            return new Engine(name => File.ReadAllText(Path.Combine(templateDirectory, name.TrimStart('/', '\\'))), false);
        }

        private class Engine : INVelocityEngine
        {
            /// <summary>
            /// Static, so every caching Engine shares it, keyed by the template name alone.
            /// </summary>
            private static readonly Dictionary<string, string> cache = new Dictionary<string, string>();
            private readonly Func<string, string> load;
            private readonly bool cacheTemplate;

            public Engine(Func<string, string> load, bool cacheTemplate)
            {
                this.load = load;
                this.cacheTemplate = cacheTemplate;
            }

            public string Process(IDictionary context, string template)
            {
                string text;
                // The lock also covers loading, so concurrent first loads run one at a time.
                lock (cache)
                {
                    if (!cacheTemplate || !cache.TryGetValue(template, out text))
                    {
                        text = load(template);
                        if (cacheTemplate)
                            cache[template] = text;
                    }
                }
                StringWriter writer = new StringWriter();
                // A null context becomes an empty Hashtable; the template name is passed as the
                // log tag.
                engine.Evaluate(new VelocityContext(context ?? new Hashtable()), writer, template, text);
                return writer.ToString();
            }
        }
    }
}
