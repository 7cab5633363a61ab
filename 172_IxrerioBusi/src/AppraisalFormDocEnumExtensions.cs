/*
 * Converts appraisal form display strings to enum values and back. Each DisplayToEnum method
 * checks its input against resource strings in a fixed order with string.Equals, which is ordinal
 * and case-sensitive. It returns the first match and falls back to the enum's EMPTY member when
 * nothing matches. Each ToDisplay extension maps enum members to those same resource strings, so a
 * listed member survives a ToDisplay followed by the matching DisplayToEnum. A null input throws
 * NullReferenceException, because Equals is called on it.
 */
namespace Ixrerio.Busi
{
	using Strings = Jalterel.Core.Pricelist.Busi.Strings;
	using RS = Jalterel.Core.ResourceStrings.Data.RS;
	using Jalterel.Core.Project;
	using Core.Sys.NoRes;
	using DataRS = Ixrerio.Data.Res.RS;

	public static class AppraisalFormDocEnumExtensions
	{
		#region boolean values
		/// <summary>
		/// The localized "no" text is checked first, then "yes"; any other text, such as a blank
		/// selection, gives EMPTY.
		/// </summary>
		public static YesNoEnum YesNoDisplayToEnum([NotNull] string value)
		{
			if (value.Equals(Strings.GetYesNoDisplay(false)))
				return YesNoEnum.NO;

			if (value.Equals(Strings.GetYesNoDisplay(true)))
				return YesNoEnum.YES;

			return YesNoEnum.EMPTY;
		}
		#endregion

		#region claim validity
		public static ClaimValidityEnum ClaimValidityDisplayToEnum([NotNull] string value)
		{
			// Order matters only if two resource strings hold the same text; in that case the
			// earlier check wins.
			if (value.Equals(RS.PART_REPUDIATED))
				return ClaimValidityEnum.PART_REPUDIATED;

			if (value.Equals(RS.REFER))
				return ClaimValidityEnum.REFER;

			if (value.Equals(RS.REPUDIATED))
				return ClaimValidityEnum.REPUDIATED;

			if (value.Equals(RS.VALID))
				return ClaimValidityEnum.VALID;

			if (value.Equals(RS.WITHDRAWN))
				return ClaimValidityEnum.WITHDRAWN;

			return ClaimValidityEnum.EMPTY;
		}

		/// <summary>
		/// Members without a case, EMPTY among them, fall through the switch and give string.Empty.
		/// </summary>
		public static string ToDisplay(this ClaimValidityReferOptionsEnum value)
		{
			switch (value)
			{
				case ClaimValidityReferOptionsEnum.INSPECT_ONLY:
					return DataRS.INSPECT_ONLY;

				case ClaimValidityReferOptionsEnum.ROOF_INSPECTION_REQUIRED:
					return DataRS.ROOF_INSPECTION_REQUIRED;

				case ClaimValidityReferOptionsEnum.CUSTOMER_SPECIFIC_REFERRAL:
					return DataRS.CUSTOMER_SPECIFIC_REFERRAL;

				case ClaimValidityReferOptionsEnum.UNABLE_TO_MAKE_A_DECISION:
					return DataRS.UNABLE_TO_MAKE_A_DECISION;

				case ClaimValidityReferOptionsEnum.TRACE_AND_ACCESS_REQUIRED:
					return DataRS.TRACE_AND_ACCESS_REQUIRED;

				case ClaimValidityReferOptionsEnum.DRYING_OUT_REQUIRED:
					return DataRS.DRYING_OUT_REQUIRED;

				case ClaimValidityReferOptionsEnum.CIRCUMSTANCES_INCONSISTENT:
					return DataRS.CIRCUMSTANCES_INCONSISTENT;
			}

			return string.Empty;
		}

