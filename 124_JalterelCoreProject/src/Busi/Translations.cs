/*
 * Turns internal keys and enum values into localized display text from the shared resource table,
 * and maps restored-material descriptions back to their enum. The methods are independent and keep
 * no state.
 */
namespace Jalterel.Core.Project.Busi
{
	using RSData = Jalterel.Core.ResourceStrings.Data.RS;
	public static class Translations
	{
		/// <summary>
		/// Returns the localized text for a known risk category key. Any other input, including
		/// null, falls through to the default branch.
		/// </summary>
		public static string GetDisplayRiskCatAndItem(string riskName)
		{
			switch (riskName)
			{
				case "RISK_CAT_AGGRESSIVE_DOG":
					return RSData.RISK_CAT_AGGRESSIVE_DOG;
				case "RISK_CAT_AKITA":
					return RSData.RISK_CAT_AKITA;
				case "RISK_CAT_AREAS_OF_DISREPAIR":
					return RSData.RISK_CAT_AREAS_OF_DISREPAIR;
				case "RISK_CAT_BROKEN_STEPS_SIDEWALKS":
					return RSData.RISK_CAT_BROKEN_STEPS_SIDEWALKS;
				case "RISK_CAT_BUSINESS_ON_PREMISES":
					return RSData.RISK_CAT_BUSINESS_ON_PREMISES;
				case "RISK_CAT_CHOW":
					return RSData.RISK_CAT_CHOW;
				case "RISK_CAT_CONDITION_OF_OUTBUILDINGS":
					return RSData.RISK_CAT_CONDITION_OF_OUTBUILDINGS;
				case "RISK_CAT_DEBRIS_ON_PREMISES":
					return RSData.RISK_CAT_DEBRIS_ON_PREMISES;
				case "RISK_CAT_DETERIORATED_CONDITION":
					return RSData.RISK_CAT_DETERIORATED_CONDITION;
				case "RISK_CAT_DETERIORATED_SHINGLES":
					return RSData.RISK_CAT_DETERIORATED_SHINGLES;
				case "RISK_CAT_DETERIORATED_SIDING":
					return RSData.RISK_CAT_DETERIORATED_SIDING;
				case "RISK_CAT_DOG_BITE":
					return RSData.RISK_CAT_DOG_BITE;
				case "RISK_CAT_FARM_OUTBUILDING":
					return RSData.RISK_CAT_FARM_OUTBUILDING;
				case "RISK_CAT_HIGH_WATER_CLAIM_POTENTIAL":
					return RSData.RISK_CAT_HIGH_WATER_CLAIM_POTENTIAL;
				case "RISK_CAT_IMPROPER_SHINGLE_INSTALLATION":
					return RSData.RISK_CAT_IMPROPER_SHINGLE_INSTALLATION;
				case "RISK_CAT_IMPROPER_STOVE_INSTALLATION":
					return RSData.RISK_CAT_IMPROPER_STOVE_INSTALLATION;
				case "RISK_CAT_IMPROPER_WIRING_INSTALLATION":
					return RSData.RISK_CAT_IMPROPER_WIRING_INSTALLATION;
				case "RISK_CAT_IN_GARAGE_OUTBUILDING":
					return RSData.RISK_CAT_IN_GARAGE_OUTBUILDING;
				case "RISK_CAT_INELIGIBLE_ANIMALS":
					return RSData.RISK_CAT_INELIGIBLE_ANIMALS;
				case "RISK_CAT_INSURED_NOT_ON_PREMISES":
					return RSData.RISK_CAT_INSURED_NOT_ON_PREMISES;
				case "RISK_CAT_INSURED_TO_VALUE_ELIGIBILITY":
					return RSData.RISK_CAT_INSURED_TO_VALUE_ELIGIBILITY;
				case "RISK_CAT_KNOB_AND_TUBE":
					return RSData.RISK_CAT_KNOB_AND_TUBE;
				case "RISK_CAT_LESS_THAN_100_AMP":
					return RSData.RISK_CAT_LESS_THAN_100_AMP;
				case "RISK_CAT_LIABILITY_EXPOSURE":
					return RSData.RISK_CAT_LIABILITY_EXPOSURE;
				case "RISK_CAT_LOOSE_MORTAR_IN_CHIMNEY":
					return RSData.RISK_CAT_LOOSE_MORTAR_IN_CHIMNEY;
				case "RISK_CAT_MISSING_SHINGLES":
					return RSData.RISK_CAT_MISSING_SHINGLES;
				case "RISK_CAT_MIXTURE_OF_LISTED_BREEDS":
					return RSData.RISK_CAT_MIXTURE_OF_LISTED_BREEDS;
				case "RISK_CAT_NO_HANDRAILS":
					return RSData.RISK_CAT_NO_HANDRAILS;
				case "RISK_CAT_OVERINSURED":
					return RSData.RISK_CAT_OVERINSURED;
				case "RISK_CAT_PEELING_PAINT":
					return RSData.RISK_CAT_PEELING_PAINT;
				case "RISK_CAT_PIT_BULL":
					return RSData.RISK_CAT_PIT_BULL;
				case "RISK_CAT_POLICY_TYPE_COVERAGE":
					return RSData.RISK_CAT_POLICY_TYPE_COVERAGE;
				case "RISK_CAT_POOL_NO_FENCE":
					return RSData.RISK_CAT_POOL_NO_FENCE;
				case "RISK_CAT_PRIMARY_HEAT_SOURCE":
					return RSData.RISK_CAT_PRIMARY_HEAT_SOURCE;
				case "RISK_CAT_PROPERTY_MAINTENANCE":
					return RSData.RISK_CAT_PROPERTY_MAINTENANCE;
				case "RISK_CAT_REPTILE":
					return RSData.RISK_CAT_REPTILE;
				case "RISK_CAT_ROOFING":
					return RSData.RISK_CAT_ROOFING;
				case "RISK_CAT_ROT_MOLD":
					return RSData.RISK_CAT_ROT_MOLD;
				case "RISK_CAT_ROTTWEILER":
					return RSData.RISK_CAT_ROTTWEILER;
				case "RISK_CAT_SOFFIT_CONDITION":
					return RSData.RISK_CAT_SOFFIT_CONDITION;
				case "RISK_CAT_STRUCTURAL":
					return RSData.RISK_CAT_STRUCTURAL;
				case "RISK_CAT_TOTAL_STRUCTURAL_LOSS":
					return RSData.RISK_CAT_TOTAL_STRUCTURAL_LOSS;
				case "RISK_CAT_TRAINED_GUARD_DOG":
					return RSData.RISK_CAT_TRAINED_GUARD_DOG;
				case "RISK_CAT_UNDERINSURED":
					return RSData.RISK_CAT_UNDERINSURED;
				case "RISK_CAT_UNLISTED_SITUATION":
					return RSData.RISK_CAT_UNLISTED_SITUATION;
				case "RISK_CAT_VACANT":
					return RSData.RISK_CAT_VACANT;
				case "RISK_CAT_WIRING":
					return RSData.RISK_CAT_WIRING;
				case "RISK_CAT_WOLF":
					return RSData.RISK_CAT_WOLF;
				case "RISK_CAT_WOOD_BURNER_STOVE":
					return RSData.RISK_CAT_WOOD_BURNER_STOVE;
				// Unknown keys come back unchanged, so callers show the raw key rather than an
				// empty string when a resource is missing.
				default:
					return riskName;
			}
		}

