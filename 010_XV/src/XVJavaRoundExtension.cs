// Written for the build: PropertyConfigurationCalculator calls XVJavaRound on doubles as an
// extension; Ixrerio.Data.XV's XVMathEvaluator holds the rounding as a plain static method.
using Ixrerio.Data.XV;

namespace XV
{
   public static class XVJavaRoundExtension
   {
      /// <summary>Rounds half up as XVMathEvaluator.XVJavaRound does.</summary>
      public static int XVJavaRound(this double val)
      {
         return XVMathEvaluator.XVJavaRound(val);
      }
   }
}
