/*
 * Lists the members of an enum by reflection, either as a typed array for a generic argument or as
 * boxed objects for a runtime Type. A type that is not an enum yields an empty array instead of an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Sketch.CoreInterface
{
    public static class EnumHelper
    {
        /// <summary>
        /// This function will return an array of enum values. Use like this
        /// foreach (RoofKeep w in RoofUtil.RoofKeeps())
        /// </summary>
        /// <typeparam name="T">The type of enum value to find</typeparam>
        /// <returns></returns>
        public static T[] GetValues<T>()
        {
            Type enumType = typeof(T);
            List<T> enumValues = new List<T>();

            if (!enumType.IsEnum)
                return enumValues.ToArray();

            foreach (FieldInfo fieldinfo in enumType.GetFields())
            {
                // Only the literal (const) fields are the enum's members. The instance field that
                // holds an enum value's underlying number is not literal, so it is skipped.
                if (fieldinfo.IsLiteral)
                {
                    // For a constant field the object argument is ignored, so passing the Type
                    // does no harm. The boxed value is already of the enum type, so the cast to T
                    // succeeds.
                    object enumValue = fieldinfo.GetValue(enumType);
                    enumValues.Add((T)enumValue);
                }
            }

            return enumValues.ToArray();
        }

        public static object[] GetValues(Type enumType)
        {
            List<object> enumValues = new List<object>();

            // A null Type is treated like a non-enum type and gives an empty array.
            if (enumType == null || !enumType.IsEnum)
                return enumValues.ToArray();

            foreach (FieldInfo fieldinfo in enumType.GetFields())
            {
                if (fieldinfo.IsLiteral)
                {
                    object enumValue = fieldinfo.GetValue(enumType);
                    enumValues.Add(enumValue);
                }
            }

            return enumValues.ToArray();
        }
    }
}
