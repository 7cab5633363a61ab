using System;

namespace Core.Sys {
  public class SysFormat {

    /// <summary>
    /// Returns a string for sorting when DateTime not available
    /// </summary>
    /// <param name="dt">DateTime object</param>
    /// <returns>4 digit year followed by the other three date parts (month, day, time) as yyyymmddhhMMss</returns>
    public static string DateTimeSortable(DateTime dt) {
      return string.Format("{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2}", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
    }

    /// <summary>
    /// If the qualifier is empty, simply return the given text.  If the qualifier is not empty, return the
    /// text appended with the qualifier in parentheses.
    /// </summary>
    public static string TextWithOptionalQualifier(string text, string optionalQualifier) {
      return string.Format("{0}{1}", text,
        string.IsNullOrEmpty(optionalQualifier) ? "" : string.Format(" ({0})", optionalQualifier));
    }
  }
}
