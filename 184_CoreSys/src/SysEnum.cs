/*
 * Lists the names and values of an enum. The generic GetValues reads the literal fields of T by
 * reflection and casts each one to T, and throws ArgumentException when T is not an enum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Core.Sys
{
    ///<summary>
    /// Services for System.Enum
    ///</summary>
    public class SysEnum<T>
    {
        public static string[] GetNames(Type e)
        {
            return Enum.GetNames(e);
        }

        public static Array GetValues(Type e)
        {
            return Enum.GetValues(e);
        }

        public static T[] GetValues()
        {
            Type type = typeof(T);
            if (!type.IsEnum)
            {
                throw new ArgumentException("Type '" + type.Name + "' is not an enum");
            }
            var values = new List<T>();
            // Keeping only literal fields skips the instance field that holds the enum's
            // underlying value, which leaves just the constant members.
            foreach (FieldInfo field in type.GetFields().Where(field => field.IsLiteral))
            {
                object value = field.GetValue(type);
                values.Add((T)value);
            }
            return values.ToArray();
        }
    }
}
