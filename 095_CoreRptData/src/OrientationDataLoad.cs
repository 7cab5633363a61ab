/*
 * Three orientation choices, Portrait, Landscape and All, numbered 0 to 2 by order.
 */
namespace Core.Rpt.Data {
   public enum OrientationDataLoad {
      Portrait,
      Landscape,
      All
   }
}
