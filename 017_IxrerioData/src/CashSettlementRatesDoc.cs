using Core.Sys;

namespace Ixrerio.Data
{
	/// <summary>
	/// Cash Settlement Rates Settings
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class CashSettlementRatesDoc : UserPreferenceXactDocContainer<CashSettlementRateDoc>
	{
		#region Private Members
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CASH_SETTLEMENT_RATES");
		#endregion

		#region Constructors
		/// <summary>
		/// Default Ctor
		/// </summary>
		public CashSettlementRatesDoc() : base(TAG_NAME)
		{
		}
		/// <summary>
		/// Copy Ctor
		/// </summary>
		public CashSettlementRatesDoc([NotNull] CashSettlementRatesDoc peer) : base((UserPreferenceXactDocContainer<CashSettlementRateDoc>)peer)
		{
		}
		/// <summary>
		/// Assign Ctor
		/// </summary>
		public CashSettlementRatesDoc([NotNull]XactDoc parent) : base(parent, TAG_NAME)
		{
		}
		#endregion

		/// <summary>
		/// Find the Province with the correct type
		/// </summary>
		public bool GetByProvinceCode(string provinceCode, out CashSettlementRateDoc doc)
		{
			// Linear scan in container order; the first match wins, so a duplicate province code
			// hides any later entry.
			if (GetFirst(out doc))
			{
				do
				{
					// Exact, case-sensitive string comparison; a null code matches only an entry
					// whose ProvinceCode reads as null.
					if (doc.ProvinceCode == provinceCode)
					{
						return true;
					}
				}
				while (GetNext(ref doc));
			}
			// On no match, doc holds whatever GetFirst or the last GetNext left in it, so callers
			// must check the return value.
			return false;
		}

		/// <summary>
		/// Do we have a Cash Settlement rate for the given Province Code
		/// </summary>
		public bool ContainsProvince(string provinceCode)
		{
			CashSettlementRateDoc tempDoc;
			// The found doc is discarded; use GetByProvinceCode when the rate itself is needed.
			return GetByProvinceCode(provinceCode, out tempDoc);
		}
	}
}
