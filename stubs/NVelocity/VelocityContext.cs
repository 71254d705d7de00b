// Stand-in for the NVelocity template engine (not served by any package registry): only the members this project calls, written for it.
// VelocityContext holds the template variables; ParseErrorException reports template syntax errors.
using System;
using System.Collections;
using System.Collections.Generic;

namespace NVelocity
{
    public class VelocityContext
    {
        private readonly Dictionary<string, object> local = new Dictionary<string, object>(StringComparer.Ordinal);
        private readonly IDictionary values;

        public VelocityContext()
        {
        }

        public VelocityContext(IDictionary values)
        {
            this.values = values;
        }

        public object Get(string key)
        {
            if (key == null)
            {
                return null;
            }
            object value;
            if (local.TryGetValue(key, out value))
            {
                return value;
            }
            return values == null ? null : LookupExact(values, key);
        }

        public void Put(string key, object value)
        {
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }
            local[key] = value;
        }

        // Fallback used by the engine: a backing key equal to `key` ignoring case, unless the local layer shadows it.
        internal object GetIgnoreCase(string key)
        {
            if (values == null || local.ContainsKey(key))
            {
                return null;
            }
            return LookupIgnoreCase(values, key);
        }

        internal bool TryGetLocal(string key, out object value)
        {
            return local.TryGetValue(key, out value);
        }

        // Puts back a local entry saved with TryGetLocal, or removes it when there was none.
        internal void RestoreLocal(string key, bool had, object value)
        {
            if (had)
            {
                local[key] = value;
            }
            else
            {
                local.Remove(key);
            }
        }

        internal static object LookupExact(IDictionary dictionary, object key)
        {
            try
            {
                return dictionary.Contains(key) ? dictionary[key] : null;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        internal static object LookupIgnoreCase(IDictionary dictionary, string key)
        {
            foreach (DictionaryEntry entry in dictionary)
            {
                var name = entry.Key as string;
                if (name != null && string.Equals(name, key, StringComparison.OrdinalIgnoreCase))
                {
                    return entry.Value;
                }
            }
            return null;
        }
    }

    public class ParseErrorException : Exception
    {
        public ParseErrorException(string message)
            : base(message)
        {
        }
    }
}
