/*
 * Date display choices, numbered from 0 in declaration order, so inserting or reordering members
 * changes their values.
 */
namespace Core.Rpt.Data {
   public enum DateFormat {
      ShortDateFormat,
      LongDateFormat,
      MM_DD_YYYY_SLASH_SEPERATED,
      MM_DD_YY_SLASH_SEPERATED,
      DD_MM_YYYY_SLASH_SEPERATED,
      DD_MM_YY_SLASH_SEPERATED,
      DD,
      TEXT_MONTH_COMMA_YYYY,
      TEXT_MONTH_DD_YYYY,
   }
}
