/*
 * Delegate signature for callbacks that are handed a PLCompareMergeProgress value.
 */
namespace Ixrerio.Busi.PL

   {
   public delegate void PLCompareMergeProgressNotify(PLCompareMergeProgress progress);
   }
