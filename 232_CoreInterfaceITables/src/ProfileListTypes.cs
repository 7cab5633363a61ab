/*
 * Translates between the ProfileListType enum and the short text names it is stored under, in both
 * directions. Both methods take their names from the same set of private constants, so a value
 * that EnumToString produces maps back to the same enum value through StringToEnum. For example,
 * AddlCoverageContentsComm becomes "AddCovContComm", and "AddCovContComm" becomes
 * AddlCoverageContentsComm again. Enum values with no name give null, and text with no match gives
 * Unknown, so neither method throws.
 */
using Core.Sys;

namespace Core.Interface.ITables
{
    /// <summary>
    /// Has no instance state. All of its behaviour is in the two static methods, which rely on the
    /// constants and literals below staying in sync.
    /// </summary>
    public class ProfileListTypes
    {
        /// <summary>
        /// Each constant is the stored text for one enum value and is used by both switches.
        /// Editing a value changes what is written and what is recognised at the same time, so text
        /// that was stored under the old name would then read back as Unknown.
        /// </summary>
        private const string TYPE_PRICE_NOTES = "PriceNote";
        private const string TYPE_SUBROOM_CODE = "SubroomCode";
        private const string TYPE_PROFILE_COMPANY = "ProfileCompany";
        private const string TYPE_COVERAGE = "Coverage";
        private const string TYPE_SUPPLEMENT_REASON = "SupplementReason";
        private const string TYPE_CORRECTION_REASON = "CorrectionReason";
        private const string TYPE_SUB_COVERAGE_HOMEOWNER = "SubCoverage";
        private const string TYPE_SUB_COVERAGE_COMMERCIAL = "SubCoverageComm";
        private const string TYPE_SUB_COVERAGE_HOMEOWNER_STRUCTURAL = "SubCoverageStruc";
        private const string TYPE_ADDITIONAL_COV_STRUCTURAL = "AddCovStr";
        private const string TYPE_ADDITIONAL_COV_OTHER_STRUCTURES = "AddCovOthStr";
        private const string TYPE_ADDITIONAL_COV_CONTENTS = "AddCovCont";
        private const string TYPE_ADDITIONAL_COV_STRUCTURAL_COMMERCIAL = "AddCovStrComm";
        private const string TYPE_ADDITIONAL_COV_OTHER_STRUCTURES_COMMERCIAL = "AddCovOthStrComm";
        private const string TYPE_ADDITIONAL_COV_CONTENTS_COMMERCIAL = "AddCovContComm";
        /// <summary>
        /// Every name here must be distinct, or StringToEnum would not compile with two identical
        /// case labels.
        /// </summary>
        private const string TYPE_RESERVED_ESTIMATE_NAME = "ReservedEstName";

        /// <summary>
        /// Converts a ProfileListType to its string representation. Returns null if the enum value is for Unknown or invalid type.
        /// </summary>
        [CanBeNull]
        public static string EnumToString(ProfileListType type)
        {
            // Any enum value without a case, including Unknown and any integer cast to the enum,
            // falls past the switch and reaches the null return.
            switch (type)
            {
                case ProfileListType.PriceNotes:
                    return TYPE_PRICE_NOTES;
                case ProfileListType.SubroomCode:
                    return TYPE_SUBROOM_CODE;
                case ProfileListType.ProfileCompany:
                    return TYPE_PROFILE_COMPANY;
                case ProfileListType.Coverage:
                    return TYPE_COVERAGE;
                case ProfileListType.SupplementReason:
                    return TYPE_SUPPLEMENT_REASON;
                case ProfileListType.CorrectionReason:
                    return TYPE_CORRECTION_REASON;
                case ProfileListType.SubCoverageComm:
                    return TYPE_SUB_COVERAGE_COMMERCIAL;
                case ProfileListType.SubCoverageHome:
                    return TYPE_SUB_COVERAGE_HOMEOWNER;
                case ProfileListType.SubCoverageHomeStructural:
                    return TYPE_SUB_COVERAGE_HOMEOWNER_STRUCTURAL;
                case ProfileListType.AddlCoverageStructural:
                    return TYPE_ADDITIONAL_COV_STRUCTURAL;
                case ProfileListType.AddlCoverageOtherStructures:
                    return TYPE_ADDITIONAL_COV_OTHER_STRUCTURES;
                case ProfileListType.AddlCoverageContents:
                    return TYPE_ADDITIONAL_COV_CONTENTS;
                case ProfileListType.AddlCoverageStructuralComm:
                    return TYPE_ADDITIONAL_COV_STRUCTURAL_COMMERCIAL;
                case ProfileListType.AddlCoverageOtherStructuresComm:
                    return TYPE_ADDITIONAL_COV_OTHER_STRUCTURES_COMMERCIAL;
                case ProfileListType.AddlCoverageContentsComm:
                    return TYPE_ADDITIONAL_COV_CONTENTS_COMMERCIAL;
                case ProfileListType.ReservedEstimateName:
                    return TYPE_RESERVED_ESTIMATE_NAME;
                // 243's copy adds this type, stored under this name.
                case ProfileListType.SubCoverageHomeStructuralFema:
                    // This name is a literal rather than a constant. The same text appears again
                    // in StringToEnum, and the two copies must be kept identical for the round
                    // trip to work.
                    return "SubCovStrFema";
            }

            // Callers must handle null here, since the method is marked CanBeNull.
            return null;
        }

