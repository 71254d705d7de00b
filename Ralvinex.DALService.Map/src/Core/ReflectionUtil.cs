/*
 * Picks a DbType from the runtime type of a value, falling back to DbType.Object for null, DBNull
 * and unlisted types.
 */
using System;
using System.Data;

namespace Ralvinex.Core
{
    public static class ReflectionUtil
    {
        /// <summary>
        /// 按值的类型取DbType
        /// </summary>
        public static DbType GetDbType(object value)
        {
            if (value == null || value is DBNull)
                return DbType.Object;
            // An enum takes the type code of its underlying type, so an int-based enum gives
            // Int32. Char, sbyte and the unsigned integers are not listed and give Object.
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.String: return DbType.String;
                case TypeCode.Int16: return DbType.Int16;
                case TypeCode.Int32: return DbType.Int32;
                case TypeCode.Int64: return DbType.Int64;
                case TypeCode.Boolean: return DbType.Boolean;
                case TypeCode.DateTime: return DbType.DateTime;
                case TypeCode.Decimal: return DbType.Decimal;
                case TypeCode.Double: return DbType.Double;
                case TypeCode.Single: return DbType.Single;
                case TypeCode.Byte: return DbType.Byte;
            }
            // Guid and byte[] have type code Object, so they are tested after the switch.
            if (value is Guid)
                return DbType.Guid;
            if (value is byte[])
                return DbType.Binary;
            return DbType.Object;
        }
    }
}
