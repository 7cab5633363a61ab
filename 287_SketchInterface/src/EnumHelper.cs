using Core.Sys;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Sketch.Interface {

  /// <summary>
  /// Helper methods for reading the values defined by an enum type.
  /// </summary>
  public static class EnumHelper {

    /// <summary>
    /// Get all values in an enum.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    [NotNull]
    public static T[] GetValues<T>( ) {
      List<T> enumListResult = new List<T>();
      Type enumList = typeof( T );
      // A non-enum T gives an empty array, not an exception.
      if (!(enumList.IsEnum)) {
        return (enumListResult.ToArray());
      }

      object objectResult;
      FieldInfo[] fields = enumList.GetFields();
      foreach (FieldInfo field in fields) {
        // Only literal (const) fields are enum members. Public instance fields such as the
        // underlying value field are skipped.
        if (field.IsLiteral) {
          // Literal fields are static, so the argument passed to GetValue is not used.
          objectResult = field.GetValue( enumList );
          enumListResult.Add( ( T )objectResult );
        }
      }
      return (enumListResult.ToArray());
    }

    /// <summary>
    /// Reflection on enum type object to get object array of items.
    /// </summary>
    /// <param name="enumType"></param>
    /// <returns></returns>
    [NotNull]
    public static object[] GetValues([CanBeNull] Type enumType) {
      List<object> enumListResult = new List<object>();
      // Null and non-enum types both give an empty array, so the result is never null.
      if (enumType == null) {
        return (enumListResult.ToArray());
      }
      else if (!(enumType.IsEnum)) {
        return (enumListResult.ToArray());
      }

      object objectResult;
      FieldInfo[] fields = enumType.GetFields();
      foreach (FieldInfo field in fields) {
        if (field.IsLiteral) {
          objectResult = field.GetValue(enumType);
          enumListResult.Add(objectResult);
        }
      }
      return (enumListResult.ToArray());
    }
  }
}
