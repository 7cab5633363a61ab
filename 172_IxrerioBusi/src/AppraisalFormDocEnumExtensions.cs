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
		/// Matching is exact and case-sensitive against the localized Yes/No texts. Any other text
		/// gives None. A null value throws, because Equals is called on it.
		/// </summary>
		public static YesNoEnum YesNoDisplayToEnum([NotNull] string value)
		{
			if (value.Equals(Strings.GetYesNoDisplay(false)))
				return YesNoEnum.No;

			if (value.Equals(Strings.GetYesNoDisplay(true)))
				return YesNoEnum.Yes;

			return YesNoEnum.None;
		}
		#endregion

		#region claim validity
		/// <summary>
		/// Each text is compared with the current resource string, so the input must be in the same
		/// UI language. Unmatched text gives None.
		/// </summary>
		public static ClaimValidityEnum ClaimValidityDisplayToEnum([NotNull] string value)
		{
			if (value.Equals(RS.PART_REPUDIATED))
				return ClaimValidityEnum.PartRepudiated;

			if (value.Equals(RS.REFER))
				return ClaimValidityEnum.Refer;

			if (value.Equals(RS.REPUDIATED))
				return ClaimValidityEnum.Repudiate;

			if (value.Equals(RS.VALID))
				return ClaimValidityEnum.Valid;

			if (value.Equals(RS.WITHDRAWN))
				return ClaimValidityEnum.Withdrawn;

			return ClaimValidityEnum.None;
		}

		/// <summary>
		/// None or an unlisted option gives an empty string. Feeding that back through
		/// ClaimValidityReferOptionsDisplayToEnum yields None again.
		/// </summary>
		public static string ToDisplay(this ClaimValidityReferOptionsEnum value)
		{
			switch (value)
			{
				case ClaimValidityReferOptionsEnum.InspectOnly:
					return DataRS.INSPECT_ONLY;

				case ClaimValidityReferOptionsEnum.RoofInspectionRequired:
					return DataRS.ROOF_INSPECTION_REQUIRED;

				case ClaimValidityReferOptionsEnum.CustomerSpecificReferral:
					return DataRS.CUSTOMER_SPECIFIC_REFERRAL;

				case ClaimValidityReferOptionsEnum.UnableToMakeDecision:
					return DataRS.UNABLE_TO_MAKE_A_DECISION;

				case ClaimValidityReferOptionsEnum.TraceAndAccessRequired:
					return DataRS.TRACE_AND_ACCESS_REQUIRED;

				case ClaimValidityReferOptionsEnum.DryingOutRequired:
					return DataRS.DRYING_OUT_REQUIRED;

				case ClaimValidityReferOptionsEnum.CircumstancesInconsistent:
					return DataRS.CIRCUMSTANCES_INCONSISTENT;
			}

			return string.Empty;
		}

		/// <summary>
		/// This is the inverse of ToDisplay above. Each case here must stay paired with a case
		/// there so a round trip keeps the value.
		/// </summary>
		public static ClaimValidityReferOptionsEnum ClaimValidityReferOptionsDisplayToEnum([NotNull] string value)
		{
			if (value.Equals(DataRS.INSPECT_ONLY))
				return ClaimValidityReferOptionsEnum.InspectOnly;

			if (value.Equals(DataRS.ROOF_INSPECTION_REQUIRED))
				return ClaimValidityReferOptionsEnum.RoofInspectionRequired;

			if (value.Equals(DataRS.CUSTOMER_SPECIFIC_REFERRAL))
				return ClaimValidityReferOptionsEnum.CustomerSpecificReferral;

			if (value.Equals(DataRS.UNABLE_TO_MAKE_A_DECISION))
				return ClaimValidityReferOptionsEnum.UnableToMakeDecision;

			if (value.Equals(DataRS.TRACE_AND_ACCESS_REQUIRED))
				return ClaimValidityReferOptionsEnum.TraceAndAccessRequired;

			if (value.Equals(DataRS.DRYING_OUT_REQUIRED))
				return ClaimValidityReferOptionsEnum.DryingOutRequired;

			if (value.Equals(DataRS.CIRCUMSTANCES_INCONSISTENT))
				return ClaimValidityReferOptionsEnum.CircumstancesInconsistent;

			return ClaimValidityReferOptionsEnum.None;
		}

		/// <summary>
		/// Returns an empty string for None or any other value, so the display text round-trips to
		/// None.
		/// </summary>
		public static string ToDisplay(this ClaimValidityValidOptionsEnum value)
		{
			switch (value)
			{
				case ClaimValidityValidOptionsEnum.LikelyToExceedDA:
					return DataRS.LIKELY_TO_EXCEED_DA;

				case ClaimValidityValidOptionsEnum.UnlikelyToExceedDA:
					return DataRS.UNLIKELY_TO_EXCEED_DA;
			}

			return string.Empty;
		}

		public static ClaimValidityValidOptionsEnum ClaimValidityValidOptionsDisplayToEnum([NotNull] string value)
		{
			if (value.Equals(DataRS.LIKELY_TO_EXCEED_DA))
				return ClaimValidityValidOptionsEnum.LikelyToExceedDA;

			if (value.Equals(DataRS.UNLIKELY_TO_EXCEED_DA))
				return ClaimValidityValidOptionsEnum.UnlikelyToExceedDA;

			return ClaimValidityValidOptionsEnum.None;
		}
		#endregion

		#region method of settlement
		public static MethodOfSettlementEnum MethodOfSettlementDisplayToEnum([NotNull] string value)
		{
			// The Cash display text maps to NoRepairs, not to a value named after cash.
			if (value.Equals(RS.CASH))
				return MethodOfSettlementEnum.NoRepairs;

			if (value.Equals(RS.DIY))
				return MethodOfSettlementEnum.Diy;

			// An explicit None text gives None, while unrecognised text gives NotSet. Callers can
			// use this to tell "chosen none" from "not chosen".
			if (value.Equals(RS.NONE))
				return MethodOfSettlementEnum.None;

			if (value.Equals(RS.OWN_CONTRACTOR))
				return MethodOfSettlementEnum.OwnerContractor;

			if (value.Equals(RS.ROK))
				return MethodOfSettlementEnum.Rok;

			return MethodOfSettlementEnum.NotSet;
		}
		#endregion

		#region inspection and access
		/// <summary>
		/// This has no NotNull annotation, but a null value still throws on Equals.
		/// </summary>
		public static InspectionTypeEnum InspectionTypeDisplayToEnum(string value)
		{
			if (value.Equals(RS.INSPECTION_ONLY))
				return InspectionTypeEnum.Inspection;

			if (value.Equals(RS.INSPECTION_AND_REPAIR))
				return InspectionTypeEnum.InspectionAndRepair;

			return InspectionTypeEnum.None;
		}
		#endregion
	}
}