		/// <summary>
		/// Builds the status label for a project row. A progress lock overrides the status
		/// entirely. Otherwise the status picks the case and the role flags pick the variant.
		/// Within one case the flags are tested in a fixed order: field first, then QR, then
		/// collaborate, then the plain assigned form. For example, Completed with isAsgn and isQR
		/// true and isField false returns PR_ST_QR_COMP. Changing the order of these checks changes
		/// which label wins when several flags are set.
		/// </summary>
		public static string ProjectStatusString(ProjectStatus sts, bool isAsgn, bool isField, bool isQR, bool isCollaborate, bool progressLock)
		{
			// Locked labels are literal text rather than resource strings, and isField is not
			// consulted here. With isAsgn and both isQR and isCollaborate set, "QR/Locked" wins.
			if (progressLock)
			{
				if (isAsgn)
				{
					if (isQR)
						return "QR/Locked";
					if (isCollaborate)
						return "C/Locked";
					return "A/Locked";
				}
				return "Locked";
			}

			// These three statuses share one branch and produce identical labels.
			switch (sts)
			{
				case ProjectStatus.InProgress:
				case ProjectStatus.ADMDL:
				case ProjectStatus.ReassignedInProgress:
					if (isAsgn)
					{
						if (isField)
							return RSData.PR_ST_F_PROG;
						if (isQR)
							return RSData.PR_ST_QR_PROG;
						if (isCollaborate)
							return RSData.PR_ST_C_PROG;
						return RSData.PR_ST_A_PROG;
					}

					return RSData.PR_ST_PROG;

				case ProjectStatus.XScopeInProgress:
					return RSData.PR_ST_X_PROG;

				case ProjectStatus.Pended:
					if (isAsgn)
						return RSData.PR_ST_A_PEND;
					return RSData.PR_ST_PEND;

				// Assigned ignores isAsgn and isField. Only the QR flag changes the label, and it
				// reuses the in-progress strings.
				case ProjectStatus.Assigned:
					if (isQR)
						return RSData.PR_ST_QR_PROG;
					return RSData.PR_ST_A_PROG;

				case ProjectStatus.Reassigned:
					return RSData.PR_ST_REASGN;

				case ProjectStatus.Review:
					return RSData.PR_ST_QR_REVIEW;

				case ProjectStatus.Completed:
					if (isAsgn)
					{
						if (isField)
							return RSData.PR_ST_F_COMP;
						if (isQR)
							return RSData.PR_ST_QR_COMP;
						if (isCollaborate)
							return RSData.PR_ST_C_COMP;
						return RSData.PR_ST_A_COMP;
					}
					return RSData.PR_ST_COMP;

				// Downloaded has no field variant, so a field assignment falls through to the QR,
				// collaborate or assigned form.
				case ProjectStatus.Downloaded:
					if (isAsgn)
					{
						if (isQR)
							return RSData.PR_ST_QR_DOWN;
						if (isCollaborate)
							return RSData.PR_ST_C_DOWN;
						return RSData.PR_ST_A_DOWN;
					}
					return RSData.PR_ST_DOWN;

				case ProjectStatus.Uploaded:
					if (isAsgn)
					{
						if (isField)
							return RSData.PR_ST_F_UP;
						if (isQR)
							return RSData.PR_ST_QR_UP;
						if (isCollaborate)
							return RSData.PR_ST_C_UP;
						return RSData.PR_ST_A_UP;
					}
					return RSData.PR_ST_UP;

				// Here the unassigned case returns PR_ST_C_OUT, while a collaborate assignment
				// returns PR_ST_CL_OUT.
				case ProjectStatus.CheckedOut:
					if (isAsgn)
					{
						if (isField)
							return RSData.PR_ST_F_OUT;
						if (isQR)
							return RSData.PR_ST_QR_OUT;
						if (isCollaborate)
							return RSData.PR_ST_CL_OUT;
						return RSData.PR_ST_A_OUT;
					}
					return RSData.PR_ST_C_OUT;

				case ProjectStatus.NoStatus:
					return RSData.PR_ST_NO_STAT;

				case ProjectStatus.Closed:
					return RSData.PR_ST_CLOSED;

				case ProjectStatus.LockBroken:
					return RSData.PR_ST_LOCKBROKEN;

				case ProjectStatus.LockBrokenAndNotFound:
					return RSData.PR_ST_LOCKBROKEN_NOT_FOUND;

				case ProjectStatus.SupplementalInfoNeeded:
					return RSData.SUPPLEMENT_OR_CORRECTION;

				// Any status not listed, including values added to the enum later, is shown as
				// new.
				default:
					return RSData.PR_ST_NEW;
			}
		}

