/*
 * Stores one province's cash settlement rates as attributes of a CASH_SETTLEMENT_RATE element.
 * Each property reads or writes a single attribute through the inherited ReadString, ReadDouble
 * and Write helpers. Instances live inside CashSettlementRatesDoc, whose GetByProvinceCode walks
 * them with GetFirst and GetNext and stops at the first matching ProvinceCode. GetKey and
 * GetKeyTags both name the province attribute, so this item is keyed by its province code.
 */
using System.Collections.Generic;
using Core.Sys;

namespace Ixrerio.Data
{
	/// <summary>
	/// Cash Settlement Rates Settings
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class CashSettlementRateDoc : UserPreferenceXactDocContained
	{
		#region Private Members
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CASH_SETTLEMENT_RATE");
		private static readonly XMLTag ATTR_PROVINCE = XMLTagStrings.GetTag("province");
		private static readonly XMLTag ATTR_EXCLUDING_SP_TRADES_PCT = XMLTagStrings.GetTag("exSpTrdRate");
		private static readonly XMLTag ATTR_UNIFORM_RED_PCT = XMLTagStrings.GetTag("unfrmRedRate");
		private static readonly XMLTag ATTR_PLM_RATE = XMLTagStrings.GetTag("plmRate");
		private static readonly XMLTag ATTR_ELE_RATE = XMLTagStrings.GetTag("eleRate");
		private static readonly XMLTag ATTR_HVC_RATE = XMLTagStrings.GetTag("hvcRate");
		#endregion

		#region Constructors
		/// <summary>
		/// Default Ctor
		/// </summary>
		public CashSettlementRateDoc() : base(TAG_NAME)
		{
		}
		/// <summary>
		/// Copy Ctor
		/// </summary>
		public CashSettlementRateDoc([NotNull] CashSettlementRateDoc peer) : base((UserPreferenceXactDocContained)peer)
		{
		}
		#endregion

		#region Properties

		/// <summary>
		/// Serves as the key for this item. CashSettlementRatesDoc compares it with ==, so a lookup
		/// needs an exact, case-sensitive string match.
		/// </summary>
		public string ProvinceCode
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get { return ReadString(ATTR_PROVINCE); }
			set { Write(ATTR_PROVINCE, value); }
		}

		/// <summary>
		/// The setter writes the double as given, with no range check.
		/// </summary>
		public double ExcludingSpecialtyTradesPercent
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_double,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get { return ReadDouble(ATTR_EXCLUDING_SP_TRADES_PCT); }
			set { Write(ATTR_EXCLUDING_SP_TRADES_PCT, value); }
		}

		public double UniformReductionPercent
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_double,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get { return ReadDouble(ATTR_UNIFORM_RED_PCT); }
			set { Write(ATTR_UNIFORM_RED_PCT, value); }
		}

		public double PlumbingRate
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_double,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get { return ReadDouble(ATTR_PLM_RATE); }
			set { Write(ATTR_PLM_RATE, value); }
		}

		public double ElectricalRate
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_double,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get { return ReadDouble(ATTR_ELE_RATE); }
			set { Write(ATTR_ELE_RATE, value); }
		}

		public double HVCRate
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_double,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get { return ReadDouble(ATTR_HVC_RATE); }
			set { Write(ATTR_HVC_RATE, value); }
		}

		#endregion

		/// <summary>
		/// Get the Province Code
		/// </summary>
		public override string GetKey()
		{
			// Must stay in step with GetKeyTags, which names the same attribute that this value
			// comes from.
			return ProvinceCode;
		}

		public override List<XMLTag> GetKeyTags()
		{
			// Builds a new list on each call, so a caller that changes the returned list doesn't
			// affect later calls.
			return new List<XMLTag>(new XMLTag[] { ATTR_PROVINCE });
		}
	}
}
