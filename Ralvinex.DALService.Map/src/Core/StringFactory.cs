/*
 * Gathers a hand-written JSON serializer, two key generators and small string helpers. ConvertJson
 * recurses through writeJson, which picks one branch per value in a fixed order and calls
 * writeString for every quoted text. GenerateComb and GetLongID produce keys that grow with time;
 * GetLongID is strictly increasing within the process because it runs under a lock. The shared
 * state is lastLongID, guarded by idLock, and one Random, guarded by locking on itself because
 * Random is not thread-safe.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace Ralvinex.Core
{
    /// <summary>
    /// 字符串工具：JSON、主键、MD5
    /// </summary>
    public static class StringFactory
    {
        private static readonly object idLock = new object();
        private static long lastLongID;
        private static readonly Random random = new Random();

        #region JSON
        public static string ConvertJson(object value)
        {
            StringBuilder builder = new StringBuilder();
            writeJson(builder, value);
            return builder.ToString();
        }

        /// <summary>
        /// Branch order matters: dictionaries are also enumerable, so IDictionary is tested before
        /// IEnumerable, and strings are kept out of the array branch.
        /// </summary>
        private static void writeJson(StringBuilder builder, object value)
        {
            if (value == null || value is DBNull)
            {
                builder.Append("null");
            }
            else if (value is bool)
            {
                builder.Append((bool)value ? "true" : "false");
            }
            else if (value is DateTime)
            {
                // Dates are written as quoted 24-hour year-month-day hour:minute:second text, with
                // no milliseconds or offset.
                writeString(builder, ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss"));
            }
            else if (value is IDictionary)
            {
                builder.Append('{');
                bool first = true;
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    if (!first) builder.Append(',');
                    first = false;
                    // Keys are always written as strings, through their text form.
                    writeString(builder, entry.Key + string.Empty);
                    builder.Append(':');
                    writeJson(builder, entry.Value);
                }
                builder.Append('}');
            }
            else if (value is IEnumerable && !(value is string))
            {
                builder.Append('[');
                bool first = true;
                foreach (object item in (IEnumerable)value)
                {
                    if (!first) builder.Append(',');
                    first = false;
                    writeJson(builder, item);
                }
                builder.Append(']');
            }
            else if (value is IConvertible && Type.GetTypeCode(value.GetType()) >= TypeCode.SByte
                && Type.GetTypeCode(value.GetType()) <= TypeCode.Decimal && !(value is Enum))
            {
                // The type-code range SByte to Decimal covers only the numeric types. Char falls
                // through to the quoted branch. Enums are excluded here because their type code is
                // that of their underlying type, so they are written as their names instead.
                builder.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            else if (value is string || value is ValueType)
            {
                // Guids, chars, enums and other structs are written as quoted text from ToString.
                writeString(builder, value.ToString());
            }
            else
            {
                // 其他对象：写出其公共属性
                IDictionary properties = new OrderedDictionary();
                // Any other object becomes a JSON object of its public instance properties, in
                // reflection order.
                foreach (PropertyInfo property in value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                    properties[property.Name] = property.GetValue(value, null);
                writeJson(builder, properties);
            }
        }

        private static void writeString(StringBuilder builder, string text)
        {
            builder.Append('"');
            foreach (char c in text)
            {
                switch (c)
                {
                    case '"': builder.Append("\\\""); break;
                    case '\\': builder.Append("\\\\"); break;
                    case '\n': builder.Append("\\n"); break;
                    case '\r': builder.Append("\\r"); break;
                    case '\t': builder.Append("\\t"); break;
                    default:
                        if (c < ' ')
                            builder.Append("\\u").Append(((int)c).ToString("x4"));
                        else
                            builder.Append(c);
                        break;
                }
            }
            builder.Append('"');
        }
        #endregion

        #region 主键
        /// <summary>
        /// 按时间排序的GUID：后六个字节为时间
        /// </summary>
        public static Guid GenerateComb()
        {
            // Milliseconds since the fixed base are turned into eight bytes and reversed, so the
            // most significant byte comes first on little-endian hardware. The low six bytes then
            // replace bytes 10 to 15 of a random Guid, and the first ten bytes stay random.
            byte[] bytes = Guid.NewGuid().ToByteArray();
            // Ticks are 100 ns each, so dividing by 10000 gives milliseconds.
            long ticks = (DateTime.UtcNow.Ticks - new DateTime(1900, 1, 1).Ticks) / 10000;
            byte[] time = BitConverter.GetBytes(ticks);
            Array.Reverse(time);
            Array.Copy(time, 2, bytes, 10, 6);
            return new Guid(bytes);
        }

        /// <summary>
        /// 递增的长整型主键
        /// </summary>
        public static long GetLongID()
        {
            lock (idLock)
            {
                // IDs are in units of 10 microseconds. If the clock has not moved or has gone
                // back, the last ID plus one is used: a last ID of 500 and a current value of 500
                // give 501. The values increase only within one process.
                long id = DateTime.UtcNow.Ticks / 100;
                if (id <= lastLongID)
                    id = lastLongID + 1;
                lastLongID = id;
                return id;
            }
        }
        #endregion

        #region 加密与随机
        /// <summary>
        /// Extension method returning the 32-character lowercase hex MD5 of the UTF-8 bytes; null
        /// hashes the same as the empty string.
        /// </summary>
        public static string TMd5(this string value)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(value ?? string.Empty));
                StringBuilder builder = new StringBuilder();
                foreach (byte b in hash)
                    builder.Append(b.ToString("x2"));
                return builder.ToString();
            }
        }

        /// <summary>
        /// 各字符编码之和
        /// </summary>
        public static int StringAsciiAdd(string value)
        {
            // Sums UTF-16 code units, so non-ASCII characters count too: "ab" gives 97 + 98 = 195,
            // and null gives 0.
            int sum = 0;
            foreach (char c in value ?? string.Empty)
                sum += c;
            return sum;
        }

        /// <summary>
        /// Returns length random decimal digits, with leading zeros allowed; a zero or negative
        /// length gives an empty string.
        /// </summary>
        public static string RndNum(int length)
        {
            StringBuilder builder = new StringBuilder();
            lock (random)
            {
                for (int i = 0; i < length; i++)
                    builder.Append(random.Next(10));
            }
            return builder.ToString();
        }
        #endregion
    }
}
