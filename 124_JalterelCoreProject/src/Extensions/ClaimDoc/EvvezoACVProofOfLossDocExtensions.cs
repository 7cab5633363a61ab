using System;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
	/// <summary>
	/// EVVEZOAcvProofOfLossDoc extensions.
	/// </summary>
    public static class EvvezoACVProofOfLossDocExtensions
	{
		/// <summary>
		/// Copies the source to destination.
		/// </summary>
		/// <param name="source">Source.</param>
		/// <param name="dest">Destination.</param>
		public static void CopyTo(this IEvvezoACVProofOfLossDoc source, IEvvezoACVProofOfLossDoc dest)
		{
			// The shared ACV proof fields are copied first through the base overload; the cast
			// stops this method from calling itself.
			source.CopyTo(dest as IAcvProofOfLossDoc);
			dest.LossType = source.LossType;
			dest.VisitedBefore = source.VisitedBefore;
			dest.BuildingACV = source.BuildingACV;
			dest.ContentsACV = source.ContentsACV;
			dest.Deductibles = source.Deductibles;
			dest.Depreciation = source.Depreciation;
			dest.RepairCost = source.RepairCost;
		}

		/// <summary>
		/// Gets the acv loss.
		/// </summary>
		/// <returns>The acv loss.</returns>
		/// <param name="doc">Document.</param>
        public static double GetAcvLoss(this IEvvezoACVProofOfLossDoc doc)
		{
			// Floored at zero, so a depreciation larger than the repair cost never gives a
			// negative loss; repair 800 with depreciation 1000 gives 0.
			return Math.Max(doc.RepairCost - doc.Depreciation, 0.0);
		}

		/// <summary>
		/// Gets the all property acv.
		/// </summary>
		/// <returns>The all property acv.</returns>
		/// <param name="doc">Document.</param>
		public static double GetAllPropertyAcv(this IEvvezoACVProofOfLossDoc doc)
        {
            // Building and contents ACV are simply added, for example 50000 + 20000 = 70000.
            return doc.BuildingACV + doc.ContentsACV;
        }

		/// <summary>
		/// Gets the net amount claimed.
		/// </summary>
		/// <returns>The net amt claimed.</returns>
		/// <param name="doc">Document.</param>
        public static double GetNetAmtClaimed(this IEvvezoACVProofOfLossDoc doc)
        {
            // ACV loss less deductibles, floored at zero and capped at the coverage amount; with
            // repair 5000, depreciation 1000, deductibles 500 and coverage 3000 this gives
            // min(3500, 3000) = 3000.
            return Math.Min(Math.Max(doc.GetAcvLoss() - doc.Deductibles, 0.0), AcvProofOfLossDocExtensions.GetCoverageAmt(doc));
        }
    }
}