		/// <summary>
		/// Returns the localized description for a restored material. Unlisted values fall back to
		/// the carpet text.
		/// </summary>
		public static string GetDescriptionsFromType(RestoredMaterialType type)
		{
			switch (type)
			{
				case RestoredMaterialType.Carpet:
					return RSData.RESTORED_MATERIAL_CARPET;
				case RestoredMaterialType.CeramicTile:
					return RSData.RESTORED_MATERIAL_CERAMIC_TILE;
				case RestoredMaterialType.Vinyl:
					return RSData.RESTORED_MATERIAL_VINYL;
				case RestoredMaterialType.Wood:
					return RSData.RESTORED_MATERIAL_WOOD;
				case RestoredMaterialType.Concrete:
					return RSData.RESTORED_MATERIAL_CONCRETE;
				default:
					return RSData.RESTORED_MATERIAL_CARPET;
			}
		}

		/// <summary>
		/// Reverses GetDescriptionsFromType by exact, case-sensitive comparison with the current
		/// resource strings. The text must therefore match what that method produced under the same
		/// culture.
		/// </summary>
		public static RestoredMaterialType GetTypeFromDescription(string desc)
		{
			if (desc == RSData.RESTORED_MATERIAL_CERAMIC_TILE)
				return RestoredMaterialType.CeramicTile;
			if (desc == RSData.RESTORED_MATERIAL_VINYL)
				return RestoredMaterialType.Vinyl;
			if (desc == RSData.RESTORED_MATERIAL_WOOD)
				return RestoredMaterialType.Wood;
			if (desc == RSData.RESTORED_MATERIAL_CONCRETE)
				return RestoredMaterialType.Concrete;
			// Carpet is both the explicit match and the fallback for null or unrecognized text, so
			// it is not tested separately.
			return RestoredMaterialType.Carpet;
		}

	}
}
