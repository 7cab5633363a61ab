/*
 * Converts DateTime values to and from stored text and second counts. DateTime.MinValue is treated
 * as the empty value throughout: it serializes to an empty string and to zero seconds, and
 * unparseable text reads back as MinValue.
 */
using System;

namespace Jalterel.Core.Pricelist
{
  public static class DateTimeExtensions
  {
    public static bool IsEmpty(this DateTime dateTime) => dateTime == DateTime.MinValue;

    public static string DateTimeToDbFormat(this DateTime self, bool alreadyUTC, bool savesTime = true, bool savesTimeZone = true)
    {
      if (self == DateTime.MinValue)
        return "";

      string dbString;

      // Rebuilding the value from its components drops milliseconds and smaller ticks but keeps
      // Kind, which ToUniversalTime needs.
      DateTime normalized = new DateTime(self.Year, self.Month, self.Day, self.Hour, self.Minute, self.Second, self.Kind);

      // Conversion is skipped when the caller says the value is already UTC, when Kind is Utc, or
      // when no zone marker will be written. A value of Unspecified kind is converted as if it
      // were local time.
      if (!alreadyUTC && self.Kind != DateTimeKind.Utc && savesTimeZone)
      {
        normalized = normalized.ToUniversalTime();
      }

      dbString = normalized.Year.ToString().PadLeft(4, '0')
      + "-" + normalized.Month.ToString().PadLeft(2, '0')
      + "-" + normalized.Day.ToString().PadLeft(2, '0');

      if (savesTime)
      {
        dbString += "T" + normalized.Hour.ToString().PadLeft(2, '0')
            + ":" + normalized.Minute.ToString().PadLeft(2, '0')
            + ":" + normalized.Second.ToString().PadLeft(2, '0');
        if (savesTimeZone)
        {
          dbString += "Z";
        }
      }

      return dbString;
    }

    public static DateTime DateTimeFromDbFormat(this DateTime self, string value)
    {
      if (!string.IsNullOrEmpty(value))
      {
        // A failed TryParse overwrites self, so MinValue is set explicitly. Null or empty text
        // returns the receiver unchanged.
        if (!DateTime.TryParse(value, out self))
        {
          self = DateTime.MinValue;
        }
      }

      return self;
    }

    /// <summary>
    /// Shifting back 12 hours leaves a zero time of day only for values at exactly noon, and those
    /// values are compared by date alone. MinValue skips the shift, because subtracting from it
    /// would throw, and it also counts as date-only. Example: noon and 15:30 on the same day
    /// compare as 0.
    /// </summary>
    public static int CompareToIgnoreTimeIfNotEntered(this DateTime self, DateTime dateToCompare)
    {
      DateTime selfTimeWithoutOffset = DateTime.MinValue;

      DateTime dateTimeCompareTimeWithoutOffset = DateTime.MinValue;

      if (self != DateTime.MinValue)
      {
        selfTimeWithoutOffset = self.AddHours(Convert.ToDouble(-12));
      }
      if (dateToCompare != DateTime.MinValue)
      {
        dateTimeCompareTimeWithoutOffset = dateToCompare.AddHours(Convert.ToDouble(-12));
      }

      bool selfDateTimeWasRounded = false;
      bool dateTimeCompareDateTimeWasRounded = false;

      if (selfTimeWithoutOffset.TimeOfDay == new TimeSpan(0, 0, 0, 0))
      {
        self = self.Date;
        selfDateTimeWasRounded = true;
      }
      if (dateTimeCompareTimeWithoutOffset.TimeOfDay == new TimeSpan(0, 0, 0, 0))
      {
        dateToCompare = dateToCompare.Date;
        dateTimeCompareDateTimeWasRounded = true;
      }
      if (selfDateTimeWasRounded || dateTimeCompareDateTimeWasRounded)
      {
        return self.Date.CompareTo(dateToCompare.Date);
      }
      else
      {
        return self.CompareTo(dateToCompare);
      }
    }

    public static string DateTimeToString(this DateTime self)
    {
      if (self.TimeOfDay == default(TimeSpan))
      {
        return self.ToString("M/d/yyyy");
      }
      return self.ToString("M/d/yyyy h:mm:ss tt");
    }

    public static uint GetNumSeconds(this DateTime self)
    {
      if (self == DateTime.MinValue)
        return 0;
      var sqliteEpoch = new DateTime(1900, 1, 1);
      // Both values are truncated to whole seconds before subtracting. CreateFromNumSeconds(0)
      // returns the epoch itself, not MinValue.
      return (uint)((self.Ticks / 10000000) - (sqliteEpoch.Ticks / 10000000));
    }

    public static DateTime CreateFromNumSeconds(uint numSeconds)
    {
      return new DateTime(1900, 1, 1).AddSeconds(numSeconds);
    }

    public static string ToShortDateString(this DateTime dateTime)
    {
      return string.Format("{0:d}", dateTime);
    }
  }
}
