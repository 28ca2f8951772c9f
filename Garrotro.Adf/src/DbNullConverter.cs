using System;

namespace Garrotro.Adf
{
    public static class DbNullConverter
    {
        /// <summary>
        /// Unboxing needs the exact boxed type: an int column read as long? throws
        /// InvalidCastException instead of converting.
        /// </summary>
        public static T? GetValueOrNullSimpleType<T>(this object value) where T : struct
        {
            return value == DBNull.Value ? null : (T?) value;
        }

        /// <summary>
        /// Converts dbnull to null, but does not allow non-dbnull objects.
        /// Thats why it's not simply GetValue().
        /// </summary>
        public static T GetValue<T>(object value)
        {
            // DBNull is rejected outright, so a nullable column must go through one of the OrNull
            // variants.
            if(value == DBNull.Value) throw new ArgumentException("Value must not be DBNull", "value");
            return (T) value;
        }

        public static T GetValueOrNull<T>(object value) where T:class
        {
            return value == DBNull.Value ? null : (T) value;
        }

        /// <summary>
        /// If the value is null, a DBNull will be returned.
        /// </summary>
        public static object GetValueOrDbNull<T>(T value)
        {
            // Works for reference types and nullable structs alike; a null string or an empty int?
            // both become DBNull.
            return value == null ? DBNull.Value : (object) value;
        }

        /// <summary>
        /// T picks the integral column type the enum is written as; only int, short and byte are
        /// accepted, anything else throws.
        /// </summary>
        public static object GetEnumValueOrDbNull<T>(Enum value) where T : struct
        {
            if (value == null) return DBNull.Value;

            if (typeof(T) == typeof (int))
                return Convert.ToInt32(value);

            if (typeof(T) == typeof(short))
                return Convert.ToInt16(value);

            if (typeof(T) == typeof(byte))
                return Convert.ToByte(value);

            // not recognized type -- vracet jako object asi nemá smysl, protože v DB by to stejně bylo nepoužitelné
            throw new ArgumentException(
                string.Format("Enum conversion to type {0} is not supported. Add support manually.", typeof(T).FullName));
        }
    }
}
