/*
 * Check styles with explicit numbers 0 to 2, so their values stay fixed.
 */
namespace Core.Rpt.Data {
   public enum CheckType {
      None = 0, X = 1, Checkmark = 2
   }
}
