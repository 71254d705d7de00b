/*
 * Reads an appSettings value by key, returning null when the key is absent.
 */
using System.Configuration;

namespace Ralvinex.Core
{
    public static class ConfigUtil
    {
        public static string GetStr(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
    }
}