		/// <summary>
		/// This is the inverse of the ToDisplay above. Both use DataRS strings, while the claim
		/// validity parser uses RS.
		/// </summary>
		public static ClaimValidityReferOptionsEnum ClaimValidityReferOptionsDisplayToEnum([NotNull] string value)
		{
			if (value.Equals(DataRS.INSPECT_ONLY))
				return ClaimValidityReferOptionsEnum.INSPECT_ONLY;

			if (value.Equals(DataRS.ROOF_INSPECTION_REQUIRED))
				return ClaimValidityReferOptionsEnum.ROOF_INSPECTION_REQUIRED;

			if (value.Equals(DataRS.CUSTOMER_SPECIFIC_REFERRAL))
				return ClaimValidityReferOptionsEnum.CUSTOMER_SPECIFIC_REFERRAL;

			if (value.Equals(DataRS.UNABLE_TO_MAKE_A_DECISION))
				return ClaimValidityReferOptionsEnum.UNABLE_TO_MAKE_A_DECISION;

			if (value.Equals(DataRS.TRACE_AND_ACCESS_REQUIRED))
				return ClaimValidityReferOptionsEnum.TRACE_AND_ACCESS_REQUIRED;

			if (value.Equals(DataRS.DRYING_OUT_REQUIRED))
				return ClaimValidityReferOptionsEnum.DRYING_OUT_REQUIRED;

			if (value.Equals(DataRS.CIRCUMSTANCES_INCONSISTENT))
				return ClaimValidityReferOptionsEnum.CIRCUMSTANCES_INCONSISTENT;

			return ClaimValidityReferOptionsEnum.EMPTY;
		}

		/// <summary>
		/// Only the two DA options have display text; every other value gives string.Empty.
		/// </summary>
		public static string ToDisplay(this ClaimValidityValidOptionsEnum value)
		{
			switch (value)
			{
				case ClaimValidityValidOptionsEnum.LIKELY_TO_EXCEED_DA:
					return DataRS.LIKELY_TO_EXCEED_DA;

				case ClaimValidityValidOptionsEnum.UNLIKELY_TO_EXCEED_DA:
					return DataRS.UNLIKELY_TO_EXCEED_DA;
			}

			return string.Empty;
		}

		public static ClaimValidityValidOptionsEnum ClaimValidityValidOptionsDisplayToEnum([NotNull] string value)
		{
			if (value.Equals(DataRS.LIKELY_TO_EXCEED_DA))
				return ClaimValidityValidOptionsEnum.LIKELY_TO_EXCEED_DA;

			if (value.Equals(DataRS.UNLIKELY_TO_EXCEED_DA))
				return ClaimValidityValidOptionsEnum.UNLIKELY_TO_EXCEED_DA;

			return ClaimValidityValidOptionsEnum.EMPTY;
		}
		#endregion

		#region method of settlement
		/// <summary>
		/// Text that is not exactly one of the five RS entries, for example the same word in
		/// another case, maps to EMPTY.
		/// </summary>
		public static MethodOfSettlementEnum MethodOfSettlementDisplayToEnum([NotNull] string value)
		{
			// The Cash display text maps to CASH.
			if (value.Equals(RS.CASH))
				return MethodOfSettlementEnum.CASH;

			if (value.Equals(RS.DIY))
				return MethodOfSettlementEnum.DIY;

			if (value.Equals(RS.NONE))
				return MethodOfSettlementEnum.NONE;

			if (value.Equals(RS.OWN_CONTRACTOR))
				return MethodOfSettlementEnum.OWN_CONTRACTOR;

			if (value.Equals(RS.ROK))
				return MethodOfSettlementEnum.ROK;

			return MethodOfSettlementEnum.EMPTY;
		}
		#endregion

		#region inspection and access
		/// <summary>
		/// This method has no NotNull marking but behaves like the others: null throws, and
		/// unmatched text gives EMPTY.
		/// </summary>
		public static InspectionTypeEnum InspectionTypeDisplayToEnum(string value)
		{
			if (value.Equals(RS.INSPECTION_ONLY))
				return InspectionTypeEnum.INSPECTION_ONLY;

			if (value.Equals(RS.INSPECTION_AND_REPAIR))
				return InspectionTypeEnum.INSPECTION_AND_REPAIR;

			return InspectionTypeEnum.EMPTY;
		}
		#endregion
	}
}
