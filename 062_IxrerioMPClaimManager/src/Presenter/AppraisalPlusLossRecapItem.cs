/*
 * Holds one row of loss-recap figures for a coverage, set once by the constructor and afterwards
 * read only, since every setter is private.
 */
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.MP.ClaimManager.Model;

namespace Ixrerio.MP.ClaimManager.Presenter
{
	public class AppraisalPlusLossRecapItem
	{
		#region Constructor

		/// <summary>
		/// Values are stored exactly as passed, with no range checks; the NotNull mark on
		/// coverageName is an annotation, and the constructor does not test it.
		/// </summary>
		public AppraisalPlusLossRecapItem(
			[NotNull] string coverageName, 
			double replacementCostLoss, 
			double bettermentDepr,
			double acvLoss,
			double deductible,
			double acvClaim,
			double recoverableDepr)
		{
			CoverageName = coverageName;
			ReplacementCostLoss = replacementCostLoss;
			BettermentDepr = bettermentDepr;
			AcvLoss = acvLoss;
			Deductible = deductible;
			AcvClaim = acvClaim;
			RecoverableDepr = recoverableDepr;
		}

		#endregion

		#region Public Properties

		[NotNull]
		public string CoverageName { get; private set; }
		public double ReplacementCostLoss { get; private set; }
		public double BettermentDepr { get; private set; }
		public double AcvLoss { get; private set; }
		public double Deductible { get; private set; }
		public double AcvClaim { get; private set; }
		public double RecoverableDepr { get; private set; }

		#endregion

	}
}
