/*
 * Reads a BUILDING element: text fields such as make, model and serial number, several flags, a
 * date, and four coded attributes. Each coded attribute has its own lookup list, built on first
 * use and kept for the life of the instance. The matching getter reads the raw attribute string
 * each time and resolves it to an enum through that list. The class extends ConditionsDoc and
 * implements IBuildingDoc, whose FirmDate is supplied by converting the XWDateTime read here.
 */
using System;

using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

using Jalterel.Core.Project;
using Jalterel.Core.Collections;
using Jalterel.Core.ResourceStrings.Data;

using Jalterel.Core.Project.ClaimDoc;

namespace Ixrerio.Data.ClaimDoc {
	public partial class BuildingDoc : ConditionsDoc, IBuildingDoc {
		public static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("BUILDING");
		public static readonly XMLTag ATTR_CONSTRUCT = XMLTagStrings.GetTag("underConstruction");
		public static readonly XMLTag ATTR_MAKE = XMLTagStrings.GetTag("make");
		public static readonly XMLTag ATTR_MODEL = XMLTagStrings.GetTag("model");
		public static readonly XMLTag ATTR_OCCUPANCY = XMLTagStrings.GetTag("occupancy");
		public static readonly XMLTag ATTR_RESIDENCY = XMLTagStrings.GetTag("residency");
		public static readonly XMLTag ATTR_SERIAL = XMLTagStrings.GetTag("serialNo");
		public static readonly XMLTag ATTR_SOURCE = XMLTagStrings.GetTag("source");
		public static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
		public static readonly XMLTag ATTR_VERIFIED = XMLTagStrings.GetTag("verified");
		public static readonly XMLTag ATTR_FIRM_DATE = XMLTagStrings.GetTag("firmDate");
		public static readonly XMLTag ATTR_PRE_FIRM = XMLTagStrings.GetTag("preFirm");
		public static readonly XMLTag ATTR_POST_FIRM = XMLTagStrings.GetTag("postFirm");

		/// <summary>
		/// Passes the fixed BUILDING tag to ConditionsDoc along with the parent.
		/// </summary>
		public BuildingDoc(XactDoc parent) : base(parent, TAG_NAME) { }

		#region Public Properties
		/// <summary>
		/// This is an explicit interface member. Callers going through IBuildingDoc get a DateTime
		/// taken from FirmDate, so the firmDate attribute is read again on each call.
		/// </summary>
		DateTime IBuildingDoc.FirmDate { get { return FirmDate.DateTime; } }

		/// <summary>
		/// Holds four occupancy entries, each with a label and a resource string. Like every list
		/// in these files, it passes default(OccupancyEnum) as the first argument.
		/// </summary>
		public EnumDbUIList<OccupancyEnum> OccupancyList {
			get {
				if (_occupancyList == null)
					_occupancyList = new EnumDbUIList<OccupancyEnum>(
						default(OccupancyEnum),
							 new EnumDbUI<OccupancyEnum>[]
							 {												
									 new EnumDbUI<OccupancyEnum> (OccupancyEnum.RE_Owner, "Owner", RS.CLMDOC_OWN),
									 new EnumDbUI<OccupancyEnum> (OccupancyEnum.RE_Government, "State Government Owned", RS.CLMDOC_ST_GOV),
									 new EnumDbUI<OccupancyEnum> (OccupancyEnum.RE_Tenant, "Tenant", RS.CLMDOC_TENANT),
									 new EnumDbUI<OccupancyEnum> (OccupancyEnum.RE_Unoccupied, "Unoccupied", RS.CLMDOC_UNOCC)
							 }
					);
				return _occupancyList;
			}
		}

		/// <summary>
		/// Unlike OccupancyList, this list includes a None entry alongside the principal and
		/// seasonal entries.
		/// </summary>
		public EnumDbUIList<ResidencyEnum> ResidencyList {
			get {
				if (_residencyList == null)
					_residencyList = new EnumDbUIList<ResidencyEnum>(
						 default(ResidencyEnum),
							 new EnumDbUI<ResidencyEnum>[]
							 {												
									 new EnumDbUI<ResidencyEnum> (ResidencyEnum.RE_Principal, "Principal", RS.CLMDOC_PRNC),
									 new EnumDbUI<ResidencyEnum> (ResidencyEnum.RE_Seasonal, "Seasonal", RS.CLMDOC_SEAS),
			             new EnumDbUI<ResidencyEnum> (ResidencyEnum.RE_None, "None", RS.CLMDOC_NONE)
							 }
					 );
				return _residencyList;
			}
		}

