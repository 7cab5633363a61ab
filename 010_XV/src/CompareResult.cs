// Written for the build: the names PropertyConfigurationCalculator compares SysMath.CompareDoubles'
// result against (it returns -1, 0 or 1); no version of the part is in the tree.
namespace XV
{
   /// <summary>
   /// The results of Core.Sys.SysMath.CompareDoubles: -1 when the first value is smaller, 0 when the
   /// two are equal within its epsilon, 1 when the first is larger.
   /// </summary>
   public static class CompareResult
   {
      public const int LessThan = -1;
      public const int GreaterThan = 1;
   }
}
