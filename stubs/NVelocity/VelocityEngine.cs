// Stand-in for the NVelocity template engine (not served by any package registry): only the members this project calls, written for it.
// VelocityEngine parses templates (cached by their text) and renders them against a VelocityContext.
using System;
using System.Collections.Generic;
using System.IO;

namespace NVelocity.App
{
    public class VelocityEngine
    {
        private const int MaxCachedTemplates = 1000;
        private readonly Dictionary<string, ParsedTemplate> cache = new Dictionary<string, ParsedTemplate>(StringComparer.Ordinal);
        private readonly object cacheLock = new object();

        public VelocityEngine()
        {
        }

        public bool Evaluate(VelocityContext context, TextWriter writer, string logTag, string template)
        {
            if (writer == null)
            {
                throw new ArgumentNullException(nameof(writer));
            }
            template = template ?? string.Empty;
            ParsedTemplate parsed;
            lock (cacheLock)
            {
                cache.TryGetValue(template, out parsed);
            }
            if (parsed == null)
            {
                // Parsing is side-effect free, so two threads may parse the same text; the last one wins.
                parsed = TemplateParser.Parse(template, logTag);
                lock (cacheLock)
                {
                    if (cache.Count >= MaxCachedTemplates)
                    {
                        cache.Clear();
                    }
                    cache[template] = parsed;
                }
            }
            parsed.Render(context ?? new VelocityContext(), writer);
            return true;
        }
    }
}
