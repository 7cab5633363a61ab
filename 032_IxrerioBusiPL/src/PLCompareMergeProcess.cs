/*
 * Stages of comparing and merging, including merge steps that gather and reset unit prices.
 */
using Core.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.Busi.PL
   {
   public enum PLCompareMergeProcess
      {
      Comparing,
      Merging,
      MergingGatheringUnitPrices,
      MergingResettingUnitPrices
      }
   }
