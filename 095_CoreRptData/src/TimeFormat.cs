/*
 * Time display choices, numbered 0 to 5 in declaration order.
 */
namespace Core.Rpt.Data {
   public enum TimeFormat {
      ShortTimeFormat,
      LongTimeFormat,
      HH_MM_AMPM,
      HH_MM_SS_AMPM,
      HH_MM_24HR,
      HH_MM_SS_24HR
   }
}
