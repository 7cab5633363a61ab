/*
 * Holds project document settings as plain flags and numbers: three include switches, then groups
 * prefixed Res, Cmc and ManHome with overhead, profit, permit and depreciation options. No
 * constructor sets defaults, so every flag starts false and every number starts at 0 until
 * assigned.
 */
using Core.Sys;

namespace XV
{
	public class ProjDocSettings
	{
		public bool IncludeOP { get; set; }

		public bool IncludePermits { get; set; }

		public bool IncludeArchFees { get; set; }

		public bool ResIsDepreciateAddOns { get; set; }

		public double ResOverhead { get; set; }

		public double ResProfit { get; set; }

		/// <summary>
		/// The Res permit has three mode flags, each paired with its own amount; nothing here keeps
		/// them mutually exclusive.
		/// </summary>
		public bool ResPermitUseFlatDollarAmount { get; set; }

		public double ResPermitFlatDollarAmount { get; set; }

		public bool ResPermitUsePercentageRate { get; set; }

		public double ResPermitPercentageRate { get; set; }

		public bool ResPermitUseSFRate { get; set; }

		public double ResPermitSFRate { get; set; }

		public bool CmcIsDepreciateAddOns { get; set; }

		public double CmcProfit { get; set; }

		public bool CmcUseOverheadAndProfit { get; set; }

		public double CmcOverheadAndProfitPercentageRate { get; set; }

		public bool CmcUsePermits { get; set; }

		public bool ManHomeIsDepreciateAddOns { get; set; }

		public double ManHomeOverhead { get; set; }

		public double ManHomeProfit { get; set; }

		public double ManHomePermits { get; set; }
	}
}
