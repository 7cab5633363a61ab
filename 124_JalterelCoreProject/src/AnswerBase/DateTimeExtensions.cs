/*
 * Produces short time ("t") and short date ("d") strings for a DateTime, formatted with the
 * current culture's DateTimeFormatInfo.
 */
using System;
using System.Globalization;

namespace Jalterel.Core.Project.AnswerBase
{
    public static class DateTimeExtensions
    {
        public static string ToShortTimeString(this DateTime dateTime)
        {
            return dateTime.ToString("t", DateTimeFormatInfo.CurrentInfo);
        }

        public static string ToShortDateString(this DateTime dateTime)
        {
            return dateTime.ToString("d", DateTimeFormatInfo.CurrentInfo);
        }
    }
}
