/*
 * Packs and unpacks the 16-bit date and time words of the DOS format. The date word holds the day
 * in bits 0 to 4, the month in bits 5 to 8, and the years since 1980 in bits 9 to 15. The time
 * word holds two-second units, then minutes, then hours.
 */
using System;

namespace Xceed.Utils
{
  internal sealed class Dates
  {
    private const ushort DayMask = 0x001f; // 31 = 0000 0000 0001 1111
    private const ushort MonthMask = 0x01e0; // 480 = 0000 0001 1110 0000
    private const ushort YearMask = 0xfe00; // 65024 = 1111 1110 0000 0000

    private const ushort SecondsMask = 0x001f; // 31 = 0000 0000 0001 1111
    private const ushort MinutesMask = 0x07e0; // 2016 = 0000 0111 1110 0000
    private const ushort HoursMask = 0xf800; // 63488 = 1111 1000 0000 0000

    /// <summary>
    /// Decoded with the masks below, 33 gives day 1, month 1 and year 1980.
    /// </summary>
    public const ushort DosDateMinValue = 33;
    public const ushort DosTimeMinValue = 0;

    public static DateTime FromDosDateTime( ushort dosDate, ushort dosTime )
    {
      int day = dosDate & DayMask;
      int month = ( dosDate & MonthMask ) >> 5;
      int year = ( ( dosDate & YearMask ) >> 9 ) + 1980;

      int hour = ( dosTime & HoursMask ) >> 11;
      int minute = ( dosTime & MinutesMask ) >> 5;
      // Seconds are stored halved, so a stored 29 becomes 58.
      int second = (int)( dosTime & SecondsMask ) * 2;

      return new DateTime( year, month, day, hour, minute, second );
    }

    public static void ToDosDateTime( DateTime dateTime, out ushort dosDate, out ushort dosTime )
    {
			dosDate = 0;
			dosTime = 0;

			dosDate |= (ushort)( ( dateTime.Year - 1980 ) << 9 );
			dosDate |= (ushort)( dateTime.Month << 5 );
			dosDate |= (ushort)dateTime.Day;

			dosTime |= (ushort)( dateTime.Hour << 11 );
			dosTime |= (ushort)( dateTime.Minute << 5 );
			// Halving drops odd seconds: 59 is stored as 29 and read back as 58.
			dosTime |= (ushort)( dateTime.Second / 2 );
    }
  }
}
