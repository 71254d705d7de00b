/*
 * Returns true when the text parses as a 32-bit integer; null, overflowing values and decimals
 * give false.
 */
namespace Ralvinex.Core
{
    public static class Validator
    {
        public static bool IsInt(string value)
        {
            int result;
            return int.TryParse(value, out result);
        }
    }
}
