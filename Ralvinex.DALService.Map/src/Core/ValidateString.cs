/*
 * Thin wrappers over the static Regex methods that treat a null input as an empty string; the
 * two-argument IsMatch is case-sensitive.
 */
using System.Text.RegularExpressions;

namespace Ralvinex.Core
{
    /// <summary>
    /// 正则验证与替换
    /// </summary>
    public static class ValidateString
    {
        public static string Replace(string input, string pattern, string replacement)
        {
            // A null pattern or replacement throws ArgumentNullException.
            return Regex.Replace(input ?? string.Empty, pattern, replacement);
        }

        public static bool IsMatch(string input, string pattern)
        {
            return IsMatch(input, pattern, false);
        }

        public static bool IsMatch(string input, string pattern, bool ignoreCase)
        {
            return Regex.IsMatch(input ?? string.Empty, pattern, ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
        }
    }
}