        /// <summary>
        /// Converts a string to a ProfileListType. If unrecognized, returns 
        /// ProfileListType.Unknown. Case-sensitive
        /// </summary>
        public static ProfileListType StringToEnum([CanBeNull] string text)
        {
            // Matching uses ordinal, case-sensitive string equality. So "addcovcontcomm" matches
            // no case and yields Unknown. Null text matches no case either, and the switch does
            // not throw.
            switch (text)
            {
                case TYPE_PRICE_NOTES: // PriceNote
                    return ProfileListType.PriceNotes;
                case TYPE_SUBROOM_CODE: // SubroomCode
                    return ProfileListType.SubroomCode;
                case TYPE_PROFILE_COMPANY: // ProfileCompany
                    return ProfileListType.ProfileCompany;
                case TYPE_COVERAGE: // Coverage
                    return ProfileListType.Coverage;
                case TYPE_SUPPLEMENT_REASON: // SupplementReason
                    return ProfileListType.SupplementReason;
                case TYPE_CORRECTION_REASON: // CorrectionReason
                    return ProfileListType.CorrectionReason;
                case TYPE_SUB_COVERAGE_COMMERCIAL:
                    return ProfileListType.SubCoverageComm;
                case TYPE_SUB_COVERAGE_HOMEOWNER:
                    return ProfileListType.SubCoverageHome;
                case TYPE_SUB_COVERAGE_HOMEOWNER_STRUCTURAL:
                    return ProfileListType.SubCoverageHomeStructural;
                case TYPE_ADDITIONAL_COV_STRUCTURAL:
                    return ProfileListType.AddlCoverageStructural;
                case TYPE_ADDITIONAL_COV_OTHER_STRUCTURES:
                    return ProfileListType.AddlCoverageOtherStructures;
                case TYPE_ADDITIONAL_COV_CONTENTS:
                    return ProfileListType.AddlCoverageContents;
                case TYPE_ADDITIONAL_COV_STRUCTURAL_COMMERCIAL:
                    return ProfileListType.AddlCoverageStructuralComm;
                case TYPE_ADDITIONAL_COV_OTHER_STRUCTURES_COMMERCIAL:
                    return ProfileListType.AddlCoverageOtherStructuresComm;
                case TYPE_ADDITIONAL_COV_CONTENTS_COMMERCIAL:
                    return ProfileListType.AddlCoverageContentsComm;
                case TYPE_RESERVED_ESTIMATE_NAME:
                    return ProfileListType.ReservedEstimateName;
                // Must match the literal returned for SubCoverageHomeStructuralFema in
                // EnumToString.
                case "SubCovStrFema":
                    return ProfileListType.SubCoverageHomeStructuralFema;
            }

            // Unrecognised, differently cased, empty or null text all end here and yield Unknown.
            return ProfileListType.Unknown;
        }
    }
}
