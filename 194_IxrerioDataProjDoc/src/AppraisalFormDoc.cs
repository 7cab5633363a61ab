/*
 * Stores an appraisal form as an APPRAISAL_FORM element: a reference string, five coded choices
 * kept as integer attributes, and two free-text parts, cause of damage and notes. Each coded
 * choice has its own enum, whose numbers are what gets written, with EMPTY = 0 and a COUNT marker.
 * Each enum also has a pair of static helpers that turn a value into a display string from RS
 * (SysString for yes/no) and match a display string back to a value. The helpers cover only the
 * values below COUNT, so values placed after COUNT display as an empty string and never come back
 * from a lookup.
 */
using System;
using Ixrerio.Data.Res;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	public class AppraisalFormDoc : XactDoc
	{
		/// <summary>
		/// The parameterless and parent constructors create the element under this tag; the peer
		/// constructor takes everything from the peer instead.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("APPRAISAL_FORM");

		private static readonly XMLTag ATTR_REFERENCE = XMLTagStrings.GetTag("reference");
		private static readonly XMLTag ATTR_CLAIM_VALIDITY = XMLTagStrings.GetTag("claimValidity");
		private static readonly XMLTag ATTR_CLAIM_VALIDITY_REFER_OPTIONS = XMLTagStrings.GetTag("claimValidityReferOptions");
		private static readonly XMLTag ATTR_CLAIM_VALIDITY_VALID_OPTIONS = XMLTagStrings.GetTag("claimValidityValidOptions");
		private static readonly XMLTag ATTR_METHOD_OF_SETTLEMENT = XMLTagStrings.GetTag("methodOfSettlement");
		private static readonly XMLTag ATTR_TEST_FOR_ASBESTOS_REQUIRED = XMLTagStrings.GetTag("testForAsbestosRequired");
		private static readonly XMLTag ATTR_INSPECTION_TYPE = XMLTagStrings.GetTag("inspectionType");
		private static readonly XMLTag ATTR_CAUSE_OF_DAMAGE = XMLTagStrings.GetTag("causeOfDamage");
		private static readonly XMLTag ATTR_NOTES = XMLTagStrings.GetTag("notes");

		/// <summary>
		/// The number of each member is what goes into the claimValidity attribute, so renumbering
		/// changes the meaning of stored forms. COUNT = 6 is not the last member: Contra through
		/// NotInvestigated take 7 to 11 by implicit increment.
		/// </summary>
		public enum ClaimValidityEnum
		{
			EMPTY = 0,
			PART_REPUDIATED = 1,
			REFER = 2,
			REPUDIATED = 3,
			VALID = 4,
			WITHDRAWN = 5,
			COUNT = 6,
			// Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
			Contra,
			Covered,
			LackCoverage,
			NotCovered,
			NotInvestigated,
		}

		/// <summary>
		/// COUNT = 8 is one past the last real option, and no member follows it.
		/// </summary>
		public enum ClaimValidityReferOptionsEnum
		{
			EMPTY = 0,
			INSPECT_ONLY = 1,
			ROOF_INSPECTION_REQUIRED = 2,
			CUSTOMER_SPECIFIC_REFERRAL = 3,
			UNABLE_TO_MAKE_A_DECISION = 4,
			TRACE_AND_ACCESS_REQUIRED = 5,
			DRYING_OUT_REQUIRED = 6,
			CIRCUMSTANCES_INCONSISTENT = 7,
			COUNT = 8
		}

		public enum ClaimValidityValidOptionsEnum
		{
			EMPTY = 0,
			LIKELY_TO_EXCEED_DA = 1,
			UNLIKELY_TO_EXCEED_DA = 2,
			COUNT = 3
		}

		/// <summary>
		/// DueDiligence follows COUNT = 6 and so takes the value 7.
		/// </summary>
		public enum MethodOfSettlementEnum
		{
			EMPTY = 0,
			NONE = 1,
			CASH = 2,
			DIY = 3,
			OWN_CONTRACTOR = 4,
			ROK = 5,
			COUNT = 6,
			// Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
			DueDiligence,
		}

		/// <summary>
		/// Yes and no are kept as 1 and 2 rather than a bool, so 0 (EMPTY) can stand for a question
		/// not yet answered.
		/// </summary>
		public enum YesNoEnum
		{
			EMPTY = 0,
			NO = 1,
			YES = 2,
			COUNT = 3
		}

		/// <summary>
		/// Replacement and Restoration follow COUNT = 3 and so take 4 and 5.
		/// </summary>
		public enum InspectionTypeEnum
		{
			EMPTY = 0,
			INSPECTION_ONLY = 1,
			INSPECTION_AND_REPAIR = 2,
			COUNT = 3,
			// Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
			Replacement,
			Restoration,
		}

		public AppraisalFormDoc()
			: base(TAG_NAME)
		{
		}

		public AppraisalFormDoc(AppraisalFormDoc peer)
			: base(peer)
		{
		}

		public AppraisalFormDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		public string Reference
		{
			[SchemaMethod(Use = SchemaUsage.required, TypeOfData = TypeOfData.type_string, SchemaType = SchemaType.Attribute, RequiresReview = true)]
			get
			{
				return ReadString(ATTR_REFERENCE);
			}
			set
			{
				Write(ATTR_REFERENCE, value);
			}
		}

		public ClaimValidityEnum ClaimValidity
		{
			[SchemaMethod(Use = SchemaUsage.required, TypeOfData = TypeOfData.type_enumeration, SchemaType = SchemaType.Attribute, RequiresReview = true)]
			get
			{
				// The cast does not validate, so a stored 42 comes back as (ClaimValidityEnum)42.
				// That value matches no case in ClaimValidityEnumToDisplay and displays as an
				// empty string.
				return (ClaimValidityEnum)ReadInt(ATTR_CLAIM_VALIDITY);
			}
			set
			{
				// The numeric value is written, not the member name.
				Write(ATTR_CLAIM_VALIDITY, (int)value);
			}
		}

		public ClaimValidityReferOptionsEnum ClaimValidityReferOptions
		{
			[SchemaMethod(Use = SchemaUsage.required, TypeOfData = TypeOfData.type_enumeration, SchemaType = SchemaType.Attribute, RequiresReview = true)]
			get
			{
				return (ClaimValidityReferOptionsEnum)ReadInt(ATTR_CLAIM_VALIDITY_REFER_OPTIONS);
			}
			set
			{
				Write(ATTR_CLAIM_VALIDITY_REFER_OPTIONS, (int)value);
			}
		}

		public ClaimValidityValidOptionsEnum ClaimValidityValidOptions
		{
			[SchemaMethod(Use = SchemaUsage.required, TypeOfData = TypeOfData.type_enumeration, SchemaType = SchemaType.Attribute, RequiresReview = true)]
			get
			{
				return (ClaimValidityValidOptionsEnum)ReadInt(ATTR_CLAIM_VALIDITY_VALID_OPTIONS);
			}
			set
			{
				Write(ATTR_CLAIM_VALIDITY_VALID_OPTIONS, (int)value);
			}
		}

		public MethodOfSettlementEnum MethodOfSettlement
		{
			[SchemaMethod(Use = SchemaUsage.required, TypeOfData = TypeOfData.type_enumeration, SchemaType = SchemaType.Attribute, RequiresReview = true)]
			get
			{
				return (MethodOfSettlementEnum)ReadInt(ATTR_METHOD_OF_SETTLEMENT);
			}
			set
			{
				Write(ATTR_METHOD_OF_SETTLEMENT, (int)value);
			}
		}

		public YesNoEnum TestForAsbestosRequired
		{
			[SchemaMethod(Use = SchemaUsage.required, TypeOfData = TypeOfData.type_enumeration, SchemaType = SchemaType.Attribute, RequiresReview = true)]
			get
			{
				return (YesNoEnum)ReadInt(ATTR_TEST_FOR_ASBESTOS_REQUIRED);
			}
			set
			{
				Write(ATTR_TEST_FOR_ASBESTOS_REQUIRED, (int)value);
			}
		}

		public InspectionTypeEnum InspectionType
		{
			[SchemaMethod(Use = SchemaUsage.required, TypeOfData = TypeOfData.type_enumeration, SchemaType = SchemaType.Attribute, RequiresReview = true)]
			get
			{
				return (InspectionTypeEnum)ReadInt(ATTR_INSPECTION_TYPE);
			}
			set
			{
				Write(ATTR_INSPECTION_TYPE, (int)value);
			}
		}

		public string CauseOfDamage
		{
			// Unlike the other properties, which the schema declares as required attributes, this
			// is an optional element (zero or one) read and written as editor text.
			[SchemaMethod(Recurrance = Recurrance.ZeroToOne, TypeOfData = TypeOfData.type_string, SchemaType = SchemaType.Element, RequiresReview = true)]
			get
			{
				return base.ReadEditorText(ATTR_CAUSE_OF_DAMAGE);
			}
			set
			{
				base.WriteEditorText(ATTR_CAUSE_OF_DAMAGE, value);
			}
		}

		public string Notes
		{
			[SchemaMethod(Recurrance = Recurrance.ZeroToOne, TypeOfData = TypeOfData.type_string, SchemaType = SchemaType.Element, RequiresReview = true)]
			get
			{
				return base.ReadEditorText(ATTR_NOTES);
			}
			set
			{
				base.WriteEditorText(ATTR_NOTES, value);
			}
		}

		/// <summary>
		/// EMPTY, COUNT and any unlisted number fall to the default branch and give an empty
		/// string.
		/// </summary>
		public static string YesNoEnumToDisplay(YesNoEnum value)
		{
			switch (value)
			{
				case YesNoEnum.NO:
					return SysString.GetYesNoDisplay(false);
				case YesNoEnum.YES:
					return SysString.GetYesNoDisplay(true);
				default:
					return string.Empty;
			}
		}

		public static YesNoEnum YesNoDisplayToEnum([NotNull] string value)
		{
			// A null value throws NullReferenceException at the first Equals. The comparison is
			// ordinal and case-sensitive, so a string differing from the display text only in case
			// maps to EMPTY.
			if (value.Equals(SysString.GetYesNoDisplay(false)))
				return YesNoEnum.NO;
			else if (value.Equals(SysString.GetYesNoDisplay(true)))
				return YesNoEnum.YES;
			else
				return YesNoEnum.EMPTY;
		}

		/// <summary>
		/// EMPTY, COUNT and the members after COUNT (Contra to NotInvestigated) have no case and
		/// display as an empty string.
		/// </summary>
		public static string ClaimValidityEnumToDisplay(ClaimValidityEnum value)
		{
			switch (value)
			{
				case ClaimValidityEnum.PART_REPUDIATED:
					return RS.PART_REPUDIATED;
				case ClaimValidityEnum.REFER:
					return RS.REFER;
				case ClaimValidityEnum.REPUDIATED:
					return RS.REPUDIATED;
				case ClaimValidityEnum.VALID:
					return RS.VALID;
				case ClaimValidityEnum.WITHDRAWN:
					return RS.WITHDRAWN;
				default:
					return string.Empty;
			}
		}

		public static ClaimValidityEnum ClaimValidityDisplayToEnum([NotNull] string value)
		{
			// Checks run in order and the first match wins; anything unmatched, including text for
			// the members after COUNT, yields EMPTY.
			if (value.Equals(RS.PART_REPUDIATED))
				return ClaimValidityEnum.PART_REPUDIATED;
			else if (value.Equals(RS.REFER))
				return ClaimValidityEnum.REFER;
			else if (value.Equals(RS.REPUDIATED))
				return ClaimValidityEnum.REPUDIATED;
			else if (value.Equals(RS.VALID))
				return ClaimValidityEnum.VALID;
			else if (value.Equals(RS.WITHDRAWN))
				return ClaimValidityEnum.WITHDRAWN;
			else
				return ClaimValidityEnum.EMPTY;
		}

		/// <summary>
		/// Covers every member from 1 to 7; EMPTY and COUNT give an empty string.
		/// </summary>
		public static string ClaimValidityReferOptionsEnumToDisplay(ClaimValidityReferOptionsEnum value)
		{
			switch (value)
			{
				case ClaimValidityReferOptionsEnum.INSPECT_ONLY:
					return RS.INSPECT_ONLY;
				case ClaimValidityReferOptionsEnum.ROOF_INSPECTION_REQUIRED:
					return RS.ROOF_INSPECTION_REQUIRED;
				case ClaimValidityReferOptionsEnum.CUSTOMER_SPECIFIC_REFERRAL:
					return RS.CUSTOMER_SPECIFIC_REFERRAL;
				case ClaimValidityReferOptionsEnum.UNABLE_TO_MAKE_A_DECISION:
					return RS.UNABLE_TO_MAKE_A_DECISION;
				case ClaimValidityReferOptionsEnum.TRACE_AND_ACCESS_REQUIRED:
					return RS.TRACE_AND_ACCESS_REQUIRED;
				case ClaimValidityReferOptionsEnum.DRYING_OUT_REQUIRED:
					return RS.DRYING_OUT_REQUIRED;
				case ClaimValidityReferOptionsEnum.CIRCUMSTANCES_INCONSISTENT:
					return RS.CIRCUMSTANCES_INCONSISTENT;
				default:
					return string.Empty;
			}
		}

		public static ClaimValidityReferOptionsEnum ClaimValidityReferOptionsDisplayToEnum([NotNull] string value)
		{
			if (value.Equals(RS.INSPECT_ONLY))
				return ClaimValidityReferOptionsEnum.INSPECT_ONLY;
			else if (value.Equals(RS.ROOF_INSPECTION_REQUIRED))
				return ClaimValidityReferOptionsEnum.ROOF_INSPECTION_REQUIRED;
			else if (value.Equals(RS.CUSTOMER_SPECIFIC_REFERRAL))
				return ClaimValidityReferOptionsEnum.CUSTOMER_SPECIFIC_REFERRAL;
			else if (value.Equals(RS.UNABLE_TO_MAKE_A_DECISION))
				return ClaimValidityReferOptionsEnum.UNABLE_TO_MAKE_A_DECISION;
			else if (value.Equals(RS.TRACE_AND_ACCESS_REQUIRED))
				return ClaimValidityReferOptionsEnum.TRACE_AND_ACCESS_REQUIRED;
			else if (value.Equals(RS.DRYING_OUT_REQUIRED))
				return ClaimValidityReferOptionsEnum.DRYING_OUT_REQUIRED;
			else if (value.Equals(RS.CIRCUMSTANCES_INCONSISTENT))
				return ClaimValidityReferOptionsEnum.CIRCUMSTANCES_INCONSISTENT;
			else
				return ClaimValidityReferOptionsEnum.EMPTY;
		}

		public static string ClaimValidityValidOptionsEnumToDisplay(ClaimValidityValidOptionsEnum value)
		{
			switch (value)
			{
				case ClaimValidityValidOptionsEnum.LIKELY_TO_EXCEED_DA:
					return RS.LIKELY_TO_EXCEED_DA;
				case ClaimValidityValidOptionsEnum.UNLIKELY_TO_EXCEED_DA:
					return RS.UNLIKELY_TO_EXCEED_DA;
				default:
					return string.Empty;
			}
		}

		public static ClaimValidityValidOptionsEnum ClaimValidityValidOptionsDisplayToEnum([NotNull] string value)
		{
			if (value.Equals(RS.LIKELY_TO_EXCEED_DA))
				return ClaimValidityValidOptionsEnum.LIKELY_TO_EXCEED_DA;
			else if (value.Equals(RS.UNLIKELY_TO_EXCEED_DA))
				return ClaimValidityValidOptionsEnum.UNLIKELY_TO_EXCEED_DA;
			else
				return ClaimValidityValidOptionsEnum.EMPTY;
		}

		/// <summary>
		/// Case order differs from enum order, which has no effect on the result. DueDiligence (7)
		/// has no case and displays as an empty string.
		/// </summary>
		public static string MethodOfSettlementEnumToDisplay(MethodOfSettlementEnum value)
		{
			switch (value)
			{
				case MethodOfSettlementEnum.CASH:
					return RS.CASH;
				case MethodOfSettlementEnum.DIY:
					return RS.DIY;
				case MethodOfSettlementEnum.NONE:
					return RS.NONE;
				case MethodOfSettlementEnum.OWN_CONTRACTOR:
					return RS.OWN_CONTRACTOR;
				case MethodOfSettlementEnum.ROK:
					return RS.ROK;
				default:
					return string.Empty;
			}
		}

		public static MethodOfSettlementEnum MethodOfSettlementDisplayToEnum([NotNull] string value)
		{
			if (value.Equals(RS.CASH))
				return MethodOfSettlementEnum.CASH;
			else if (value.Equals(RS.DIY))
				return MethodOfSettlementEnum.DIY;
			else if (value.Equals(RS.NONE))
				return MethodOfSettlementEnum.NONE;
			else if (value.Equals(RS.OWN_CONTRACTOR))
				return MethodOfSettlementEnum.OWN_CONTRACTOR;
			else if (value.Equals(RS.ROK))
				return MethodOfSettlementEnum.ROK;
			else
				return MethodOfSettlementEnum.EMPTY;
		}

		/// <summary>
		/// Replacement (4) and Restoration (5) have no case and display as an empty string.
		/// </summary>
		public static string InspectionTypeEnumToDisplay(InspectionTypeEnum value)
		{
			switch (value)
			{
				case InspectionTypeEnum.INSPECTION_ONLY:
					return RS.INSPECTION_ONLY;
				case InspectionTypeEnum.INSPECTION_AND_REPAIR:
					return RS.INSPECTION_AND_REPAIR;
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// As with the other lookups, null throws NullReferenceException at the first Equals.
		/// </summary>
		public static InspectionTypeEnum InspectionTypeDisplayToEnum(string value)
		{
			if (value.Equals(RS.INSPECTION_ONLY))
				return InspectionTypeEnum.INSPECTION_ONLY;
			else if (value.Equals(RS.INSPECTION_AND_REPAIR))
				return InspectionTypeEnum.INSPECTION_AND_REPAIR;
			else
				return InspectionTypeEnum.EMPTY;
		}
	}
}