		/// <summary>
		/// Holds seven building types, and Type resolves the type attribute through this list.
		/// Adding a type means adding an entry here, or GetEnumValue will not see it.
		/// </summary>
		public EnumDbUIList<BuildingTypeEnum> BuildingTypeList {
			get {
				if (_buildingTypeList == null)
					_buildingTypeList = new EnumDbUIList<BuildingTypeEnum>(
						default(BuildingTypeEnum),
							 new EnumDbUI<BuildingTypeEnum>[]
							 {												
									 new EnumDbUI<BuildingTypeEnum> (BuildingTypeEnum.RE_CondoAssn, "Condo Assn", RS.CLMDOC_CONDO_ASSN),
									 new EnumDbUI<BuildingTypeEnum> (BuildingTypeEnum.RE_CondoUnit, "Condo Unit", RS.CLMDOC_CONDO_UNIT),
									 new EnumDbUI<BuildingTypeEnum> (BuildingTypeEnum.RE_Mobile, "Mobile Home", RS.CLMDOC_MOBILE),
									 new EnumDbUI<BuildingTypeEnum> (BuildingTypeEnum.RE_NonRes, "Non-residential", RS.CLMDOC_NON_RES),
				           new EnumDbUI<BuildingTypeEnum> (BuildingTypeEnum.RE_OtherRes, "Other Residential", RS.CLMDOC_OTHER_RES),
									 new EnumDbUI<BuildingTypeEnum> (BuildingTypeEnum.RE_SingleFam, "Single Family", RS.CLMDOC_SNG_FAM),
									 new EnumDbUI<BuildingTypeEnum> (BuildingTypeEnum.RE_TwoFourFam, "2-4 Family", RS.CLMDOC_MULT_FAM)
							 }
					 );				
				return _buildingTypeList;
			}
		}

		/// <summary>
		/// Holds three entries, one of them RE_No, for the underConstruction attribute that
		/// UnderConstruction reads.
		/// </summary>
		public EnumDbUIList<UnderConstructionEnum> UnderConstructionList {
			get {
				if (_underConstructionList == null)
					_underConstructionList = new EnumDbUIList<UnderConstructionEnum>(
						default(UnderConstructionEnum),
							 new EnumDbUI<UnderConstructionEnum>[]
							 {												
									 new EnumDbUI<UnderConstructionEnum> (UnderConstructionEnum.RE_ImprovementInProgress, "Improvement in progress", RS.CLMDOC_IMPR_PROG),
									 new EnumDbUI<UnderConstructionEnum> (UnderConstructionEnum.RE_NewBuilding, "New building", RS.CLMDOC_NEW_BLDG),
									 new EnumDbUI<UnderConstructionEnum> (UnderConstructionEnum.RE_No, "No", RS.CLMDOC_N)
							 }
					 );
				return _underConstructionList;
			}
		}

		public string Make {
			get { return ReadString(ATTR_MAKE); }
		}

		public string Model {
			get { return ReadString(ATTR_MODEL); }
		}

		/// <summary>
		/// For example, reading Occupancy builds OccupancyList if it is null, then reads the
		/// occupancy attribute string and passes it to GetEnumValue. A second read reuses the list
		/// but reads the attribute again.
		/// </summary>
		public OccupancyEnum Occupancy {
			get { return OccupancyList.GetEnumValue(ReadString(ATTR_OCCUPANCY)); }
		}

		public ResidencyEnum Residency {
			get { return ResidencyList.GetEnumValue(ReadString(ATTR_RESIDENCY)); }
		}

		public string SerialNo {
			get { return ReadString(ATTR_SERIAL); }
		}

		public string SourceOfVerification {
			get { return ReadString(ATTR_SOURCE); }
		}

		public bool TitleVerified {
			get { return ReadBool(ATTR_VERIFIED); }
		}

		public BuildingTypeEnum Type {
			get { return BuildingTypeList.GetEnumValue(ReadString(ATTR_TYPE)); }
		}

		public UnderConstructionEnum UnderConstruction {
			get { return UnderConstructionList.GetEnumValue(ReadString(ATTR_CONSTRUCT)); }
		}

		/// <summary>
		/// Returned as XWDateTime; the explicit IBuildingDoc.FirmDate converts it to DateTime.
		/// </summary>
		public XWDateTime FirmDate {
			get { return ReadDate(ATTR_FIRM_DATE); }
		}

		/// <summary>
		/// PreFirm and PostFirm are separate attributes that are read independently. Nothing here
		/// stops both from being true or both false, and neither is tied to FirmDate.
		/// </summary>
		public bool PreFirm {
			get { return ReadBool(ATTR_PRE_FIRM); }
		}

		public bool PostFirm {
			get { return ReadBool(ATTR_POST_FIRM); }
		}
		#endregion

		#region Protected Properties

		protected override XMLTag EleTag {
			get { return TAG_NAME; }
		}
		#endregion
	}
}
