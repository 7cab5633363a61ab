using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Ixrerio.Data
{
	#region AbbreviatedMonthWithAll

	/// <summary>
	/// Enum resource names for months of a year.
	/// </summary>
	public enum AbbreviatedMonthWithAll
	{
		[EnumResourceName(ResourceName = "MONTH_ABBREV_JANUARY")]
		Jan = 1,
		[EnumResourceName(ResourceName = "MONTH_ABBREV_FEBRUARY")]
		Feb = 2,
		[EnumResourceName(ResourceName = "MONTH_ABBREV_MARCH")]
		Mar = 3,
		[EnumResourceName(ResourceName = "MONTH_ABBREV_APRIL")]
		Apr = 4,
		[EnumResourceName(ResourceName = "MONTH_ABBREV_MAY")]
		May = 5,
		[EnumResourceName(ResourceName = "MONTH_ABBREV_JUNE")]
		Jun = 6,
		[EnumResourceName(ResourceName = "MONTH_ABBREV_JULY")]
		Jul = 7,
		[EnumResourceName(ResourceName = "MONTH_ABBREV_AUGUST")]
		Aug = 8,
		[EnumResourceName(ResourceName = "MONTH_ABBREV_SEPTEMBER")]
		Sep = 9,
		[EnumResourceName(ResourceName = "MONTH_ABBREV_OCTOBER")]
		Oct = 10,
		[EnumResourceName(ResourceName = "MONTH_ABBREV_NOVEMBER")]
		Nov = 11,
		[EnumResourceName(ResourceName = "MONTH_ABBREV_DECEMBER")]
		Dec = 12,
		/// <summary>
		/// All is 13, one past December, so it cannot collide with a month number; code that treats
		/// the value as a calendar month must handle it separately.
		/// </summary>
		[EnumResourceName(ResourceName = "ALL_HOLIDAYS")]
		All = 13,
	}

	#endregion (AbbreviatedMonthWithAll)

	#region AdditionalCovType

	/// <summary>
	/// Storage for 'AdditionalCoverages" column in "p1covParam" table.
	/// </summary>
	public enum AdditionalCovType
	{
		/// <summary>
		/// Values are stored in the column, so existing numbers must not change.
		/// </summary>
		None = 0,
		CodeUpgrade = 1,
		GreenUpgrade = 2,
		Upgrade = 3,
		Additional = 4,
		// Named by 194_IxrerioDataProjDoc, which no version of the enum held; added at the end, no number moved.
		RoofReplacementAssistance = 5,
		DemolitionCost = 6,
		// Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
		LossOfUse = 7,
		Mandatory = 8,
		// Named by 233 (Ixrerio.Rpt.DataReports), which no version of the enum held; added at the end, no number moved.
		Invalid = 9,
		// Named by 160, which no version of the enum held; added at the end, no number moved.
		OPTCOV = 10,
	}

	#endregion (AdditionalCovType)

	#region AddonsMethod

	/// <summary>
	/// Enum type for "LabOverhead" column in "p1bscP1Param" table.
	/// </summary>
	public enum AddonsMethod
	{
		/// <summary>
		/// Values are stored in the column, so existing numbers must not change.
		/// </summary>
		None = 0,
		OP = 1,
		Margin = 2,
		Markup = 3,
	}

	#endregion (AddonsMethod)

	#region BSCComponentChoice

	/// <summary>
	/// Enum type for "MechChar" and "ElectChar" columns in "p1bscP1Param" table.
	/// </summary>
	public enum BSCComponentChoice
	{
		/// <summary>
		/// Yes is 0, so an unset value reads as Yes.
		/// </summary>
		Yes = 0,
		DoNotApply = 1,
		FactorIn = 2,
		// Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
		ApplyToAllNonBsc = 3,
		Manual = 4,
	}

	#endregion (BSCComponentChoice)

	#region CompanyDataTable

	/// <summary>
	/// Static class to hold strings for the columns of CompanyDataTable.
	/// This exists so that other classes can use any of the columns
	/// as strings without hardcoding them.
	/// </summary>
	public static class CompanyDataTable
	{
		/// <summary>
		/// These are column names used as text; changing a value breaks every lookup that uses it.
		/// </summary>
		public const string CODE = "Code";
		public const string NAME = "Name";
		public const string XNET_ADDR = "XnetAddr";
		public const string PHONE = "Phone";
		public const string STREET = "Street";
		public const string CITY = "City";
		public const string STATE = "State";
		public const string POSTAL = "Postal";
		public const string COUNTRY = "Country";
	}

	#endregion (CompanyDataTable)

	#region ConfirmFlagEnum

	/// <summary>
	/// Defines the possible selection options.
	/// </summary>
	[Flags]
	public enum ConfirmFlagEnum
	{
		/// <summary>
		/// Values are single bits so options can be combined; there is no zero member, so a value
		/// with no option set has no name.
		/// </summary>
		Skip = 0x0001,
		Overwrite = 0x0002,
		OverwriteAll = 0x0004,
		Rename = 0x0008,
		Cancel = 0x0010,
		/// <summary>
		/// All combines every flag and equals 0x001F; a new flag must be added here too or All will
		/// not include it.
		/// </summary>
		All = Skip | Overwrite | OverwriteAll | Rename | Cancel
	};

	#endregion (ConfirmFlagEnum)

	#region ContactDataTable

	/// <summary>
	/// Static class to hold strings for the columns of ContactDataTable.
	/// This exists so that other classes can use any of the columns
	/// as strings without hardcoding them.
	/// </summary>
	public static class ContactDataTable
	{
		/// <summary>
		/// These are column names used as text; changing a value breaks every lookup that uses it.
		/// </summary>
		public const string CODE = "Code";
		public const string NAME = "Name";
		public const string XNET_ADDR = "XnetAddr";
		public const string PHONE = "Phone";
		public const string COMPANY = "Company";
		public const string POSITION = "Position";
		public const string TYPE = "Type";
		public const string DOC_TYPE = "DocType";
	}	

	#endregion (ContactDataTable)

	#region CovBaseType
	/// <summary>
	/// Defines the different allowable coverages for which we can apply coverage amounts.
	/// </summary>
	public enum CovBaseType
	{
		Structural = 0,
		OtherStructures = 1,
		Contents = 2,
		/// <summary>
		/// PlaceHolder is 3, after the three real coverages.
		/// </summary>
		PlaceHolder = 3,
		// Named by 194_IxrerioDataProjDoc, which no version of the enum held; added at the end, no number moved.
		Group = 4,
		LossOfUse = 5,
		Permits = 6,
		REL = 7,
		Varies = 8,
		// Named by 077 (Ixrerio.Busi.EDPL), which no version of the enum held; added at the end, no number moved.
		Changed = 9,
		// Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
		BuildingAndPersonalProperty = 10,
		WORK = 11,
		// Named by 114 (Ixrerio.MP.CovLoss), which no version of the enum held; added at the end, no number moved.
		All = 12,
		XactContentsOnline = 13,
		EcOverEfLos = 14,
		Basic = 15,
		Other = 16,
		UnRecognized = 17,
		None = 18,
		Unknown = 19,
		// Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
		Building = 20,
		CommercialPersPropCov = 21,
		ContentCov = 22,
		OtherStructureCov = 23,
		// Named by 233 (Ixrerio.Rpt.DataReports), which no version of the enum held; added at the end, no number moved.
		Main = 24,
		Unit = 25,
		Invalid = 26,
		// Named by 093, which no version of the enum held; added at the end, no number moved.
		Liability = 27,
		// Named by 041, which no version of the enum held; added at the end, no number moved.
		Replacement_Value = 28,
		// Named by 062 (Ixrerio.MP.ClaimManager: the loss recap's summary coverage line), which no version of the enum held; added at the end, no number moved.
		Summary = 29,
		// Named by 142 (Ixrerio.MP.EWD: the grouping coverage picker, the macro coverages and the item image lookup), which no version of the enum held; added at the end, no number moved.
		Default = 30,
		BASE = 31,
		MIL = 32,
		Unspec = 33,
		// Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
		Combined = 34,
	};
	#endregion (CovBaseType)

	#region DBOperationStatus

	/// <summary>
	/// Result status of a database operation.
	/// </summary>
	public enum DBOperationStatus
	{
		Success = 0,
		ErrorBadName = 1,
		DuplicateKey = 2,
		Error = 3,
	}

	#endregion (DBOperationStatus)

	#region DayPosition

	/// <summary>
	/// Enum values for week day position
	/// </summary>
	public enum DayPosition
	{
		[EnumResourceName(ResourceName = "FIRST")]
		First = 1,
		[EnumResourceName(ResourceName = "SECOND")]
		Second = 2,
		[EnumResourceName(ResourceName = "THIRD")]
		Third = 3,
		[EnumResourceName(ResourceName = "FOURTH")]
		Fourth = 4,
		/// <summary>
		/// Last is 5, after Fourth, so it can be chosen in a position list, but code that treats
		/// the value as a count must handle it separately.
		/// </summary>
		[EnumResourceName(ResourceName = "LAST")]
		Last = 5,
	}

	#endregion (DayPosition)

	#region DayType

	/// <summary>
	/// Enum values for week day type.
	/// </summary>
	public enum DayType
	{
		[EnumResourceName(ResourceName = "SUNDAY")]
		Sunday = 0,
		[EnumResourceName(ResourceName = "MONDAY")]
		Monday = 1,
		[EnumResourceName(ResourceName = "TUESDAY")]
		Tuesday = 2,
		[EnumResourceName(ResourceName = "WEDNESDAY")]
		Wednesday = 3,
		[EnumResourceName(ResourceName = "THURSDAY")]
		Thursday = 4,
		[EnumResourceName(ResourceName = "FRIDAY")]
		Friday = 5,
		[EnumResourceName(ResourceName = "SATURDAY")]
		Saturday = 6,
		/// <summary>
		/// Day, WeekDay and WeekEndDay follow the seven single days. Values 0 to 6 match the order
		/// of System.DayOfWeek, but 7 to 9 have no counterpart there.
		/// </summary>
		[EnumResourceName(ResourceName = "DAY")]
		Day = 7,
		[EnumResourceName(ResourceName = "WEEKDAY")]
		WeekDay = 8,
		[EnumResourceName(ResourceName = "WEEKEND_DAY")]
		WeekEndDay = 9,
	}

	#endregion (DayType)

	#region LaborEfficienciesParamType

	/// <summary>
	/// Enum type for "Type" column in "p1labEffParam" table.
	/// </summary>
	public enum LaborEfficienciesParamType
	{
		/// <summary>
		/// Values are stored in the column, so existing numbers must not change.
		/// </summary>
		RSR = 0,
		New = 1,
	}

	#endregion (LaborEfficienciesParamType)

	#region LaborEfficienciesType

	/// <summary>
	/// Defines different Labor Efficiency Types available
	/// </summary>
	public enum LaborEfficienciesType
	{
		RSRWithFactor = 0,
		RSRWithBreakout = 1,
		NewConstruction = 2,
		// Named by 194_IxrerioDataProjDoc, which no version of the enum held; added at the end, no number moved.
		DontApply = 3,
		Restoration = 4,
		TotalLoss = 5,
		// Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
		CarpentryRemodel = 6,
		Regional = 7,
		Standard = 8,
		Single = 9,
		FactoredIn = 10,
		BaseServiceCharge = 11,
		// Named by 010 (XV), which no version of the enum held; added at the end, no number moved.
		Difference = 12,
		// Named by 145 (Shared.Project), which no version of the enum held; added at the end, no number moved.
		MinimumOnly = 13,
		// Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
		CSV = 14,
		// Named by 233 (Ixrerio.Rpt.DataReports), which no version of the enum held; added at the end, no number moved.
		Normal = 15,
		Takeoff = 16,
		// Named by 132 (Ixrerio.UI.ThirdParty), which no version of the enum held; added at the end, no number moved.
		ProjDoc = 17,
		// Named by 142 (Ixrerio.MP.EWD: the pricing inventory's price list lookups), which no version of the enum held; added at the end, no number moved.
		Pricelist = 18,
		// Named by 142 (Ixrerio.MP.EWD: the base service charge list and the price list lookups), which no version of the enum held; added at the end, no number moved.
		StaticIdeal = 19,
		Fixed = 20,
		Automatic = 21,
		Calculated = 22,
		Default = 23,
		NonConstruction = 24,
		None = 25,
		// Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
		BaseLabor = 26,
		Calulated = 27,
		NonCalulated = 28,
	}

	#endregion (LaborEfficienciesType)

	#region LCMChoice

	public enum LCMChoice
	{
		/// <summary>
		/// No values are given, so LaborMinimums is 0 and the default for this type; any stored
		/// number depends on this order.
		/// </summary>
		LaborMinimums,
		BSC,
		None,
		// Named by 194_IxrerioDataProjDoc, which no version of the enum held; added at the end, no number moved.
		Custom,
		// Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
		Default,
		Historical,
		Location,
		NotApplicable,
		Standard,
		// Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
		LCM3142 = 9,
		PWI = 10,
		Regional = 11,
		// Named by 041, which no version of the enum held; added at the end, no number moved.
		LCM_PraxisUniformerPayroll = 12,
		// Named by 131 (Ixrerio.MP.WorkOrder: the work order's labour-cost-model rows), which no version of the enum held; added at the end, no number moved.
		FixedLabRateWithLabMinimums = 13,
		ActualLabCostWithAllLabHours = 14,
		MaterialBased = 15,
		// Named by 142 (Ixrerio.MP.EWD: the unit price editor), which no version of the enum held; added at the end, no number moved.
		Average = 16,
		// Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
		Display = 17,
		Prefer = 18,
		ScopeBaseItemized = 19,
		Write = 20,
	}

	#endregion (LCMChoice)

	#region OldCoverageType

	/// <summary>
	/// Enum type for "How" column in "p1covParam" table.
	/// </summary>
	public enum OldCoverageType
	{
		/// <summary>
		/// Empty is -1, so the default value 0 of this type is Dwelling, not Empty.
		/// </summary>
		Empty = -1,
		Dwelling = 0,
		OtherStructures = 1,
		Contents = 2,
		HomeownerOther1 = 3,
		HomeownerOther2 = 4,
		Commercial1 = 5,
		Commercial2 = 6,
		Commercial3 = 7,
		Commercial4 = 8,
		CommercialOther1 = 9,
		CommercialOther2 = 10,
		/// <summary>
		/// CoverageCount takes the next implicit value, 11, and equals the number of real coverages
		/// from Dwelling to CommercialOther2; Empty at -1 is not counted. A coverage inserted
		/// before it shifts the count.
		/// </summary>
		CoverageCount,
	}

	#endregion (OldCoverageType)

	#region OldPermitType

	/// <summary>
	/// Storage for 'Type' column in 'p1PermitFeeParam' table.
	/// </summary>
	public enum OldPermitType
	{
		/// <summary>
		/// Values are stored in the column, so existing numbers must not change.
		/// </summary>
		Amount = 0,
		Percent = 1,
		// Named by 194_IxrerioDataProjDoc, which no version of the enum held; added at the end, no number moved.
		Estimated = 2,
	}

	#endregion (OldPermitType)

	#region PLFeeCalcType

	/// <summary>
	/// Storage for 'CalcType' column in 'p1PLFeeParam' table.
	/// </summary>
	public enum PLFeeCalcType
	{
		/// <summary>
		/// Values are stored in the column, so existing numbers must not change.
		/// </summary>
		PercentOfItems = 0,
		QtyOfItems = 1,
		PercentOfCmps = 2,
		QtyOfCmps = 3,
	}

	#endregion (PLFeeCalcType)

	#region PLItemsToCopyEnum

	/// <summary>
	/// Enumeration to specify which portion of the selected Price List to copy.
	/// </summary>
	public enum PLItemsToCopyEnum
	{
		All = 0,
		Items = 1,
		Categories = 2,
	}

	#endregion (PLItemsToCopyEnum)

	#region PackOutAttachmentTypeEnum

	/// <summary>
	/// Enumeration to specify the type of a PackOut attachment.
	/// </summary>
	public enum PackOutAttachmentTypeEnum
	{
		Image = 0,
		Sound = 1,
		Text = 2,
		Video = 3,
		Unknown = 4,
	}

	#endregion (PackOutAttachmentTypeEnum)

	#region PermitFeeCalcType

	/// <summary>
	/// Storage for 'CalcType' column in 'p1PermitFeeParam' table.
	/// </summary>
	public enum PermitFeeCalcType
	{
		/// <summary>
		/// Values are stored in the column, so existing numbers must not change.
		/// </summary>
		Flat = 0,
		PercentOfCoverage = 1,
		PercentOfItems = 2,
		PerPersonDay = 3,
		LaborHours = 4,
		// Named by 194_IxrerioDataProjDoc, which no version of the enum held; added at the end, no number moved.
		Itemized = 5,
		Estimated = 6,
		// Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
		Basic = 7,
	}

	#endregion (PermitFeeCalcType)

	#region PermitFeeTaxAsType

	/// <summary>
	/// Storage values for the 'TaxAs' column in the 'p1PermitFeeParam' table.
	/// </summary>
	public enum PermitFeeTaxAsType
	{
		/// <summary>
		/// Values are stored in the column, so existing numbers must not change.
		/// </summary>
		None = 0,
		Labor = 1,
		Material = 2,
		Equipment = 3,
	}

	#endregion (PermitFeeTaxAsType)
	
	#region PricingTaskAction

	/// <summary>
	/// Tasking actions that can occur for PriceList and PriceList Update requests.
	/// </summary>
	[DataContract]
	public enum PricingTaskAction
	{
		[EnumMember]
		Create = 0,
		[EnumMember]
		Complete = 1,
		/// <summary>
		/// Cancel, Reclaim and UnhandledRequest take implicit values 2, 3 and 4. Since these values
		/// go into a data contract, inserting a member before them renumbers them for both ends.
		/// </summary>
		[EnumMember]
		Cancel,
		[EnumMember]
		Reclaim,
		[EnumMember]
		UnhandledRequest,
	};

	#endregion (PricingTaskAction)

	#region ProjectPreviewType
	public enum ProjectPreviewType
	{
		Sketch = 0,
		Note = 1,
	}
	#endregion (ProjectPreviewType)

	#region RepairedBy

	/// <summary>
	/// Defines the possible values for who did the repairs.
	/// </summary>
	public enum RepairedBy
	{
		Contractor = 0,
		Homeowner = 1,
	};

	#endregion (RepairedBy)

	#region RequestItemType

	/// <summary>
	/// Defines the type of item that's being requested from the
	/// Xactnet database.
	/// </summary>
	public enum RequestItemType
	{
		Global = 0,
		Estimate = 1,
		// Named by 112 (Ixrerio.MP.XactNet: its request forms), which no version of the enum held; added at the end, no number moved.
		Assignment = 2,
		CreateNewClaim = 3,
		Profile = 4,
		VerifyProfile = 5,
		// Named by 197 (Ixrerio.MP.EW), which no version of the enum held; added at the end, no number moved.
		ClaimID = 6,
		EstimateSeries = 7
	};

	#endregion (RequestItemType)

	#region RoofingType

	/// <summary>
	/// Defines the possible values for the type of roof.
	/// </summary>
	public enum RoofingType
	{
		/// <summary>
		/// Only Composition is fixed at 0; the rest count up from it by position, so new members
		/// belong at the end.
		/// </summary>
		Composition = 0,
		Slate,
		Tile,
		Wood,
		Metal,
		Other,
	};

	#endregion (RoofingType)

	#region SubrogationNeeded

	/// <summary>
	/// Defines the possible values for whether subrogration of
	/// a project is needed.
	/// </summary>
	public enum SubrogationNeeded
	{
		/// <summary>
		/// Empty is 0 and so is the default for an unset field; Yes is 1 and No is 2.
		/// </summary>
		Empty,
		Yes,
		No
	};

	#endregion (SubrogationNeeded)

	#region UploadReportFormat

	/// <summary>
	/// Values that represent the report formats
	/// </summary>
	public enum UploadReportFormat
	{
		Data = 0,
		/// <summary>
		/// No member has the value 1; a stored or received 1 has no name here.
		/// </summary>
		Audit = 2,
		XML = 3,
		PDF = 4,
	}

	#endregion (UploadReportFormat)

	#region UploadEstType

	/// <summary>
	/// Values that represent the possible upload estimate types
	/// </summary>
	public enum UploadEstType
	{
		Estimate = 0,
		Valuation = 1,
	}

	#endregion (UploadEstType)

	#region VariationTypeEnum

	/// <summary>
	/// Specifies the variation type that is supported.
	/// </summary>
	public enum VariationTypeEnum
	{
		Basic = 0, // Basic variation uses 1 variation and new and normal price will be same.
		NFCP = 1, // NFCP based variations of unit price.  Uses 2 variation to provide 2 diff values
		NotInPL = 2, // NotInPL is variation where the item id does not exist in the PL.  Special case value of 1 est factor
		ItemZeroInPL = 3, // Item in PL with a price of 0 which has been varied.
		// Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
		Add = 4,
		Addition = 5,
		MandatoryInterior = 6,
		Modify = 7,
		Removal = 8,
		Replacement = 9,
		UpgradeHighCategory = 10,
		UpgradeLowCategory = 11,
	}

	#endregion (VariationTypeEnum)

	#region WorkersCompType

	/// <summary>
	/// Enum type for "How" column in "p1woCompParam" table.
	/// </summary>
	public enum WorkersCompType
	{
		/// <summary>
		/// Percent is 0, so an unset value reads as Percent.
		/// </summary>
		Percent = 0,
		Amount = 1,
	}

	#endregion (WorkersCompType)

	#region LordeVexBoxType

	/// <summary>
	/// Values to specify the box types for filtering.
	/// </summary>
	public enum LordeVexBoxType
	{
		Outbox = 0,
		Inbox = 1,
		SentItems = 2,
		Messages = 3,
		PendingUpdates = 4,
		Notifications = 5,
	};

	#endregion (LordeVexBoxType)

	#region LordeVexFilterType

	/// <summary>
	/// Values to specify the filter types for filtering.
	/// </summary>
	public enum LordeVexFilterType
	{
		All = 0,
		From = 1,
		To = 2,
		Projects = 3,
		PriceLists = 4,
		Messages = 5,
		Assignment = 6,
		RoofData = 7,
	};

	#endregion (LordeVexFilterType)
		
	#region LordeVexUserFilterType

	/// <summary>
	/// Values to specify the user filter types for filtering.
	/// </summary>
	public enum LordeVexUserFilterType
	{
		All = 0,
		Current = 1,
	};

	#endregion (LordeVexUserFilterType)

	#region XfrDataType

	/// <summary>
	/// Defines the possible data types to be used in DataConversionTask.
	/// This is passed to the transfer agent to specify what to convert.
	/// </summary>
	[DataContract(Name = "XfrDataType")]
	public enum XfrDataType
	{
		/// <summary>
		/// Only None has a fixed value; every later member is numbered by position. Reordering, or
		/// inserting anywhere but the end, changes the numbers sent to the transfer agent.
		/// </summary>
		[EnumMember]
		None = 0,

		#region Project Data
		[EnumMember]
		Project,
		[EnumMember]
		ArchivedProject,
		#endregion

		#region PriceList Data
		[EnumMember]
		PL,
		[EnumMember]
		ArchivedPriceList,
		#endregion

		#region Application Data
		[EnumMember]
		CompanyHeader,
		[EnumMember]
		Macro,
		[EnumMember]
		SketchTemplate,
		[EnumMember]
		ModelOpenStatement,
		[EnumMember]
		ClaimRep,
		[EnumMember]
		Reference,
		[EnumMember]
		Agency,
		[EnumMember]
		PLFilter,
		[EnumMember]
		Contractor,
		[EnumMember]
		Assignment,
		[EnumMember]
		ReportTemplate,
		[EnumMember]
		ReportDefinition,
		[EnumMember]
		WorkOrder,
		[EnumMember]
		GroupCode,
		[EnumMember]
		ModelOpenStatementTbl,
		[EnumMember]
		EBRCB,
		[EnumMember]
		PriceNote,
		[EnumMember]
		TypeOfLoss,
		[EnumMember]
		Coverage,
		[EnumMember]
		UnitType,
		[EnumMember]
		ReroutedEstimate,
		[EnumMember]
		SystemTables,
		[EnumMember]
		UserProjectDefaults,
		[EnumMember]
		SysProjectDefaults,
		[EnumMember]
		SystemSettings,
        [EnumMember]
        NoteTemplate,
		[EnumMember]
		Contact,
		[EnumMember]
		Company,
		[EnumMember]
		ProjMgmtTemplate,
        [EnumMember]
        ProjMgmtResource,
        [EnumMember]
        ProjMgmtSchedule,
        [EnumMember]
        Tag,
        [EnumMember]
        ProcessActivity,
		[EnumMember]
		UserSketchOptions,
		[EnumMember]
		SysSketchOptions,
		#endregion

		// Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
		[EnumMember]
		Adjuster,
		[EnumMember]
		AdminCode,
		[EnumMember]
		AllAmlTable,
		[EnumMember]
		AppointmentConfiguration,
		[EnumMember]
		AppointmentReasons,
		[EnumMember]
		ArchivedWorkEstimate,
		[EnumMember]
		AssignmentStatus,
		[EnumMember]
		AssignmentUpdate,
		[EnumMember]
		BaseEventTable,
		[EnumMember]
		CH,
		[EnumMember]
		Cache,
		[EnumMember]
		ClientOrder,
		[EnumMember]
		CoInput,
		[EnumMember]
		DataEvents,
		[EnumMember]
		ER,
		[EnumMember]
		EstDoq,
		[EnumMember]
		EstimateOptions,
		[EnumMember]
		Estimator,
		[EnumMember]
		FNOL,
		[EnumMember]
		File,
		[EnumMember]
		GroupCodeEventTable,
		[EnumMember]
		GroupCodeMap,
		[EnumMember]
		InspectionScopeTemplate,
		[EnumMember]
		ItemFilter,
		[EnumMember]
		ItemFilterMask,
		[EnumMember]
		Jalterel,
		[EnumMember]
		LaborEfficiency,
		[EnumMember]
		LaborRate,
		[EnumMember]
		LaborType,
		[EnumMember]
		LossInfo,
		[EnumMember]
		MC,
		[EnumMember]
		MOS,
		[EnumMember]
		MarketingData,
		[EnumMember]
		Note,
		[EnumMember]
		NotepadTemplate,
		[EnumMember]
		OADAuto,
		[EnumMember]
		PerilCodeMap,
		[EnumMember]
		Plugins,
		[EnumMember]
		Pod,
		[EnumMember]
		PrecollectedNote,
		[EnumMember]
		PriceComputerResults,
		[EnumMember]
		Profile,
		[EnumMember]
		ProfileCache,
		[EnumMember]
		ProjArchiveDoc,
		[EnumMember]
		ProjectDefaults,
		[EnumMember]
		ProjectGroup,
		[EnumMember]
		ProjectPhoto,
		[EnumMember]
		ProjectTransaction,
		[EnumMember]
		RemarkUpdate,
		[EnumMember]
		ReportName,
		[EnumMember]
		Resource,
		[EnumMember]
		RootData,
		[EnumMember]
		SecurityPolicy,
		[EnumMember]
		SharedData,
		[EnumMember]
		SketchDoc,
		[EnumMember]
		SketchOptions,
		[EnumMember]
		SupplementManager,
		[EnumMember]
		SupplementOptions,
		[EnumMember]
		System,
		[EnumMember]
		SystemActivityNoteTable,
		[EnumMember]
		SystemCoverage,
		[EnumMember]
		SystemGroupCodesAndSketches,
		[EnumMember]
		SystemPca,
		[EnumMember]
		SystemReport,
		[EnumMember]
		SystemSketchTable,
		[EnumMember]
		SystemTag,
		[EnumMember]
		SystemTypeOfEstimate,
		[EnumMember]
		SystemUnitTypeTable,
		[EnumMember]
		UserSettings,
		[EnumMember]
		UtilityComp,
		[EnumMember]
		Vendor,
		[EnumMember]
		VendorDoc,
		[EnumMember]
		VendorFilter,
		[EnumMember]
		VendorFilterMask,
		[EnumMember]
		WorkEstimate,
		[EnumMember]
		XERB,
		[EnumMember]
		XMLDecisionListRules,
		[EnumMember]
		XactContact,
		[EnumMember]
		XmlDecisionListFile,
		// Named by 209 (Ixrerio.MP.Contact), which no version of the enum held; added at the end, no number moved.
		[EnumMember]
		ACTIVITY,
		[EnumMember]
		All,
		[EnumMember]
		COMPANY_REF_CONTR_AGENCY,
		[EnumMember]
		Contact31,
		[EnumMember]
		DETAIL,
		[EnumMember]
		ESTIMATE,
		[EnumMember]
		PROJECT,
		[EnumMember]
		SCOPE_OF_WORK,
		[EnumMember]
		locf,
		[EnumMember]
		ltadf,
		[EnumMember]
		ltbcf,
		[EnumMember]
		ltffo,
		[EnumMember]
		ltpff,
		[EnumMember]
		lttef,
		// Named by 204 (Ixrerio.MP.DataTransfer), which no version of the enum held; added at the end, no number moved.
		[EnumMember]
		CompanyGroup,
		[EnumMember]
		ContactGroup,
		[EnumMember]
		ContractorGroup,
		[EnumMember]
		ReferenceGroup,
		[EnumMember]
		SketchLibrary,
		[EnumMember]
		PhotoPackage,
		[EnumMember]
		Image,
		[EnumMember]
		ImageLibrary,
		[EnumMember]
		StylesLibrary,
		[EnumMember]
		HoverLibrary,
		[EnumMember]
		MacroLibrary,
		[EnumMember]
		Symbol,
		[EnumMember]
		XMLib,
		[EnumMember]
		XfrGeodata,
		[EnumMember]
		ATTACHMENT,
		// Named by 112 (Ixrerio.MP.XactNet), which no version of the enum held; added at the end, no number moved.
		[EnumMember]
		LorURS,
		// Named by 041, which no version of the enum held; added at the end, no number moved.
		[EnumMember]
		ContractorXREst,
		[EnumMember]
		ProjectManagementDataDrop,
	};

	#endregion (XfrDataType)

    /// <summary>
    /// The provider codes are compared as text, so their values must stay as written.
    /// </summary>
    public static class Xm8Constants
    {
        public const string ROOF_PROVIDER_EAGLEVIEW_CODE = "EagleView";
        /// <summary>
        /// The constant name and its value differ; callers use the name, and the value is the code.
        /// </summary>
        public const string ROOF_PROVIDER_GEO_ESTIMATOR_CODE = "Pictometry";
    }
}
