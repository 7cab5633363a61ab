/*
 * Turns flood-claim form data into display text, and computes the billing and replacement-cost
 * figures that those forms show. Paired EnumToString methods map enum values to resource strings,
 * and the Get...Strings builders run every value through them to fill pick lists. GetIndexFromEnum
 * and GetEnumFromIndex convert between enum values and list positions that skip an Unknown value.
 * Checkbox documents become either one label or a capped comma list built with AppendSpecialChar.
 * Billing totals flow from CalculateBSTaxesAndTotals into CalculateBSBillingAmount, which needs
 * the static NFIP schedule cache already loaded to refresh the NFIP fee. The RC_ methods sum
 * loss-recap values over chosen coverage types.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Sketch.Interface;
using Sketch.CoreInterface;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.ProjAccum {

	/// <summary>
	/// Holds no per-instance state. The only shared state is the NFIP schedule cache and its loaded
	/// flag, so every estimate handled in the process sees the same schedule once it is loaded.
	/// </summary>
	public static class FloodFormUtils {

		/// <summary>
		/// Selects which separator AppendSpecialChar writes; each member maps to one of the string
		/// constants declared below.
		/// </summary>
		public enum FloodFormChars {
			Comma,
			Ellipses,
			Hyphen,
			Space
		}

		public const string COMMA = @",";
		public const string ELLIPSES = @"...";
		public const string SPACE = @" ";
		public const string HYPHEN = @"-";

		/// <summary>
		/// Number of checked options a composite string shows before later ones are dropped and an
		/// ellipsis is added. A count of exactly this many shows every item and no ellipsis.
		/// </summary>
		public const int COMPOSITE_STRING_MAX = 3;
		/// <summary>
		/// Fixed year length used by GetAgeInYears; leap years are not treated differently.
		/// </summary>
		private const int DAYS_IN_YEAR = 365;

		#region Nfip Fee Schedule
		/// <summary>
		/// Process-wide cache of the NFIP fee schedule. LoadNfipFeeSchedule or its async form fills
		/// it, GetNfipFee reads it, and it is set back to null when a load or clone fails so it
		/// stays in step with IsNfipScheduleLoaded.
		/// </summary>
		private static NFIPSchedulesDoc _nfipSchedulesDoc = null;
		#endregion

		#region GetIndexFromEnum

			// Function returns -1 if the enum type passed in is not an enum,
			// or if the target value is not found.
		public static int GetIndexFromEnum<T>(T target, T unknownEnumVal) where T : IComparable {

			// A non-enum type argument can't be looked up, so the method reports it the same way
			// as a value that is not found.
			if (!typeof(T).IsEnum) {
				return -1;
			}

			int ix = 0;

			// Positions count only the values other than unknownEnumVal, in the order SysEnum
			// returns them. With values ordered Unknown, A, B, target A gives 0 and B gives 1.
			// Passing the unknown value itself as target is never matched, because the continue
			// runs before the comparison, so it returns -1.
			foreach (T val in SysEnum<T>.GetValues(typeof(T))) {
				if (val.Equals(unknownEnumVal)) continue;
				if (val.Equals(target)) {
					return ix;
				}
				ix++;
			}
			return -1;
		}
		#endregion

		#region GetEnumFromIndex
			// Function returns unknown FormEnum if the enum type passed in is not an enum,
			// or if the index is out of range.
		public static T GetEnumFromIndex<T>(int index, T unknownEnumVal) where T : IComparable {

			if (!typeof(T).IsEnum) {
				return unknownEnumVal;
			}

			int ix = 0;

			// Walks the same order and skips the same value as GetIndexFromEnum, so the two
			// methods undo each other. With values Unknown, A, B, index 1 yields B, while index 2
			// or -1 runs off the end and returns unknownEnumVal.
			foreach (T val in SysEnum<T>.GetValues(typeof(T))) {
				if (val.Equals(unknownEnumVal)) continue;
				if (ix == index) {
					return val;
				}
				ix++;
			}
			return unknownEnumVal;
		}
		#endregion

		#region Enum/String conversions

		/// <summary>
		/// Each mapper in this region returns true with a resource string for its named cases, and
		/// false with an empty string for anything else. That false result is how the list builders
		/// further down leave Unknown-style values out of their lists.
		/// </summary>
		public static bool BuildingTypeEnumToString(BuildingTypeEnum buildingtype, out string buildingTypeStr) {

			switch (buildingtype) {
				case BuildingTypeEnum.SingleFamily:
					buildingTypeStr = RS.CLMDOC_SNG_FAM;
					return true;
				case BuildingTypeEnum.TwoToFourFamily:
					buildingTypeStr = RS.CLMDOC_MULT_FAM;
					return true;
				case BuildingTypeEnum.CondoAssn:
					buildingTypeStr = RS.CLMDOC_CONDO_ASSN;
					return true;
				case BuildingTypeEnum.CondoUnit:
					buildingTypeStr = RS.CLMDOC_CONDO_UNIT;
					return true;
				case BuildingTypeEnum.OtherResidential:
					buildingTypeStr = RS.CLMDOC_OTHER_RES;
					return true;
				case BuildingTypeEnum.NonResidential:
					buildingTypeStr = RS.CLMDOC_NON_RES;
					return true;
				case BuildingTypeEnum.Mobile:
					buildingTypeStr = RS.CLMDOC_MOBILE;
					return true;
				default:
					buildingTypeStr = @"";
					return false;
			}
		}

		/// <summary>
		/// GetOccupancyEnumStrings uses this mapper, so the occupancy list has one entry per case
		/// named here.
		/// </summary>
		public static bool OccupancyEnumToString(OccupancyEnum occupancyType, out string occupancyTypeStr) {

			switch (occupancyType) {
				case OccupancyEnum.Owner:
					occupancyTypeStr = RS.CLMDOC_OWN;
					return true;
				case OccupancyEnum.Tenant:
					occupancyTypeStr = RS.CLMDOC_TENANT;
					return true;
				case OccupancyEnum.StateGovernment:
					occupancyTypeStr = RS.CLMDOC_ST_GOV;
					return true;
				case OccupancyEnum.Unoccupied:
					occupancyTypeStr = RS.CLMDOC_UNOCC;
					return true;
				default:
					occupancyTypeStr = @"";
					return false;
			}
		}

		/// <summary>
		/// None maps to a real string and returns true, so it appears in the residency list as a
		/// selectable choice rather than being filtered out.
		/// </summary>
		public static bool ResidencyEnumToString(ResidencyEnum residencyType, out string residencyTypeStr) {

			switch (residencyType) {
				case ResidencyEnum.Principal:
					residencyTypeStr = RS.CLMDOC_PRNC;
					return true;
				case ResidencyEnum.Seasonal:
					residencyTypeStr = RS.CLMDOC_SEAS;
					return true;
				case ResidencyEnum.None:
					residencyTypeStr = RS.CLMDOC_NONE;
					return true;
				default:
					residencyTypeStr = @"";
					return false;
			}
		}

		/// <summary>
		/// One and Two produce literal digits, and only ThreeOrMore comes from the resource table.
		/// </summary>
		public static bool NumberOfFloorsEnumToString(NumberOfFloorsEnum numberOfFloorsType, out string numberOfFloorsTypeStr) {

			switch (numberOfFloorsType) {
				case NumberOfFloorsEnum.One:
					numberOfFloorsTypeStr = @"1";
					return true;
				case NumberOfFloorsEnum.Two:
					numberOfFloorsTypeStr = @"2";
					return true;
				case NumberOfFloorsEnum.ThreeOrMore:
					numberOfFloorsTypeStr = RS.CLMDOC_3_MORE;
					return true;
				default:
					numberOfFloorsTypeStr = @"";
					return false;
			}
		}

		/// <summary>
		/// The None, Unfinished and Finished cases use the same resource strings as
		/// BasementEnclosureEnumToString, so the two lists show identical text for those choices.
		/// </summary>
		public static bool BasementTypeEnumToString(BasementTypeEnum basementType, out string basementTypeStr) {

			switch (basementType) {
				case BasementTypeEnum.None:
					basementTypeStr = RS.CLMDOC_BMT_NONE;
					return true;
				case BasementTypeEnum.Unfinished:
					basementTypeStr = RS.CLMDOC_BMT_UNFIN;
					return true;
				case BasementTypeEnum.Finished:
					basementTypeStr = RS.CLMDOC_BMT_FIN;
					return true;
				default:
					basementTypeStr = @"";
					return false;
			}
		}

		/// <summary>
		/// Breakaway is the only case that differs from BasementTypeEnumToString; the other three
		/// share its resource strings.
		/// </summary>
		public static bool BasementEnclosureEnumToString(BasementEnclosureEnum basementEnclosureType, out string basementEnclosureTypeStr) {

			switch (basementEnclosureType) {
				case BasementEnclosureEnum.None:
					basementEnclosureTypeStr = RS.CLMDOC_BMT_NONE;
					return true;
				case BasementEnclosureEnum.Breakaway:
					basementEnclosureTypeStr = RS.CLMDOC_BMT_BRK;
					return true;
				case BasementEnclosureEnum.Unfinished:
					basementEnclosureTypeStr = RS.CLMDOC_BMT_UNFIN;
					return true;
				case BasementEnclosureEnum.Finished:
					basementEnclosureTypeStr = RS.CLMDOC_BMT_FIN;
					return true;
				default:
					basementEnclosureTypeStr = @"";
					return false;
			}
		}

		/// <summary>
		/// No uses CLMDOC_N, the same resource that YesNoNaEnumToString uses for No.
		/// </summary>
		public static bool UnderConstEnumToString(UnderConstructionEnum underConstType, out string underConstTypeStr) {

			switch (underConstType) {
				case UnderConstructionEnum.No:
					underConstTypeStr = RS.CLMDOC_N;
					return true;
				case UnderConstructionEnum.New:
					underConstTypeStr = RS.CLMDOC_NEW_BLDG;
					return true;
				case UnderConstructionEnum.Improvement:
					underConstTypeStr = RS.CLMDOC_IMPR_PROG;
					return true;
				default:
					underConstTypeStr = @"";
					return false;
			}
		}

		public static bool PriorCondEnumToString(PriorConditionEnum priorCond, out string priorCondStr) {

			switch (priorCond) {
				case PriorConditionEnum.Poor:
					priorCondStr = RS.CLMDOC_POOR;
					return true;
				case PriorConditionEnum.Fair:
					priorCondStr = RS.CLMDOC_FAIR;
					return true;
				case PriorConditionEnum.Good:
					priorCondStr = RS.CLMDOC_GOOD;
					return true;
				case PriorConditionEnum.VeryGood:
					priorCondStr = RS.CLMDOC_V_GOOD;
					return true;
				default:
					priorCondStr = @"";
					return false;
			}
		}

		/// <summary>
		/// IndicateCauseOfLoss treats this same Yes value as the only one that calls for a cause of
		/// loss.
		/// </summary>
		public static bool FloodingEnumToString(FloodingEnum flooding, out string floodingStr) {

			switch (flooding) {
				case FloodingEnum.No:
					floodingStr = RS.CLMDOC_NO;
					return true;
				case FloodingEnum.Yes:
					floodingStr = RS.CLMDOC_YES_CAUSE;
					return true;
				default:
					floodingStr = @"";
					return false;
			}
		}

		/// <summary>
		/// Accumulation is shown with the CLMDOC_RAINFALL resource, and StringToCauseEnum maps that
		/// text back to Accumulation.
		/// </summary>
		public static bool CauseEnumToString(CauseEnum cause, out string causeStr) {

			switch (cause) {
				case CauseEnum.Tidal:
					causeStr = RS.CLMDOC_TIDAL_WATER;
					return true;
				case CauseEnum.Stream:
					causeStr = RS.CLMDOC_STRM_RIVER;
					return true;
				case CauseEnum.Alluvial:
					causeStr = RS.CLMDOC_ALLUVIAL;
					return true;
				case CauseEnum.Accumulation:
					causeStr = RS.CLMDOC_RAINFALL;
					return true;
				default:
					causeStr = @"";
					return false;
			}
		}

		/// <summary>
		/// Reverses CauseEnumToString for its four causes. The static string.Equals compares
		/// ordinally and is case-sensitive, so the text must match the resource string exactly.
		/// Null or any other text gives Unknown and false.
		/// </summary>
		public static bool StringToCauseEnum(string causeStr, out CauseEnum cause) {

			if (string.Equals(causeStr, RS.CLMDOC_TIDAL_WATER)) {
				cause = CauseEnum.Tidal;
				return true;
			}
			else if (string.Equals(causeStr, RS.CLMDOC_STRM_RIVER)) {
				cause = CauseEnum.Stream;
				return true;
			}
			else if (string.Equals(causeStr, RS.CLMDOC_ALLUVIAL)) {
				cause = CauseEnum.Alluvial;
				return true;
			}
			else if (string.Equals(causeStr, RS.CLMDOC_RAINFALL)) {
				cause = CauseEnum.Accumulation;
				return true;
			}
			else {
				cause = CauseEnum.Unknown;
				return false;
			}
		}

		/// <summary>
		/// Low is shown with the CLMDOC_PONDING resource. No reverse mapping from text to
		/// CharacteristicEnum exists among these methods.
		/// </summary>
		public static bool CharacteristicEnumToString(CharacteristicEnum characteristic, out string characteristicStr) {

			switch (characteristic) {
				case CharacteristicEnum.Velocity:
					characteristicStr = RS.CLMDOC_VELOCITY;
					return true;
				case CharacteristicEnum.Low:
					characteristicStr = RS.CLMDOC_PONDING;
					return true;
				case CharacteristicEnum.Wave:
					characteristicStr = RS.CLMDOC_WAVE;
					return true;
				case CharacteristicEnum.Mudflow:
					characteristicStr = RS.CLMDOC_MUD;
					return true;
				case CharacteristicEnum.Erosion:
					characteristicStr = RS.CLMDOC_EROSION;
					return true;
				default:
					characteristicStr = @"";
					return false;
			}
		}

		/// <summary>
		/// Cases are listed NA, No, Yes, but the pick list built from this mapper follows the
		/// enum's value order, not the order of these cases.
		/// </summary>
		public static bool YesNoNaEnumToString(YesNoNaEnum yesNoNa, out string qualifiesStr) {
			switch (yesNoNa) {
				case YesNoNaEnum.NA:
					qualifiesStr = RS.CLMDOC_NA;
					return true;
				case YesNoNaEnum.No:
					qualifiesStr = RS.CLMDOC_N;
					return true;
				case YesNoNaEnum.Yes:
					qualifiesStr = RS.CLMDOC_Y;
					return true;
				default:
					qualifiesStr = @"";
					return false;
			}
		}

		/// <summary>
		/// Five duration bands map to resources; any other value, such as an unknown one, stays out
		/// of GetDurationListStrings.
		/// </summary>
		public static bool DurationListEnumToString(DurationEnum durationType, out string durationTypeStr) {

			switch(durationType) {
				case DurationEnum.ZeroToTwoDays:
					durationTypeStr = RS.CLMDOC_0_2_DAY;
					return true;
				case DurationEnum.ThreeToSevenDays:
					durationTypeStr = RS.CLMDOC_3_7_DAY;
					return true;
				case DurationEnum.TwoToFourWeeks:
					durationTypeStr = RS.CLMDOC_2_4_WK;
					return true;
				case DurationEnum.OneToTwoMonths:
					durationTypeStr = RS.CLMDOC_1_2_MO;
					return true;
				case DurationEnum.MoreThanTwoMonths:
					durationTypeStr = RS.CLMDOC_MORE_2_MO;
					return true;
				default:
					durationTypeStr = @"";
					return false;
			}
		}

		/// <summary>
		/// With defaultToDays true, every unmapped value, including an unknown one, reads as days
		/// and the method always returns true. With it false, the method behaves like the other
		/// mappers and returns false with empty text.
		/// </summary>
		public static bool FiledUnitsEnumToString(FiledUnitsEnum filedUnits, out string filedUnitsStr, bool defaultToDays) {

			switch (filedUnits) {
				case FiledUnitsEnum.Days:
					filedUnitsStr = RS.CLMDOC_DAYS;
					return true;
				case FiledUnitsEnum.Months:
					filedUnitsStr = RS.CLMDOC_MONTHS;
					return true;
				default:
					if (defaultToDays) {
						filedUnitsStr = RS.CLMDOC_DAYS;
						return true;
					}
					else {
						filedUnitsStr = @"";
						return false;
					}
			}
		}

		/// <summary>
		/// Returns string.Empty rather than the literal empty string used above; the two values are
		/// equal.
		/// </summary>
		public static bool VerifiedFromEnumToString(VerifiedFromEnum enumVal, out string stringVal) {

			switch (enumVal) {
				case VerifiedFromEnum.NFIP:
					stringVal = RS.CLMDOC_NFIP;
					return true;
				case VerifiedFromEnum.Agents:
					stringVal = RS.CLMDOC_AGT_DAILY;
					return true;
				case VerifiedFromEnum.Policy:
					stringVal = RS.CLMDOC_INS_POL;
					return true;
				default:
					stringVal = string.Empty;
					return false;
			}
		}

		public static bool ProgramEnumToString(ProgramEnum enumVal, out string stringVal) {

			switch (enumVal) {
				case ProgramEnum.Emergency:
					stringVal = RS.CLMDOC_EMERGENCY;
					return true;
				case ProgramEnum.Regular:
					stringVal = RS.CLMDOC_REG;
					return true;
				default:
					stringVal = string.Empty;
					return false;
			}
		}

		/// <summary>
		/// FormEnumToString feeds GetFormEnumStrings, so only Dwelling, GeneralProperty and RCBAP
		/// can appear in that list.
		/// </summary>
		public static bool FormEnumToString(FormEnum enumVal, out string stringVal) {
			switch (enumVal) {
				case FormEnum.Dwelling:
					stringVal = RS.CLMDOC_DWELL;
					return true;
				case FormEnum.GeneralProperty:
					stringVal = RS.CLMDOC_GEN_PROP;
					return true;
				case FormEnum.RCBAP:
					stringVal = RS.CLMDOC_RCBAP;
					return true;
				default:
					stringVal = string.Empty;
					return false;
			}
		}
		#endregion

		#region GetStringLists
		/// <summary>
		/// Strings come out in the enum's value order with unmapped values removed. A list position
		/// therefore matches GetIndexFromEnum only when the mapper rejects exactly the value passed
		/// there as unknown.
		/// </summary>
		public static List<string> GetBuildingTypeEnumStrings() {
			List<string> buildingTypeStrings = new List<string>();
			string buildingTypeStr;
			foreach (BuildingTypeEnum buildingType in SysEnum<BuildingTypeEnum>.GetValues(typeof(BuildingTypeEnum))) {
				if (BuildingTypeEnumToString(buildingType, out buildingTypeStr)) {
					buildingTypeStrings.Add(buildingTypeStr);
				}
			}
			return buildingTypeStrings;
		}

		public static List<string> GetYesNoNaEnumStrings() {
			List<string> yesNoNaEnumStrings = new List<string>();
			string qualifiesStr;
			foreach (YesNoNaEnum qualifiesEnum in SysEnum<YesNoNaEnum>.GetValues(typeof(YesNoNaEnum))) {
				if (YesNoNaEnumToString(qualifiesEnum, out qualifiesStr)) {
					yesNoNaEnumStrings.Add(qualifiesStr);
				}
			}
			return yesNoNaEnumStrings;
		}

		public static List<string> GetDurationListStrings() {
			List<string> durationListStrings = new List<string>();
			string durationListStr;
			foreach (DurationEnum durationEnum in SysEnum<DurationEnum>.GetValues(typeof(DurationEnum))) {
				if (DurationListEnumToString(durationEnum, out durationListStr)) {
					durationListStrings.Add(durationListStr);
				}
			}
			return durationListStrings;
		}

		public static List<string> GetFiledUnitsEnumStrings() {

			List<string> filedUnitsStrings = new List<string>();
			string filedUnitsStr;
			// Passes false for defaultToDays so unmapped values are skipped instead of adding a
			// second days entry.
			foreach (FiledUnitsEnum filedUnitsEnum in SysEnum<FiledUnitsEnum>.GetValues(typeof(FiledUnitsEnum))) {
				if (FiledUnitsEnumToString(filedUnitsEnum, out filedUnitsStr, false)) {
					filedUnitsStrings.Add(filedUnitsStr);
				}
			}
			return filedUnitsStrings;
		}

		/// <summary>
		/// Pairs each display string with its enum value, so a bound list can hand back the value
		/// without a reverse string lookup.
		/// </summary>
		[NotNull]
		public static IEnumerable<KeyValuePair<string, FiledUnitsEnum>> GetFiledUnitsEnumStringsAndValues() {

			Array enumValues = SysEnum<FiledUnitsEnum>.GetValues(typeof(FiledUnitsEnum));
            // Capacity is the full count of enum values, although unmapped values are skipped and
            // the list may end up shorter.
            List<KeyValuePair<string, FiledUnitsEnum>> pairs = new List<KeyValuePair<string, FiledUnitsEnum>>(enumValues.Length);

		    string filedUnitsStr;
			foreach (FiledUnitsEnum filedUnitsEnum in enumValues) {
				if (FiledUnitsEnumToString(filedUnitsEnum, out filedUnitsStr, false)) {
					pairs.Add(new KeyValuePair<string, FiledUnitsEnum>(filedUnitsStr, filedUnitsEnum));
				}
			}
            return pairs;
		}

		public static List<string> GetOccupancyEnumStrings() {
			List<string> occupancyTypeStrings = new List<string>();
			string occupancyTypeStr;
			foreach (OccupancyEnum occupancy in SysEnum<OccupancyEnum>.GetValues(typeof(OccupancyEnum))) {
				if (OccupancyEnumToString(occupancy, out occupancyTypeStr)) {
					occupancyTypeStrings.Add(occupancyTypeStr);
				}
			}
			return occupancyTypeStrings;
		}

		public static List<string> GetResidencyEnumStrings() {
			List<string> residencyTypeStrings = new List<string>();
			string residencyTypeStr;
			foreach (ResidencyEnum residency in SysEnum<ResidencyEnum>.GetValues(typeof(ResidencyEnum))) {
				if (ResidencyEnumToString(residency, out residencyTypeStr)) {
					residencyTypeStrings.Add(residencyTypeStr);
				}
			}
			return residencyTypeStrings;
		}

		public static List<string> GetNumberOfFloorsEnumStrings() {
			List<string> numberOfFloorsTypeStrings = new List<string>();
			string numberOfFloorsTypeStr;
			foreach (NumberOfFloorsEnum numberOfFloors in SysEnum<NumberOfFloorsEnum>.GetValues(typeof(NumberOfFloorsEnum))) {
				if (NumberOfFloorsEnumToString(numberOfFloors, out numberOfFloorsTypeStr)) {
					numberOfFloorsTypeStrings.Add(numberOfFloorsTypeStr);
				}
			}
			return numberOfFloorsTypeStrings;
		}

		public static List<string> GetBasementTypeEnumStrings() {
			List<string> basementTypeStrings = new List<string>();
			string basementTypeStr;
			foreach (BasementTypeEnum basementType in SysEnum<BasementTypeEnum>.GetValues(typeof(BasementTypeEnum))) {
				if (BasementTypeEnumToString(basementType, out basementTypeStr)) {
					basementTypeStrings.Add(basementTypeStr);
				}
			}
			return basementTypeStrings;
		}

		public static List<string> GetBasementEnclosureTypeEnumStrings() {
			List<string> basementEnclosureTypeStrings = new List<string>();
			string basementEnclosureTypeStr;
			foreach (BasementEnclosureEnum basementEnclosureType in SysEnum<BasementEnclosureEnum>.GetValues(typeof(BasementEnclosureEnum))) {
				if (BasementEnclosureEnumToString(basementEnclosureType, out basementEnclosureTypeStr)) {
					basementEnclosureTypeStrings.Add(basementEnclosureTypeStr);
				}
			}
			return basementEnclosureTypeStrings;
		}

		public static List<string> GetUnderConstEnumStrings() {
			List<string> underConstEnumStrings = new List<string>();
			string underConstEnumStr;
			foreach (UnderConstructionEnum underConstEnum in SysEnum<UnderConstructionEnum>.GetValues(typeof(UnderConstructionEnum))) {
				if (UnderConstEnumToString(underConstEnum, out underConstEnumStr)) {
					underConstEnumStrings.Add(underConstEnumStr);
				}
			}
			return underConstEnumStrings;
		}

		public static List<string> GetPriorCondEnumStrings() {
			List<string> priorCondEnumStrings = new List<string>();
			string priorCondEnumStr;
			foreach (PriorConditionEnum priorCondEnum in SysEnum<PriorConditionEnum>.GetValues(typeof(PriorConditionEnum))) {
				if (PriorCondEnumToString(priorCondEnum, out priorCondEnumStr)) {
					priorCondEnumStrings.Add(priorCondEnumStr);
				}
			}
			return priorCondEnumStrings;
		}

		public static List<string> GetFloodingEnumStrings() {
			List<string> floodingEnumStrings = new List<string>();
			string floodingEnumStr;
			foreach (FloodingEnum floodingEnum in SysEnum<FloodingEnum>.GetValues(typeof(FloodingEnum))) {
				if (FloodingEnumToString(floodingEnum, out floodingEnumStr)) {
					floodingEnumStrings.Add(floodingEnumStr);
				}
			}
			return floodingEnumStrings;
		}

		public static List<string> GetCauseEnumStrings() {
			List<string> causeEnumStrings = new List<string>();
			string causeEnumStr;
			foreach (CauseEnum causeEnum in SysEnum<CauseEnum>.GetValues(typeof(CauseEnum))) {
				if (CauseEnumToString(causeEnum, out causeEnumStr)) {
					causeEnumStrings.Add(causeEnumStr);
				}
			}
			return causeEnumStrings;
		}

		public static List<string> GetCharacteristicEnumStrings() {

			List<string> characteristicEnumStrings = new List<string>();
			string characteristicEnumStr;
			foreach (CharacteristicEnum characteristicEnum in SysEnum<CharacteristicEnum>.GetValues(typeof(CharacteristicEnum))) {
				if (CharacteristicEnumToString(characteristicEnum, out characteristicEnumStr)) {
					characteristicEnumStrings.Add(characteristicEnumStr);
				}
			}
			return characteristicEnumStrings;
		}

		/// <summary>
		/// These last three builders return an ObservableCollection rather than a List, but fill it
		/// the same way.
		/// </summary>
		public static ObservableCollection<string> GetVerifiedFromEnumStrings() {
			ObservableCollection<string> verifiedFromStrings = new ObservableCollection<string>();
			string verifiedFromStr;
			foreach (VerifiedFromEnum verifiedFromEnum in SysEnum<VerifiedFromEnum>.GetValues(typeof(VerifiedFromEnum))) {
				if (VerifiedFromEnumToString(verifiedFromEnum, out verifiedFromStr)) {
					verifiedFromStrings.Add(verifiedFromStr);
				}
			}
			return verifiedFromStrings;
		}

		public static ObservableCollection<string> GetProgramEnumStrings() {
			ObservableCollection<string> programStrings = new ObservableCollection<string>();
			string programStr;
			foreach (ProgramEnum programEnum in SysEnum<ProgramEnum>.GetValues(typeof(ProgramEnum))) {
				if (ProgramEnumToString(programEnum, out programStr)) {
					programStrings.Add(programStr);
				}
			}
			return programStrings;
		}

		public static ObservableCollection<string> GetFormEnumStrings() {
			ObservableCollection<string> formStrings = new ObservableCollection<string>();
			string formStr;
			foreach (FormEnum formEnum in SysEnum<FormEnum>.GetValues(typeof(FormEnum))) {
				if (FormEnumToString(formEnum, out formStr)) {
					formStrings.Add(formStr);
				}
			}
			return formStrings;
		}
		#endregion

		#region GetInfoTabString
		/// <summary>
		/// Any value other than Finished, unknown ones included, reads as the No display.
		/// </summary>
		public static string GetFinishedBasementString(BasementTypeEnum basementType) {
			string answer;

			switch (basementType) {
				case BasementTypeEnum.Finished:
					answer = SysString.GetYesNoDisplay(true);
					break;

				default:
					answer = SysString.GetYesNoDisplay(false);
					break;
			}
			return answer;
		}

		public static bool GetFinishedBasement(BasementTypeEnum basementType) {
			return (basementType == BasementTypeEnum.Finished);
		}

		public static string GetCheckboxString(bool isChecked) {
			return SysString.GetYesNoDisplay(isChecked);
		}

		/// <summary>
		/// Returns the label of the first checked option in a fixed priority: piles wood, concrete
		/// and steel; then the Other document's wood posts and concrete slab; then piles Other;
		/// then each pier option; then each wall option. Options after the first match are ignored,
		/// and nothing checked gives an empty string.
		/// </summary>
		public static string GetFoundationTypeString([NotNull] FoundationDoc foundationDoc, bool useOtherDesc) {

			FoundationPilesDoc piles = foundationDoc.Piles;
			if (piles.Wood) {
				return RS.PILES_WOOD;
			}
			if (piles.Concrete) {
				return RS.PILES_CONCRETE;
			}
			if (piles.Steel) {
				return RS.PILES_STEEL;
			}

			FoundationOtherDoc other = foundationDoc.Other;
			if (other.WoodPosts) {
				return RS.PILES_WOOD_POST;
			}
			if (other.ConcreteSlab) {
				return RS.PILES_CONCRETE_SLAB;
			}
			// Piles Other is tested only after the Other document's two options, so a wood-posts
			// or concrete-slab choice wins over it even though it belongs to the piles group.
			if (foundationDoc.Piles.Other) {
				return GetOtherString(useOtherDesc, foundationDoc.Piles.OtherDesc);
			}

			FoundationPiersDoc piers = foundationDoc.Piers;
			if (piers.ReinforcedConcrete) {
				return RS.PIERS_REINF_CONCRETE;
			}
			if (piers.ReinforcedBlock) {
				return RS.PIERS_REINF_BLOCK;
			}
			if (piers.UnreinforcedBlock) {
				return RS.PIERS_UNREINF_BLOCK;
			}
			if (piers.Brick) {
				return RS.PIERS_BRICK;
			}
			if (piers.Other) {
				return GetOtherString(useOtherDesc, piers.OtherDesc);
			}

			FoundationWallsDoc walls = foundationDoc.Walls;
			if (walls.ReinforcedConcrete) {
				return RS.WALLS_REINF_CONCRETE;
			}
			if (walls.ReinforcedConcreteShear) {
				return RS.WALLS_REINF_CONCRETE_SHEAR;
			}
			if (walls.Block) {
				return RS.WALLS_BLOCK;
			}
			if (walls.TreatedPlywood) {
				return RS.WALLS_TREATED_PLYWOOD;
			}
			if (walls.Brick) {
				return RS.WALLS_BRICK;
			}
			if (walls.Other) {
				return GetOtherString(useOtherDesc, walls.OtherDesc);
			}

			return string.Empty;
		}

		/// <summary>
		/// The description replaces the generic Other label only when the caller asks for it and
		/// the description is non-empty. For example, checkForDesc true with an empty desc still
		/// returns RS.OTHER.
		/// </summary>
		public static string GetOtherString(bool checkForDesc, string desc) {

			bool useOtherDesc = checkForDesc && (!string.IsNullOrEmpty(desc));
			return (!useOtherDesc) ? RS.OTHER : desc;
		}

		/// <summary>
		/// Uses the same first-checked-wins pattern as GetFoundationTypeString over the
		/// ExtStructDoc options, from reinforced concrete down to Other, with empty text when none
		/// is set.
		/// </summary>
		public static string GetIntWallConstString([NotNull] ExtStructDoc extStructDoc, bool useOtherDesc) {
			if (extStructDoc.ReinforcedConcrete) {
				return RS.REINF_CONCRETE;
			}
			if (extStructDoc.SteelAndGlass) {
				return RS.STEEL_AND_GLASS;
			}
			if (extStructDoc.ConcreteBlock) {
				return RS.CONCRETE_BLOCK;
			}
			if (extStructDoc.BrickOrStone) {
				return RS.BRICK_OR_STONE;
			}
			if (extStructDoc.WoodStud) {
				return RS.WOOD_STUD;
			}
			if (extStructDoc.Other) {
				return GetOtherString(useOtherDesc, extStructDoc.Description);
			}
			return string.Empty;
		}

		/// <summary>
		/// Same first-checked-wins pattern over the ExtWallsDoc options. Its siding labels are the
		/// METAL_SHEATHING_SIDING and VINYL_SHEATHING_SIDING resources, not the ones
		/// GetExteriorWallSurfaceString uses.
		/// </summary>
		public static string GetExtWallConstString([NotNull] ExtWallsDoc extWallsDoc, bool useOtherDesc) {
			if (extWallsDoc.Unfinished) {
				return RS.UNFINISHED;
			}
			if (extWallsDoc.MetalSiding) {
				return RS.METAL_SHEATHING_SIDING;
			}
			if (extWallsDoc.StoneBrickVeneer) {
				return RS.STONE_BRICK_VENEER;
			}
			if (extWallsDoc.VinylSiding) {
				return RS.VINYL_SHEATHING_SIDING;
			}
			if (extWallsDoc.Stucco) {
				return RS.STUCCO;
			}
			if (extWallsDoc.WoodSiding) {
				return RS.WOOD_SIDING;
			}
			if (extWallsDoc.Other) {
				return GetOtherString(useOtherDesc, extWallsDoc.Description);
			}

			return string.Empty;
		}

		/// <summary>
		/// Builds a comma-space list of the checked pile and other-foundation options, capped at
		/// COMPOSITE_STRING_MAX. Later options are still counted when they are not shown, and a
		/// count above three adds an ellipsis. Example: wood, steel, wood posts and Other checked
		/// gives the wood, steel and wood-post labels, then the ellipsis.
		/// </summary>
		public static string GetFoundationPilesString([NotNull]FoundationDoc foundationDoc) {
			StringBuilder pilesSb = new StringBuilder();

			int numChecked = 0;
			if (foundationDoc.Piles.Wood) {
				pilesSb.Append(RS.IXRERIO_WOOD);
				numChecked++;
			}
			if (foundationDoc.Piles.Concrete) {
				// The first three options need no cap check because at most two can precede them.
				// The comma is skipped while the builder is still empty, so whichever option is
				// checked first starts the string cleanly.
				AppendSpecialChar(pilesSb, FloodFormChars.Comma, true);
				pilesSb.Append(RS.CONCRETE);
				numChecked++;
			}
			if (foundationDoc.Piles.Steel) {
				AppendSpecialChar(pilesSb, FloodFormChars.Comma, true);
				pilesSb.Append(RS.STEEL);
				numChecked++;
			}
			if (foundationDoc.Other.WoodPosts) {
				// From here on, an option is appended only while fewer than three are shown, but
				// numChecked still rises so the ellipsis test below sees the true count.
				if (numChecked < COMPOSITE_STRING_MAX) {
					AppendSpecialChar(pilesSb, FloodFormChars.Comma, true);
					pilesSb.Append(RS.WOOD_POST);
				}
				numChecked++;
			}
			if (foundationDoc.Other.ConcreteSlab) {
				if (numChecked < COMPOSITE_STRING_MAX) {
					AppendSpecialChar(pilesSb, FloodFormChars.Comma, true);
					pilesSb.Append(RS.CONCRETE_SLAB);
				}
				numChecked++;
			}
			if (foundationDoc.Piles.Other) {
				if (numChecked < COMPOSITE_STRING_MAX) {
					AppendSpecialChar(pilesSb, FloodFormChars.Comma, true);
					pilesSb.Append(RS.OTHER);
				}
				numChecked++;
			}
			// The ellipsis goes directly after the last label with no space, and only when more
			// than three options were counted. Exactly three shows all three with no ellipsis.
			if (numChecked > COMPOSITE_STRING_MAX) {
				AppendSpecialChar(pilesSb, FloodFormChars.Ellipses, false);
			}

			return pilesSb.ToString();
		}

		/// <summary>
		/// Same capped pattern over five pier options. If all five are checked, the counts run 1,
		/// 2, 3, then 4 and 5 without appending, giving three labels followed by the ellipsis.
		/// </summary>
		public static string GetFoundationPiersString([NotNull]FoundationPiersDoc piersDoc) {
			StringBuilder pilesSb = new StringBuilder();

			int numChecked = 0;
			if (piersDoc.ReinforcedConcrete) {
				pilesSb.Append(RS.REINF_CONCRETE);
				numChecked++;
			}
			if (piersDoc.ReinforcedBlock) {
				AppendSpecialChar(pilesSb, FloodFormChars.Comma, true);
				pilesSb.Append(RS.REINF_BLOCK);
				numChecked++;
			}
			if (piersDoc.UnreinforcedBlock) {
				AppendSpecialChar(pilesSb, FloodFormChars.Comma, true);
				pilesSb.Append(RS.UNREINF_BLOCK);
				numChecked++;
			}
			if (piersDoc.Brick) {
				if (numChecked < COMPOSITE_STRING_MAX) {
					AppendSpecialChar(pilesSb, FloodFormChars.Comma, true);
					pilesSb.Append(RS.FOUNDATION_BRICK);
				}
				numChecked++;
			}
			if (piersDoc.Other) {
				if (numChecked < COMPOSITE_STRING_MAX) {
					AppendSpecialChar(pilesSb, FloodFormChars.Comma, true);
					pilesSb.Append(RS.OTHER);
				}
				numChecked++;
			}
			if (numChecked > COMPOSITE_STRING_MAX) {
				AppendSpecialChar(pilesSb, FloodFormChars.Ellipses, false);
			}

			return pilesSb.ToString();
		}

		/// <summary>
		/// Same capped pattern over six wall options. Only the first three checked labels are
		/// shown, whichever options they are.
		/// </summary>
		public static string GetFoundationWallsString([NotNull]FoundationWallsDoc wallsDoc) {
			StringBuilder pilesSb = new StringBuilder();

			int numChecked = 0;
			if (wallsDoc.ReinforcedConcrete) {
				pilesSb.Append(RS.REINF_CONCRETE);
				numChecked++;
			}
			if (wallsDoc.ReinforcedConcreteShear) {
				AppendSpecialChar(pilesSb, FloodFormChars.Comma, true);
				pilesSb.Append(RS.REINF_CONCRETE_SHEAR);
				numChecked++;
			}
			if (wallsDoc.Block) {
				AppendSpecialChar(pilesSb, FloodFormChars.Comma, true);
				pilesSb.Append(RS.FOUNDATION_BLOCK);
				numChecked++;
			}
			if (wallsDoc.TreatedPlywood) {
				if (numChecked < COMPOSITE_STRING_MAX) {
					AppendSpecialChar(pilesSb, FloodFormChars.Comma, true);
					pilesSb.Append(RS.TREATED_PLYWOOD);
				}
				numChecked++;
			}
			if (wallsDoc.Brick) {
				if (numChecked < COMPOSITE_STRING_MAX) {
					AppendSpecialChar(pilesSb, FloodFormChars.Comma, true);
					pilesSb.Append(RS.FOUNDATION_BRICK);
				}
				numChecked++;
			}
			if (wallsDoc.Other) {
				if (numChecked < COMPOSITE_STRING_MAX) {
					AppendSpecialChar(pilesSb, FloodFormChars.Comma, true);
					pilesSb.Append(RS.OTHER);
				}
				numChecked++;
			}
			if (numChecked > COMPOSITE_STRING_MAX) {
				AppendSpecialChar(pilesSb, FloodFormChars.Ellipses, false);
			}

			return pilesSb.ToString();
		}

		/// <summary>
		/// Lists every checked occupied floor with no cap, since at most three options exist. A
		/// floor whose flag is false is simply left out, so the result can be empty.
		/// </summary>
		public static string GetFloorsOccupiedString([NotNull]OccupancyDoc occupancyDoc) {
			StringBuilder floorsSb = new StringBuilder();

			if (occupancyDoc.Basement) {
				floorsSb.Append(RS.OCCUPIED_FLOOR_BASEMENT);
			}
			if (occupancyDoc.First) {
				AppendSpecialChar(floorsSb, FloodFormChars.Comma, true);
				floorsSb.Append(RS.OCCUPIED_FLOOR_FIRST);
			}
			if (occupancyDoc.Second) {
				AppendSpecialChar(floorsSb, FloodFormChars.Comma, true);
				floorsSb.Append(RS.OCCUPIED_FLOOR_SECOND_UP);
			}
			return floorsSb.ToString();
		}

		/// <summary>
		/// Same capped pattern over the six ExtStructDoc options. Unlike GetIntWallConstString, it
		/// lists several options instead of picking the first.
		/// </summary>
		public static string GetExteriorStructureString([NotNull]ExtStructDoc extStructDoc) {
			StringBuilder extStructSb = new StringBuilder();

			int numChecked = 0;
			if (extStructDoc.ReinforcedConcrete) {
				extStructSb.Append(RS.REINF_CONCRETE);
				numChecked++;
			}
			if (extStructDoc.SteelAndGlass) {
				AppendSpecialChar(extStructSb, FloodFormChars.Comma, true);
				extStructSb.Append(RS.STEEL_AND_GLASS);
				numChecked++;
			}
			if (extStructDoc.ConcreteBlock) {
				AppendSpecialChar(extStructSb, FloodFormChars.Comma, true);
				extStructSb.Append(RS.CONCRETE_BLOCK);
				numChecked++;
			}
			if (extStructDoc.BrickOrStone) {
				if (numChecked < COMPOSITE_STRING_MAX) {
					AppendSpecialChar(extStructSb, FloodFormChars.Comma, true);
					extStructSb.Append(RS.BRICK_OR_STONE);
				}
				numChecked++;
			}
			if (extStructDoc.WoodStud) {
				if (numChecked < COMPOSITE_STRING_MAX) {
					AppendSpecialChar(extStructSb, FloodFormChars.Comma, true);
					extStructSb.Append(RS.WOOD_STUD);
				}
				numChecked++;
			}
			if (extStructDoc.Other) {
				if (numChecked < COMPOSITE_STRING_MAX) {
					AppendSpecialChar(extStructSb, FloodFormChars.Comma, true);
					extStructSb.Append(RS.OTHER);
				}
				numChecked++;
			}
			if (numChecked > COMPOSITE_STRING_MAX) {
				AppendSpecialChar(extStructSb, FloodFormChars.Ellipses, false);
			}
			return extStructSb.ToString();
		}

		/// <summary>
		/// Same capped pattern over seven wall-surface options; it uses the METAL_SHEATH_SIDING and
		/// VINYL_SHEATH_SIDING resources for siding.
		/// </summary>
		public static string GetExteriorWallSurfaceString([NotNull]ExtWallsDoc extWallsDoc) {
			StringBuilder extWallsSb = new StringBuilder();

			int numChecked = 0;
			if (extWallsDoc.Unfinished) {
				extWallsSb.Append(RS.UNFINISHED);
				numChecked++;
			}
			if (extWallsDoc.MetalSiding) {
				AppendSpecialChar(extWallsSb, FloodFormChars.Comma, true);
				extWallsSb.Append(RS.METAL_SHEATH_SIDING);
				numChecked++;
			}
			if (extWallsDoc.StoneBrickVeneer) {
				AppendSpecialChar(extWallsSb, FloodFormChars.Comma, true);
				extWallsSb.Append(RS.STONE_BRICK_VENEER);
				numChecked++;
			}
			if (extWallsDoc.VinylSiding) {
				if (numChecked < COMPOSITE_STRING_MAX) {
					AppendSpecialChar(extWallsSb, FloodFormChars.Comma, true);
					extWallsSb.Append(RS.VINYL_SHEATH_SIDING);
				}
				numChecked++;
			}
			if (extWallsDoc.Stucco) {
				if (numChecked < COMPOSITE_STRING_MAX) {
					AppendSpecialChar(extWallsSb, FloodFormChars.Comma, true);
					extWallsSb.Append(RS.STUCCO);
				}
				numChecked++;
			}
			if (extWallsDoc.WoodSiding) {
				if (numChecked < COMPOSITE_STRING_MAX) {
					AppendSpecialChar(extWallsSb, FloodFormChars.Comma, true);
					extWallsSb.Append(RS.WOOD_SIDING);
				}
				numChecked++;
			}
			if (extWallsDoc.Other) {
				if (numChecked < COMPOSITE_STRING_MAX) {
					AppendSpecialChar(extWallsSb, FloodFormChars.Comma, true);
					extWallsSb.Append(RS.OTHER);
				}
				numChecked++;
			}
			if (numChecked > COMPOSITE_STRING_MAX) {
				AppendSpecialChar(extWallsSb, FloodFormChars.Ellipses, false);
			}
			return extWallsSb.ToString();
		}

		/// <summary>
		/// Two options, so no cap is needed. If both are checked, the result joins the household
		/// and other-than-household labels with a comma and a space.
		/// </summary>
		public static string GetContentsTypeString([NotNull]ContentsDoc contentsDoc) {
			StringBuilder contentsTypeSb = new StringBuilder();

			if (contentsDoc.Household) {
				contentsTypeSb.Append(RS.CLMDOC_HHOLD);
			}
			if (contentsDoc.OtherThanHousehold) {
				AppendSpecialChar(contentsTypeSb, FloodFormChars.Comma, true);
				contentsTypeSb.Append(RS.CLMDOC_NOT_HHOLD);
			}
			return contentsTypeSb.ToString();
		}

		/// <summary>
		/// Same capped pattern over five contents-location options. Combined options such as
		/// BasementAndFirstFloor are separate flags and are listed alongside the single-floor ones
		/// if both are set.
		/// </summary>
		public static string GetContentsLocationString([NotNull]ContentsDoc contentsDoc) {
			StringBuilder contentsLocationSb = new StringBuilder();

			int numChecked = 0;
			if (contentsDoc.Basement) {
				contentsLocationSb.Append(RS.CLMDOC_BMT);
				numChecked++;
			}
			if (contentsDoc.FirstFloor) {
				AppendSpecialChar(contentsLocationSb, FloodFormChars.Comma, true);
				contentsLocationSb.Append(RS.CLMDOC_FF);
				numChecked++;
			}
			if (contentsDoc.BasementAndFirstFloor) {
				AppendSpecialChar(contentsLocationSb, FloodFormChars.Comma, true);
				contentsLocationSb.Append(RS.CLMDOC_BMT_FF);
				numChecked++;
			}
			if (contentsDoc.FirstFloorAndAbove) {
				if (numChecked < COMPOSITE_STRING_MAX) {
					AppendSpecialChar(contentsLocationSb, FloodFormChars.Comma, true);
					contentsLocationSb.Append(RS.CLMDOC_FF_UP);
				}
				numChecked++;
			}
			if (contentsDoc.SecondFloorAndAbove) {
				if (numChecked < COMPOSITE_STRING_MAX) {
					AppendSpecialChar(contentsLocationSb, FloodFormChars.Comma, true);
					contentsLocationSb.Append(RS.CLMDOC_SF_UP);
				}
				numChecked++;
			}
			if (numChecked > COMPOSITE_STRING_MAX) {
				AppendSpecialChar(contentsLocationSb, FloodFormChars.Ellipses, false);
			}

			return contentsLocationSb.ToString();
		}

		/// <summary>
		/// Writes a separator only when something is already in the builder, which keeps every
		/// composite string and sketch-level name from starting with a separator. An empty builder
		/// gets nothing at all, not even the optional trailing space.
		/// </summary>
		public static void AppendSpecialChar([NotNull] StringBuilder sb, FloodFormChars ffChar, bool includeSpace) {

			if (sb.Length == 0) return;

			switch (ffChar) {
				case FloodFormChars.Comma:
					sb.Append(COMMA);
					break;
				case FloodFormChars.Ellipses:
					sb.Append(ELLIPSES);
					break;
				case FloodFormChars.Hyphen:
					sb.Append(HYPHEN);
					break;
				case FloodFormChars.Space:
					sb.Append(SPACE);
					break;
			}
			if (includeSpace) sb.Append(SPACE);
		}
		#endregion

		#region Date functions

		/// <summary>
		/// Treats a non-positive tick count as no date, so the form shows blank text rather than a
		/// formatted default date.
		/// </summary>
		public static string GetDateString([NotNull] XWDateTime date) {
			return (date.Ticks <= 0) ? string.Empty : date.ToShortDateString();
		}
		#endregion

		#region Term
		/// <summary>
		/// Formats a length held in inches, rounded to the nearest quarter inch, as feet and
		/// inches. GetInchesString uses the same settings with an inches-only format.
		/// </summary>
		public static string GetFeetInchesString(double val) {
			return GetFeetInchesString(val, UnitConvert.ConvertFormat.FtInch);
		}

		public static string GetInchesString(double val) {
			return GetFeetInchesString(val, UnitConvert.ConvertFormat.Inches);
		}

		/// <summary>
		/// A new UnitConvert is built on each call, so these unit and rounding settings are fixed
		/// here and are not shared between callers.
		/// </summary>
		private static string GetFeetInchesString(double val, UnitConvert.ConvertFormat format) {
			var unitConvert = new UnitConvert {
				ConvertUnits = SketchDimensionUnit.Inch,
				Rounding = UnitConvert.InchRoundingEnum.Quarter
			};
			return unitConvert.MakeEnglishString(val, format);
		}

		/// <summary>
		/// Parses text with the same inch unit and quarter rounding used for formatting, so text
		/// produced by GetFeetInchesString can be read back. val starts at 0 and is returned
		/// unchanged if MakeUnit does not set it.
		/// </summary>
		public static double GetValueFromFeetInchesString([NotNull] string ftInchStr) {
			var unitConvert = new UnitConvert {
				ConvertUnits = SketchDimensionUnit.Inch,
				Rounding = UnitConvert.InchRoundingEnum.Quarter
			};
			double val = 0d;
			unitConvert.MakeUnit(ftInchStr, ref val);
			return val;
		}
		#endregion

		#region WaterInfo

		/// <summary>
		/// Chooses the water entered and receded dates shown on the form. Setting either stored
		/// origin date, or having run the preliminary report, is enough to take the stored-date
		/// path instead of the date-of-loss default.
		/// </summary>
		public static void GetWaterInfoDates([NotNull] ClaimInfoDoc claimInfoDoc, [NotNull]OriginDoc origin, [NotNull] AdmDoc adm, out XWDateTime dateEntered, out XWDateTime dateReceeded) {
			// if first time on preliminary report
			// AND not already had a claim report (or similar) run
			// then if no dates in array ... default values should be initialized to today's date
			if ((!claimInfoDoc.HasPreliminaryRptRun())
				&& (origin.Entered == XWDateTime.MinValue)
				&& (origin.Receeded == XWDateTime.MinValue)
				) {
				// Both out values become the date of loss here, so GetWaterInfoHours reports zero
				// hours for a report whose dates were never edited.
				dateEntered = adm.DateOfLoss;
				dateReceeded = dateEntered;
				return;
			}

			// explicitly specify SaveFormat.DateTime to fix issue where date time has wrong timezone.
			dateEntered = new XWDateTime(origin.Entered.DateTime, SaveFormat.DateTime);
			// The receded date is rebuilt the same way as the entered date, so both carry the same
			// SaveFormat before callers subtract them.
			dateReceeded = new XWDateTime(origin.Receeded.DateTime, SaveFormat.DateTime);
		}

		/// <summary>
		/// Writes the edited dates back. GetWaterInfoDates stops defaulting to the date of loss as
		/// soon as either of these is no longer MinValue.
		/// </summary>
		public static void SetWaterInfoDates([NotNull] OriginDoc origin, [NotNull]XWDateTime dateEntered, [NotNull]XWDateTime dateReceeded) {

			origin.Entered = dateEntered;
			origin.Receeded = dateReceeded;
		}

		/// <summary>
		/// Returns the elapsed hours from entered to receded, with two decimals and group
		/// separators from a fresh NumberFormatInfo, which carries invariant culture symbols. One
		/// day and six hours gives 30.00, and 1234.5 hours gives 1,234.50. A receded date before
		/// the entered date gives a negative figure.
		/// </summary>
		public static string GetWaterInfoHours([NotNull]XWDateTime dateEntered, [NotNull]XWDateTime dateReceeded) {

			TimeSpan ts = dateReceeded.Subtract(dateEntered);

			// If it is greater than 99999 it needs to be converted to data types in FEND tables from Single to double.
			var nfi = new System.Globalization.NumberFormatInfo();
			nfi.NumberDecimalDigits = 2;
			return ts.TotalHours.ToString(@"N", nfi);
		}

		/// <summary>
		/// Only a Yes flooding answer calls for a cause of loss; No and unmapped values do not.
		/// </summary>
		public static bool IndicateCauseOfLoss(FloodingEnum flooding) {

			return (flooding == FloodingEnum.Yes);
		}

		/// <summary>
		/// Produces one pair per level of each sketch's proposed structure: the name from
		/// GetSketchLevelName and that level group's TSF sketch variable, rounded to two places.
		/// Sketches without a proposed structure are skipped, and a missing sketch document gives
		/// an empty list.
		/// </summary>
		public static List<KeyValuePair<string, double>> GetSketchLevelInfo([NotNull] EstData estData) {

			var nameLevelStructPairs = new List<KeyValuePair<string, double>>();

			if (estData.SketchDocument != null) {
				int sketchCount = estData.SketchDocument.DocCount;
				for (int i = 0; i < sketchCount; i++) {
					var structure = estData.GetSketchProposedStructure(i);
					if (structure == null) continue;
					string sketchName = estData.SketchDocument.GetName(i);
					var levels = structure.GetLevels();
					foreach (var level in levels) {
						string sketchLevelName = GetSketchLevelName(sketchName, level.Name);
						double tsf = estData.GetSketchVariableForGroup(level.GroupID, "TSF", true, true);
						tsf = SysMath.Round(tsf, 2);
						nameLevelStructPairs.Add(new KeyValuePair<string, double>(sketchLevelName, tsf));
					}
				}
			}
			return nameLevelStructPairs;
		}

		/// <summary>
		/// Walks sketches and levels in the same order, with the same skips, as
		/// GetSketchLevelNames. Position k in this list and in the names list refer to the same
		/// level, as long as the sketch document does not change between the calls. Each pair holds
		/// the sketch index and the level ID widened to long.
		/// </summary>
		public static List<KeyValuePair<int, long>> GetSketchLevelIDInfo([NotNull] EstData estData) {
			var sketchLevelIDInfo = new List<KeyValuePair<int, long>>();

			if (estData.SketchDocument != null) {
				int sketchCount = estData.SketchDocument.DocCount;
				for (int i = 0; i < sketchCount; i++) {
					IStructure structure = estData.GetSketchProposedStructure(i);
					if (structure == null) continue;

					var levels = structure.GetLevels();
					foreach (var level in levels) {
						sketchLevelIDInfo.Add(new KeyValuePair<int, long>(i, (long)level.ID));
					}
				}
			}
			return sketchLevelIDInfo;
		}

		/// <summary>
		/// Its positions are what BuildingWksDoc.PerimeterID stores, so the perimeter helpers below
		/// expect a list built by this method.
		/// </summary>
		public static List<string> GetSketchLevelNames([NotNull] EstData estData) {

			var sketchLevelNames = new List<string>();

			if (estData.SketchDocument != null) {
				int sketchCount = estData.SketchDocument.DocCount;
				for (int i = 0; i < sketchCount; i++) {
					IStructure structure = estData.GetSketchProposedStructure(i);
					if (structure == null) continue;
					string sketchName = estData.SketchDocument.GetName(i);
					var levels = structure.GetLevels();
					foreach (var level in levels) {
						sketchLevelNames.Add(GetSketchLevelName(sketchName, level.Name));
					}
				}
			}
			return sketchLevelNames;
		}

		/// <summary>
		/// Sketch Main and level Level 1 give "Main - Level 1". If sketchName is empty, neither the
		/// space nor the hyphen is written, because the builder is still empty, and the result is
		/// just the level name.
		/// </summary>
		public static string GetSketchLevelName(string sketchName, string levelName) {
			var sketchLevelSb = new StringBuilder();
			sketchLevelSb.Append(sketchName);
			AppendSpecialChar(sketchLevelSb, FloodFormChars.Space, false);
			AppendSpecialChar(sketchLevelSb, FloodFormChars.Hyphen, true);
			sketchLevelSb.Append(levelName);
			return sketchLevelSb.ToString();
		}

		/// <summary>
		/// PerimeterID is stored as a position in sketchLevelNames, and PerimeterName guards it.
		/// The position is returned only when it is in range and the name there still matches
		/// exactly. A list that shifted since the save therefore yields -1 rather than pointing at
		/// a different level.
		/// </summary>
		public static int GetPerimeterIndexFromSketchIDInfo([NotNull] BuildingWksDoc buildingWks, [NotNull]List<string> sketchLevelNames) {

			int index = buildingWks.PerimeterID;
			if ((index >= 0) && (index < sketchLevelNames.Count)) {
				string name = buildingWks.PerimeterName;
				string levelName = sketchLevelNames[index];
				if (string.Equals(levelName, name)) {
					return index;
				}
			}
			return -1;
		}

		/// <summary>
		/// Out-of-range indices, including -1 from an unselected list, clear both fields. The ID
		/// and name then stay consistent for GetPerimeterIndexFromSketchIDInfo.
		/// </summary>
		public static void SetSketchIDInfoFromPerimeterIndex([NotNull] BuildingWksDoc buildingWks, int index, [NotNull]List<string> sketchLevelNames) {

			 if ((index >= 0) && (index < sketchLevelNames.Count)) {
				buildingWks.PerimeterID = index;
				buildingWks.PerimeterName = sketchLevelNames[index];
				return;
			}
			buildingWks.PerimeterID = -1;
			buildingWks.PerimeterName = string.Empty;
		}
		#endregion

		#region Basic Info

		/// <summary>
		/// Rounds to the nearest whole 365-day year, with half a year (182.5 days) or more rounding
		/// up, and never returns less than 1. For 800 days: 800 / 365 = 2 with 70 left over, giving
		/// 2. For 550 days: 1 with 185 left over, giving 2. A same-day or reversed span gives 1.
		/// </summary>
		public static int GetAgeInYears([NotNull]XWDateTime laterDate, [NotNull]XWDateTime earlierDate) {

			// DAYS_IN_YEAR days in a year

			var ts = laterDate.Subtract(earlierDate);
			int age = ts.Days / DAYS_IN_YEAR;
			// Whole years come from the integer Days, while the remainder uses TotalDays so part
			// of a day counts toward the half-year threshold.
			double extraDays = ts.TotalDays % DAYS_IN_YEAR;

			 if (SysMath.CompareDoubles(extraDays, DAYS_IN_YEAR/2.0) >= 0) {
				age++;
			}
			age = Math.Max(age, 1);

			return age;
		}

		/// <summary>
		/// Months maps to its own list position and every other value, Unknown included, falls back
		/// to the Days position; forceToDays ignores the input entirely. These positions line up
		/// with GetFiledUnitsEnumStrings as long as Unknown is the only value
		/// FiledUnitsEnumToString rejects.
		/// </summary>
		public static int GetFiledUnitsSelectedIndex(FiledUnitsEnum filedUnits, bool forceToDays) {

			int filedUnitsIx;
			if (forceToDays) {
				filedUnitsIx = GetIndexFromEnum(FiledUnitsEnum.Days, FiledUnitsEnum.Unknown);
			}
			else {
				switch (filedUnits) {
					case FiledUnitsEnum.Months:
						filedUnitsIx = GetIndexFromEnum(FiledUnitsEnum.Months, FiledUnitsEnum.Unknown);
						break;
					default:
						filedUnitsIx = GetIndexFromEnum(FiledUnitsEnum.Days, FiledUnitsEnum.Unknown);
						break;
				}
			}
			return filedUnitsIx;
		}
		#endregion

		#region Elevation Certificate Tab
		/// <summary>
		/// Keeps PreFirm and PostFirm mutually exclusive. Checking one clears the other, while
		/// unchecking leaves the other as it is, so both can end up false.
		/// </summary>
		public static void SetPreFirm(bool isChecked, [NotNull] BuildingDoc buildingDoc) {

			buildingDoc.PreFirm = isChecked;
			if (buildingDoc.PreFirm) {
				buildingDoc.PostFirm = false;
			}
		}

		/// <summary>
		/// Mirror of SetPreFirm with the two flags swapped.
		/// </summary>
		public static void SetPostFirm(bool isChecked, [NotNull] BuildingDoc buildingDoc) {

			buildingDoc.PostFirm = isChecked;
			if (buildingDoc.PostFirm) {
				buildingDoc.PreFirm = false;
			}
		}
		#endregion

		/// <summary>
		/// Uses only the first structural, contents and other-structures policy limits; further
		/// coverages of those types add nothing. Calculate.TotalInsuranceAmt decides through
		/// includeOtherStructures whether the other-structures limit counts.
		/// </summary>
		public static double GetTotalInsuranceAmt([NotNull] EstData estData, bool includeOtherStructures) {

			double structuralCovAmt = estData.GetFirstStructuralPolicyLimit();
			double contentsCovAmt = estData.GetFirstContentsPolicyLimit();
			double otherStructureCovAmt = estData.GetFirstOtherStructuresPolicyLimit();

			return Calculate.TotalInsuranceAmt(structuralCovAmt, contentsCovAmt, otherStructureCovAmt, includeOtherStructures);
		}

		#region Billing Sheet
		/// <summary>
		/// Set only by the load methods. A failed or pending load leaves it false, and
		/// CalculateBSBillingAmount skips its NFIP fee refresh while it is false.
		/// </summary>
		public static bool IsNfipScheduleLoaded { get; private set; }

		/// <summary>
		/// Percent of loss counts as checked when its own box is set, or when none of the four
		/// billing methods is checked. An untouched billing sheet therefore bills by percent of
		/// loss, matching the last fallback in CalculateBSBillingAmount.
		/// </summary>
		public static bool IsBillingSheetPctOfLossChecked([NotNull] BillingSheetDoc billingSheet) {
			bool isPctOfLossSelected = billingSheet.PctOfLoss.IsChecked;

				// if none of the options are selected, default to pct of loss
				// note .. if one of them is selected, the isPctOfLossSelected
				// flag better accurately reflects whether it is selected
			if ((!billingSheet.TAndE.IsChecked)
				&& (!billingSheet.FlatRate.IsChecked)
				&& (!isPctOfLossSelected)
				&& (!billingSheet.NfipFeeSchedule.IsChecked)
				)
			{
				isPctOfLossSelected = true;
			}
			return isPctOfLossSelected;
		}

		/// <summary>
		/// Loads the schedule if needed, then returns the looked-up fee. It returns 0 when the
		/// schedule can't be loaded or GetNfipFeeFromDoc finds no fee.
		/// </summary>
		public static double GetNfipFee([NotNull] EstData estData, ProjAmounts projAmounts, BillingSheetAmounts bsAmounts) {

			LoadNfipFeeSchedule(estData);
			double fee;
			if (IsNfipScheduleLoaded && (_nfipSchedulesDoc != null) &&
				GetNfipFeeFromDoc(estData, _nfipSchedulesDoc, out fee, projAmounts, bsAmounts))
			{
				return fee;
			}
			return 0d;
		}

		/// <summary>
		/// Loads at most once per process; after a successful load, later calls do nothing even for
		/// a different estimate. A failed global-data lookup or clone leaves the flag false, so the
		/// next call tries again.
		/// </summary>
		public static void LoadNfipFeeSchedule(EstData estData) {

			if (!IsNfipScheduleLoaded || (_nfipSchedulesDoc == null)) {
				IsNfipScheduleLoaded = false;
				XactDoc schedulesGdDoc;
				if (estData.Xm8State.CoreTables.GlobalData.Get(GlobalDataType.NFIPSchedules, out schedulesGdDoc)) {
					_nfipSchedulesDoc = new NFIPSchedulesDoc();
					if (_nfipSchedulesDoc.CloneReferenceFrom(schedulesGdDoc)) {
						IsNfipScheduleLoaded = true;
					} else {
						_nfipSchedulesDoc = null;
					}
				}
			}
		}

		/// <summary>
		/// Calls onComplete(true) at once when the cache is already loaded. Otherwise it clears the
		/// flag before requesting the bytes, so a LoadNfipFeeSchedule call made before the callback
		/// runs will attempt its own load. The callback replaces the cached document and reports
		/// whether Load succeeded.
		/// </summary>
		public static void LoadNfipFeeScheduleAsync(EstData estData, Action<bool> onComplete) {

			if (IsNfipScheduleLoaded && _nfipSchedulesDoc != null) {
				onComplete(true);
				return;
			}
			IsNfipScheduleLoaded = false;
			estData.Xm8State.CoreTables.GlobalData.GetAsync(GlobalDataType.NFIPSchedules,
				 bytes => {
					_nfipSchedulesDoc = new NFIPSchedulesDoc();
					// On failure the new document is dropped, so the cache and
					// IsNfipScheduleLoaded stay in step.
					if (_nfipSchedulesDoc.Load(bytes, true)) {
						IsNfipScheduleLoaded = true;
						onComplete.RunAction(true);
					}
					else {
						_nfipSchedulesDoc = null;
						onComplete.RunAction(false);
					}
				});
		}

		/// <summary>
		/// Each fee type looks up its fee by date of loss. Only NfipFeeType.AmountOfEstimate scales with the
		/// billable amount. Any other fee type, or a failed lookup, returns false with the fee set
		/// to 0.
		/// </summary>
		private static bool GetNfipFeeFromDoc(EstData estData, NFIPSchedulesDoc doc,
				out double fee, ProjAmounts projAmounts, BillingSheetAmounts bsAmounts)
		{

			BillingSheetDoc billingSheet = estData.ClaimInfo.BillingSheet;
			switch (billingSheet.NfipFeeSchedule.FeeType) {
				case NfipFeeType.ErroneousAssignment:
					if (doc.GetErroneousAssignmentFee(estData.Adm.DateOfLoss, out fee))
						return true;
					break;

				case NfipFeeType.ClosedWithoutPayment:
					if (doc.GetClosedWithoutPaymentFee(estData.Adm.DateOfLoss, out fee))
						return true;
					break;

				case NfipFeeType.AmountOfEstimate:
					// This fee type reads the total billable amount that BillingSheetAmounts
					// accumulated before the billing amount was computed.
					if (doc.GetClaimBasedFee(estData.Adm.DateOfLoss, bsAmounts.TotalBillableAmount, out fee))
						return true;
					break;
			}
			fee = 0;
			return false;
		}

		/// <summary>
		/// Project amounts used for billing leave out what
		/// ProjAmountsIgnore.IgnoreCatTimeAndMaterial excludes.
		/// </summary>
		private static ProjAmounts GetProjAmounts(EstData estData) {
			ProjAmounts projAmounts;
			ProjAccumUtils.CalculateProjAmounts(estData, ProjAmountsIgnore.IgnoreCatTimeAndMaterial, out projAmounts);
			return projAmounts;
		}

		/// <summary>
		/// Overload for callers that already hold ProjAmounts and want the BillingSheetAmounts
		/// back; the individual totals are computed and discarded.
		/// </summary>
		public static void CalculateBSTaxesAndTotals(
				[NotNull] EstData estData,
				ProjAmounts amounts,
				out BillingSheetAmounts bsAmounts)
		{
			double servicesSubtotal, servicesTax, servicesTotal, expensesSubtotal, expensesTax, expensesTotal, amountDue;
			CalculateBSTaxesAndTotals(
				estData,
				out servicesSubtotal,
				out servicesTax,
				out servicesTotal,
				out expensesSubtotal,
				out expensesTax,
				out expensesTotal,
				out amountDue,
				amounts,
				out bsAmounts);
		}

		/// <summary>
		/// Overload that computes fresh ProjAmounts from the estimate and discards the
		/// BillingSheetAmounts. Its totals equal those of the full overload given the same amounts.
		/// </summary>
		public static void CalculateBSTaxesAndTotals(
				[NotNull] EstData estData,
				out double servicesSubtotal, out double servicesTax, out double servicesTotal,
				out double expensesSubtotal, out double expensesTax, out double expensesTotal,
				out double amountDue)
		{
			BillingSheetAmounts bsAmounts;
			CalculateBSTaxesAndTotals(
				estData, 
				out servicesSubtotal,
				out servicesTax, 
				out servicesTotal, 
				out expensesSubtotal,
				out expensesTax, 
				out expensesTotal, 
				out amountDue,
				GetProjAmounts(estData),
				out bsAmounts);
		}

		/// <summary>
		/// Sorts each billing line into taxable or non-taxable services or expenses, applies the
		/// sheet's tax percent to the taxable parts, and writes rounded subtotals and totals.
		/// Services hold the billing amount, driving time, additional services and admin fee;
		/// expenses hold miles, photos, phone and other expenses. A call may update PctOfLoss.Loss,
		/// the NFIP fee and the percent admin fee's BillingAmount, and set estData.Changed.
		/// </summary>
		public static void CalculateBSTaxesAndTotals(
				[NotNull] EstData estData,
				out double servicesSubtotal, out double servicesTax, out double servicesTotal,
				out double expensesSubtotal, out double expensesTax, out double expensesTotal,
				out double amountDue,
				ProjAmounts projAmounts,
				out BillingSheetAmounts bsAmounts)
		{

			double taxableServicesTotal = 0;
			double nonTaxableServicesTotal = 0;
			double taxableExpensesTotal = 0;
			double nonTaxableExpensesTotal = 0;
			double taxableExpensesTax = 0;
			double taxableServicesTax = 0;

			BillingSheetDoc billingSheet = estData.ClaimInfo.BillingSheet;

			BSNewAdminFeeDoc adminFeeWithFlatFee = billingSheet.AdminFeeWithFlatFee;
			BSAdminFeeDoc adminFee = adminFeeWithFlatFee.PercentFee;
			BSFlatRateDoc adminFlatRate = adminFeeWithFlatFee.FlatRate;
			BSTAndEDoc tAndE = billingSheet.TAndE;
			BSFlatRateDoc flatRate = billingSheet.FlatRate;
			BSNfipFeeScheduleDoc nfipFeeSchedule = billingSheet.NfipFeeSchedule;
			BSPctOfLossDoc pctOfLoss = billingSheet.PctOfLoss;
			BSDrvTimeDoc drvTime = billingSheet.DrivingTime;
			BSAddlServicesDoc addlServices = billingSheet.AddlServices;
			BSMilesDoc miles = billingSheet.Miles;
			BSPhotosDoc photos = billingSheet.Photos;
			BSPhoneDoc phone = billingSheet.Phone;
			BSOtherExpDoc otherExpenses = billingSheet.OtherExpenses;

			// BillingSheetAmounts must be accumulated before the billing amount is computed,
			// because the NFIP amount-of-estimate fee reads its TotalBillableAmount.
			bsAmounts = new BillingSheetAmounts(estData, projAmounts);
			bsAmounts.Accumulate();
			// The billing amount is stored on the percent admin fee document and is also added to
			// services just below.
			adminFee.BillingAmount = CalculateBSBillingAmount(estData, projAmounts, bsAmounts);
			// Taxability of the billing amount follows the same priority as
			// CalculateBSBillingAmount: TAndE, then flat rate, then NFIP schedule, else percent of
			// loss.
			bool taxable = (tAndE.IsChecked ? tAndE.IsTaxable : (flatRate.IsChecked ? flatRate.IsTaxable
				: (nfipFeeSchedule.IsChecked ? nfipFeeSchedule.IsTaxable : pctOfLoss.IsTaxable)));
			AddBSAmount(taxable, adminFee.BillingAmount, ref taxableServicesTotal, ref nonTaxableServicesTotal);

			if (drvTime.IsChecked) {
				AddBSAmount(drvTime.IsTaxable, drvTime.Total, ref taxableServicesTotal, ref nonTaxableServicesTotal);
			}

			if (addlServices.IsChecked) {
				AddBSAmount(addlServices.IsTaxable, addlServices.Total, ref taxableServicesTotal, ref nonTaxableServicesTotal);
			}

			// With the admin fee section checked, the flat fee replaces the percent fee when its
			// own box is checked; the two are never both added.
			if (adminFeeWithFlatFee.IsChecked) {
				if (adminFlatRate.IsChecked) {
					AddBSAmount(adminFlatRate.IsTaxable, adminFlatRate.Fee, ref taxableServicesTotal, ref nonTaxableServicesTotal);
				}
				else {
					AddBSAmount(adminFee.IsTaxable, adminFee.Total, ref taxableServicesTotal, ref nonTaxableServicesTotal);
				}
			}

			if (miles.IsChecked) {
				AddBSAmount(miles.IsTaxable, miles.TotalExpense, ref taxableExpensesTotal, ref nonTaxableExpensesTotal);
			}

			if (photos.IsChecked) {
				AddBSAmount(photos.IsTaxable, photos.TotalExpense, ref taxableExpensesTotal, ref nonTaxableExpensesTotal);
			}

			if (phone.IsChecked) {
				AddBSAmount(phone.IsTaxable, phone.Total, ref taxableExpensesTotal, ref nonTaxableExpensesTotal);
			}

			if (otherExpenses.IsChecked) {
				AddBSAmount(otherExpenses.IsTaxable, otherExpenses.Total, ref taxableExpensesTotal, ref nonTaxableExpensesTotal);
			}

			// Taxes
			if (billingSheet.TaxesChecked) {
				// Tax is rounded separately for services and expenses; a taxable services total of
				// 200.00 at 7.5 percent gives 15.00. With taxes unchecked, both taxes stay 0.
				taxableServicesTax = SysMath.Round(taxableServicesTotal * billingSheet.TaxesPercent / 100.0, 2);

				taxableExpensesTax = SysMath.Round(taxableExpensesTotal * billingSheet.TaxesPercent / 100.0, 2);
			}

			// Totals are rounded after tax is added. With 200.00 taxable, 15.00 tax and 50.00
			// non-taxable, the services total is 265.00 and the subtotal 250.00.
			double retServicesTotal = SysMath.Round(taxableServicesTotal + taxableServicesTax + nonTaxableServicesTotal, 2);
			double retExpensesTotal = SysMath.Round(taxableExpensesTotal + taxableExpensesTax + nonTaxableExpensesTotal, 2);
			// The amount due adds the two already rounded totals and is not rounded again.
			double retAmountDue = retServicesTotal + retExpensesTotal;

			servicesSubtotal = SysMath.Round(taxableServicesTotal + nonTaxableServicesTotal, 2);
			servicesTax = taxableServicesTax;
			servicesTotal = retServicesTotal;

			expensesSubtotal = SysMath.Round(taxableExpensesTotal + nonTaxableExpensesTotal, 2);
			expensesTax = taxableExpensesTax;
			expensesTotal = retExpensesTotal;

			amountDue = retAmountDue;
		}

		/// <summary>
		/// Adds to exactly one of the two running totals by reference; amounts are added as given,
		/// with no sign check.
		/// </summary>
		private static void AddBSAmount(bool taxable, double amount, ref double taxableTtl, ref double nonTaxableTtl) {
			if (taxable) {
				taxableTtl += amount;
			}
			else {
				nonTaxableTtl += amount;
			}
		}

		/// <summary>
		/// Refreshes the stored loss and NFIP fee on the billing sheet. It then returns the amount
		/// for the first checked method in the order TAndE, flat rate, NFIP schedule, falling back
		/// to percent of loss when none is checked.
		/// </summary>
		private static double CalculateBSBillingAmount(EstData estData, ProjAmounts projAmounts, BillingSheetAmounts bsAmounts) {

			// Calc Pct of Loss
			projAmounts.UpdateLossRecap(true);

			BillingSheetDoc billingSheet = estData.ClaimInfo.BillingSheet;
			BSTAndEDoc tAndE = billingSheet.TAndE;
			BSFlatRateDoc flatRate = billingSheet.FlatRate;
			BSNfipFeeScheduleDoc nfipFeeSchedule = billingSheet.NfipFeeSchedule;
			BSPctOfLossDoc pctOfLoss = billingSheet.PctOfLoss;

			double loss = estData.Adm.CoverageLossInfo.Total_LossRecapRCL(null);

			// Stored values are written, and the estimate marked changed, only when they differ,
			// so recomputing unchanged figures leaves estData.Changed as it was.
			if (!SysMath.DoubleEQ(loss, pctOfLoss.Loss)) {
				pctOfLoss.Loss = loss;
				estData.Changed = true;
			}

			double fee;
			// The NFIP fee is refreshed only when a schedule was already loaded; otherwise the fee
			// last stored on the sheet is billed. Callers that need a current fee should load the
			// schedule first.
			if (IsNfipScheduleLoaded) {
				fee = GetNfipFee(estData, projAmounts, bsAmounts);
				if (!SysMath.DoubleEQ(fee, nfipFeeSchedule.Fee)) {
					nfipFeeSchedule.Fee = fee;
					estData.Changed = true;
				}
			}

			double billingAmount;
			if (tAndE.IsChecked) {
				// TAndE bills its total plus its clerical total.
				billingAmount = tAndE.Total + tAndE.ClericalTotal;
			}
			else if (flatRate.IsChecked) {
				billingAmount = flatRate.Fee;
			}
			else if (nfipFeeSchedule.IsChecked) {
				billingAmount = nfipFeeSchedule.Fee;
			}
			else {
				billingAmount = pctOfLoss.Total;
			}
			return billingAmount;
		}
		#endregion

		#region Replacement Cost Tab
		/// <summary>
		/// Overload for when the full amount of insurance is not being computed, so
		/// IncludeOtherStructures alone decides whether other structures are included.
		/// </summary>
		[NotNull]
		public static CovBaseType[] RC_GetCoverageTypes(
				[NotNull] ReplacementCostRptDoc replCostDoc) {

			return RC_GetCoverageTypes(replCostDoc, false);
		}
		/// <summary>
		/// Note: this function is only used a part of the replacement cost form for Flood Express
		/// policies. It's PF's implementation of what is in the pdf form; so it's intentional that
		/// anything in other struct is never added here.
		/// </summary>
		/// <param name="replCostDoc">The replacement cost document which determins which coverages
		/// to include. This can be either the 'Include In Calc.' or the Additional Amt of Insurance'
		/// checkbox.</param>
		/// <param name="calculatingFullAmtIns">Whether the full amount of insurance is being calculated.</param>
		/// <returns>an array of coverage types</returns>
		[NotNull]
		public static CovBaseType[] RC_GetCoverageTypes(
				[NotNull] ReplacementCostRptDoc replCostDoc, bool calculatingFullAmtIns) {

			bool includeOtherStructures = replCostDoc.IncludeOtherStructures;
			bool includeAdditAmt = replCostDoc.AddlAmountInsurance;
			bool includeContents = replCostDoc.IncludeContents;
			// An extra check here for AmountOfAdditInsurance Flag is necessary because ...
			// ... if this form is being used to calculate the AmountOfAdditInsurance...
			// ... the replacement cost form.IncludeOtherStructures will always be true,
			// ... which is incorrect behavior for FloodExpress policies.
			bool checkIncOS = calculatingFullAmtIns ?
					includeOtherStructures && includeAdditAmt : 
					includeOtherStructures;
			
			// Structural always comes first, followed by other structures and then contents when
			// they are included. Example: a full-amount calculation with IncludeOtherStructures
			// true, AddlAmountInsurance false and IncludeContents true gives Structural, Contents.
			var types = new List<CovBaseType> {
				CovBaseType.Structural
			};

			// include Additional Amt. of Insurance
			if (checkIncOS) {
				types.Add(CovBaseType.OtherStructures);
			}

			// include Contents
			if (includeContents) {
				types.Add(CovBaseType.Contents);
			}

			return types.ToArray();
		}

		/// <summary>
		/// Collects coverage documents for the FEMA path: the first coverage of each requested
		/// type, then, when includeRemovalProtection is set, the removal-protection coverages of a
		/// requested Structural or Contents type. A missing first coverage is left out, so the list
		/// can be empty.
		/// </summary>
		[NotNull]
		private static IEnumerable<CoverageDoc> RC_GetFemaCoverages(
				[NotNull] CovLossInfoDoc lossInfo, [NotNull] CovBaseType[] covTypes, bool includeRemovalProtection) {
			var covs = new List<CoverageDoc>();
			bool includeStructures = covTypes.Contains(CovBaseType.Structural);
			bool includeOtherStrs = covTypes.Contains(CovBaseType.OtherStructures);
			bool includeContents = covTypes.Contains(CovBaseType.Contents);

			CoveragesDoc coveragesDoc = lossInfo.Coverages;
			if (includeStructures) {
				var cov = coveragesDoc.GetFirstStructural();
				if (cov != null) covs.Add(cov);
			}
			if (includeOtherStrs) {
				var cov = coveragesDoc.GetFirstOtherStructures();
				if (cov != null) covs.Add(cov);
			}
			if (includeContents) {
				var cov = coveragesDoc.GetFirstContents();
				if (cov != null) covs.Add(cov);
			}

			// FEMA special - remove protection may be relative to structures or content
			// ... only if that coverage type is also included in the calc.
			CoverageDoc cov1;
			// The walk runs only when a first coverage exists, and visits each coverage GetNext
			// returns until it reports no more.
			if (includeRemovalProtection && coveragesDoc.GetFirst(true, out cov1)) {
				do {
					if (cov1.IsRemovalProtection) {
						// Cov Type is Structural and includeStructures is true
						if ((cov1.Type == CovBaseType.Structural) && includeStructures) {
							covs.Add(cov1);
						}
						else if (cov1.Type == CovBaseType.Contents) {
							if (includeContents) {
								covs.Add(cov1);
							}
							// else - Cov Type is Content - this is NOT supposed to take removal protection into any calcs
						}
						// - else - Others Structures - this is NOT supposed to take removal protection into any calcs
					}
				} while (coveragesDoc.GetNext(true, ref cov1));
			}
			return covs;
		}

		/// <summary>
		/// Not all coverages have policy limits, but all coverages do
		/// have a normal FEMA (IXRERIO) structure.
		/// Unless FEMA is involved use the PF (Xact) structure.
		/// </summary>
		/// <param name="estData">Coverages are taken from this</param>
		/// <param name="covTypes">These types need to be specified for ProjAmt convert.
		/// It is assumed that they have at least the structure type.
		/// </param>
		public static double RC_GetTotalInsuranceAmt([NotNull] EstData estData, 
				[NotNull] CovBaseType[] covTypes) {
			double val = 0;
						
			// FEMA projects sum the policy limit of each selected coverage without removal
			// protection; other projects sum GetSummedPolicyLimit per requested type. The choice
			// comes from estData.Info.IsFemaFlood rather than a projType argument.
			if (estData.Info.IsFemaFlood) {
				IEnumerable<CoverageDoc> femaCovs = RC_GetFemaCoverages(estData.Adm.CoverageLossInfo, covTypes, false);
				val += femaCovs.Sum(cov => estData.GetPolicyLimitAmount(cov));
			} else { // Xact project						
				val += covTypes.Sum(covType => estData.GetSummedPolicyLimit(covType));
			}			
						
			return SysMath.Round(val, 2);
		}

		/// <summary>
		/// Calculates and returns the Full Replacement Cost.
		/// </summary>
		/// <param name="lossInfo">Coverages are taken from this</param>
		/// <param name="covTypes">These types need to be specified for ProjAmt convert.
		/// It is assumed that they have at least the structure type.</param>
		/// <param name="projType"> </param>
		/// <returns>Returns the Full Replacement Cost</returns>
		public static double RC_GetFullReplacementCostAmt(
				[NotNull] CovLossInfoDoc lossInfo,
				[NotNull] CovBaseType[] covTypes,
				ProjectType projType) {
			double val = 0;

			// The FEMA path sums ValRCV from each selected coverage, removal protection included;
			// other projects sum the per-type RCV valuation totals. Both are rounded to cents.
			if (projType == ProjectType.FemaFlood) {
				IEnumerable<CoverageDoc> femaCovs = RC_GetFemaCoverages(lossInfo, covTypes, true);
				val += femaCovs.Sum(cov => cov.LossRecapData.ValRCV);
			}
			else { // Xact project
				val += covTypes.Sum(covType => lossInfo.Total_LossRecapRCVValuation(covType));
			}
			return SysMath.Round(val, 2);
		}

		/// <summary>
		/// Calculates and returns the Full Repair Amt.
		/// </summary>
		/// <param name="lossInfo">Coverages are taken from this</param>
		/// <param name="covTypes">These types need to be specified for ProjAmt convert.
		/// It is assumed that they have at least the structure type.</param>
		/// <param name="projType"> </param>
		/// <returns>Returns the Full Repair Amt</returns>
		public static double RC_GetFullRepairAmt(
				[NotNull] CovLossInfoDoc lossInfo, 
				[NotNull] CovBaseType[] covTypes,
				ProjectType projType) {
			double val = 0;

			// Same split as the replacement cost: per-coverage RCL with removal protection for
			// FEMA, per-type RCL totals otherwise.
			if (projType == ProjectType.FemaFlood) {					
				IEnumerable<CoverageDoc> femaCovs = RC_GetFemaCoverages(lossInfo, covTypes, true);
				val += femaCovs.Sum(cov => cov.LossRecapData.RCL);
			}
			else { // Xact project
				val += covTypes.Sum(covType => lossInfo.Total_LossRecapRCL(covType)); 
			}
			return SysMath.Round(val, 2);
		}

		/// <summary>
		/// Calculates and returns the Depreciation Amt.
		/// </summary>
		/// <param name="lossInfo">Coverages are taken from this</param>
		/// <param name="covTypes">These types need to be specified for ProjAmt convert.
		/// It is assumed that they have at least the structure type.</param>
		/// <param name="projType"> </param>
		/// <returns>Returns the Depreciation Amt</returns>
		public static double RC_GetDepreciationAmt(
				[NotNull] CovLossInfoDoc lossInfo,
				[NotNull] CovBaseType[] covTypes,
				ProjectType projType) {
			double val = 0;

			// Same split, reading betterment depreciation per coverage for FEMA and per-type
			// betterment totals otherwise.
			if (projType == ProjectType.FemaFlood) {					
				IEnumerable<CoverageDoc> femaCovs = RC_GetFemaCoverages(lossInfo, covTypes, true);
				val += femaCovs.Sum(cov => cov.LossRecapData.BettermentDepr);
			}
			else { // Xact project
				val += covTypes.Sum(covType => lossInfo.Total_LossRecapBetterment(covType));
			}
			return SysMath.Round(val, 2);
		}

		/// <summary>
		/// Calculates and returns the Deductibles and Excess Amt.
		/// </summary>
		/// <param name="lossInfo">Coverages are taken from this</param>
		/// <param name="covTypes">These types need to be specified for ProjAmt convert.
		/// It is assumed that they have at least the structure type.</param>
		/// <param name="projType"> </param>
		/// <returns>Returns the Deductibles and Excess Amt.</returns>
		public static double RC_GetDeductiblesAndExcessAmt([NotNull] CovLossInfoDoc lossInfo,
				[NotNull] CovBaseType[] covTypes, ProjectType projType) {

			// Each side is rounded to cents before subtracting, and the difference is not rounded
			// again; an ACV loss of 10,000.00 and an ACV claim of 8,750.00 give 1,250.00.
			return RC_GetACVLossAmt(lossInfo, covTypes, projType) - 
					RC_GetACVClaimAmt(lossInfo, covTypes, projType);
		}

		/// <summary>
		/// Calculates and returns the ACV Loss Amt.
		/// </summary>
		/// <param name="lossInfo">Coverages are taken from this</param>
		/// <param name="covTypes">These types need to be specified for ProjAmt convert.
		/// It is assumed that they have at least the structure type.</param>
		/// <param name="projType"> </param>
		/// <returns>Returns the ACC Loss Amt.</returns>
		public static double RC_GetACVLossAmt(
				[NotNull] CovLossInfoDoc lossInfo,
				[NotNull] CovBaseType[] covTypes,
				ProjectType projType) {
			double val = 0;

			// Same split, reading ACVLoss per coverage for FEMA and per-type ACV loss totals
			// otherwise; RC_GetDeductiblesAndExcessAmt subtracts the claim amount from this.
			if (projType == ProjectType.FemaFlood) {					
				IEnumerable<CoverageDoc> femaCovs = RC_GetFemaCoverages(lossInfo, covTypes, true);
				val += femaCovs.Sum(cov => cov.LossRecapData.ACVLoss);
			}
			else { // Xact project
				val += covTypes.Sum(covType => lossInfo.Total_LossRecapACVLoss(covType));
			}
			return SysMath.Round(val, 2);
		}

		/// <summary>
		/// Calculates and returns the ACV Claim Amt.
		/// </summary>
		/// <param name="lossInfo">Coverages are taken from this
		/// </param>
		/// 
		/// <param name="covTypes">These types need to be specified for ProjAmt convert.
		/// It is assumed that they have at least the structure type.
		/// </param>
		/// 
		/// <param name="projType"> </param>
		/// <returns>Returns the ACV Claim Amt</returns>
		public static double RC_GetACVClaimAmt([NotNull] CovLossInfoDoc lossInfo,
				[NotNull] CovBaseType[] covTypes, ProjectType projType) {
			double val = 0;

			// Same split, reading ACVClaim per coverage for FEMA and per-type ACV claim totals
			// otherwise.
			if (projType == ProjectType.FemaFlood) {					
				IEnumerable<CoverageDoc> femaCovs = RC_GetFemaCoverages(lossInfo, covTypes, true);
				val += femaCovs.Sum(cov => cov.LossRecapData.ACVClaim);
			}
			else { // Xact project
				val += covTypes.Sum(covType => lossInfo.Total_LossRecapACVClaim(covType));
			}
			return SysMath.Round(val, 2);
		}

		/// <summary>
		/// Calculates and returns the Supp Claim Amt.
		/// </summary>
		/// <param name="lossInfo">Coverages are taken from this</param>
		/// <param name="covTypes">These types need to be specified for ProjAmt convert.
		/// It is assumed that they have at least the structure type.</param>
		/// <param name="projType"> </param>
		/// <returns>Returns the Supp Claim Amt</returns>
		public static double RC_GetSuppClaimAmt([NotNull] CovLossInfoDoc lossInfo,
				[NotNull] CovBaseType[] covTypes, ProjectType projType) {
			double val = 0;

			// Same split, reading PotentialSupp per coverage for FEMA and per-type potential
			// supplemental claim totals otherwise.
			if (projType == ProjectType.FemaFlood) {					
				IEnumerable<CoverageDoc> femaCovs = RC_GetFemaCoverages(lossInfo, covTypes, true);
				val += femaCovs.Sum(cov => cov.LossRecapData.PotentialSupp);
			}
			else { // Xact project
				val += covTypes.Sum(covType => lossInfo.Total_LossRecapPotSuppClaim(covType));
			}
			return SysMath.Round(val, 2);
		}
		#endregion Replacement Cost Tab
	}
}
