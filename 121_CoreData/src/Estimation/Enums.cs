using System;
using System.Collections.Generic;

namespace Core.Data.Estimation
{
	/// <summary>
	/// Represents the possible groupings for a project
	/// </summary>
	public enum GroupingType
	{
		/// <summary>
		/// Unknown
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_UNKNOWN")]
		Unknown = 0,
		/// <summary>
		/// Living
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_LIVING")]
		Living,
		/// <summary>
		/// Bedroom
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_BED")]
		Bed,
		/// <summary>
		/// Kitchen
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_KITCHEN")]
		Kitchen,
		/// <summary>
		/// Half Bath
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_BATH_HALF")]
		BathHalf,
		/// <summary>
		/// Three-Quarter Bath
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_BATH_3Q")]
		Bath3Q,
		/// <summary>
		/// Full Bath
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_BATH_FULL")]
		BathFull,
		/// <summary>
		/// 1&half; Baths
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_BATH_1_5")]
		Bath_1_5,
		/// <summary>
		/// Utility
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_UTIL")]
		Util,
		/// <summary>
		/// Garage
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_GARAGE")]
		Garage,
		/// <summary>
		/// Attached Structures
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_ATTACHED_STRUCT")]
		AttachedStruct,
		/// <summary>
		/// Non-Room
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_NON_ROOM")]
		NonRoom,
		/// <summary>
		/// Unfinished Room
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_UNFINISHED_ROOM")]
		UnfinishedRoom,
		/// <summary>
		/// Staircase
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_STAIRCASE")]
		Staircase,
		/// <summary>
		/// Roof
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_ROOF")]
		Roof,
		/// <summary>
		/// Deck
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_DECK")]
		Deck,
		/// <summary>
		/// Porch
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_PORCH")]
		Porch,
		/// <summary>
		/// Hall
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_HALL")]
		Hall,
		/// <summary>
		/// Dining
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_DINING")]
		Dining,
		/// <summary>
		/// Entry
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_ENTRY")]
		Entry,
		/// <summary>
		/// Laundry
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_LAUNDRY")]
		Laundry,
		/// <summary>
		/// Nook
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_NOOK")]
		Nook,
		/// <summary>
		/// Walk-In Closet
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_WALK_IN_CLOSET")]
		WalkInCloset,
		/// <summary>
		/// Carport
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_CARPORT")]
		Carport,
		/// <summary>
		/// Sunroom
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_SUNROOM")]
		Sunroom,
		/// <summary>
		/// Greenhouse
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_GREENHOUSE")]
		Greenhouse,
		/// <summary>
		/// Screened Lanai
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_SCREENED_LANAI")]
		ScreenedLanai,
		/// <summary>
		/// Sport Court
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_SPORT_COURT")]
		SportCourt,
		/// <summary>
		/// Den
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_DEN")]
		Den,
		/// <summary>
		/// Library
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_LIBRARY")]
		Library,
		/// <summary>
		/// Pantry
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_PANTRY")]
		Pantry,
		/// <summary>
		/// Pool
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_POOL")]
		PoolSpa,
		/// <summary>
		/// Outdoor Kitchen
		/// </summary>
		[DescriptionRCCoreAttribute("GRP_UI_OUTDOOR_KITCHEN")]
		OutdoorKitchen,
		/// <summary>
		/// No group
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		Count,
		// Named by Sketch.MP.Settings (its HVAC page leaves these sketch surface groupings out of
		// the room choices); no version of the enum held them.
		[System.ComponentModel.Browsable(false)]
		SketchCeiling,
		[System.ComponentModel.Browsable(false)]
		SketchFlooring,
		[System.ComponentModel.Browsable(false)]
		SketchWall,
		// Named by 063, which no version of the enum held; added at the end, no number moved.
		[System.ComponentModel.Browsable(false)]
		MOM,
		// Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
		Subroom = 38,
		// Named by 010 (XV), which no version of the enum held; added at the end, no number moved.
		[System.ComponentModel.Browsable(false)]
		Attached,
		[System.ComponentModel.Browsable(false)]
		AttachedKitchen,
		[System.ComponentModel.Browsable(false)]
		AtticAccess,
		[System.ComponentModel.Browsable(false)]
		AtticStairs,
		[System.ComponentModel.Browsable(false)]
		BAT,
		[System.ComponentModel.Browsable(false)]
		BTW,
		[System.ComponentModel.Browsable(false)]
		BaseMent,
		[System.ComponentModel.Browsable(false)]
		Bath,
		[System.ComponentModel.Browsable(false)]
		BathTwo,
		[System.ComponentModel.Browsable(false)]
		Bathroom,
		[System.ComponentModel.Browsable(false)]
		BedroomFive,
		[System.ComponentModel.Browsable(false)]
		BedroomFour,
		[System.ComponentModel.Browsable(false)]
		BedroomThree,
		[System.ComponentModel.Browsable(false)]
		BedroomTwo,
		[System.ComponentModel.Browsable(false)]
		BonusRoom,
		[System.ComponentModel.Browsable(false)]
		Car,
		[System.ComponentModel.Browsable(false)]
		Closet,
		[System.ComponentModel.Browsable(false)]
		DeckAttached,
		[System.ComponentModel.Browsable(false)]
		Exterior,
		[System.ComponentModel.Browsable(false)]
		ExtraCarport,
		[System.ComponentModel.Browsable(false)]
		FamilyRoom,
		[System.ComponentModel.Browsable(false)]
		Final,
		[System.ComponentModel.Browsable(false)]
		FullBath,
		[System.ComponentModel.Browsable(false)]
		Green,
		[System.ComponentModel.Browsable(false)]
		InGroundPool,
		[System.ComponentModel.Browsable(false)]
		LINEN_CLOSET,
		[System.ComponentModel.Browsable(false)]
		Landing,
		[System.ComponentModel.Browsable(false)]
		LaundryTwo,
		[System.ComponentModel.Browsable(false)]
		LivingRm,
		[System.ComponentModel.Browsable(false)]
		LivingRoom,
		[System.ComponentModel.Browsable(false)]
		MHSANewKitchen,
		[System.ComponentModel.Browsable(false)]
		MasterBath,
		[System.ComponentModel.Browsable(false)]
		Mezzanine,
		[System.ComponentModel.Browsable(false)]
		MiscGrouping,
		[System.ComponentModel.Browsable(false)]
		Office,
		[System.ComponentModel.Browsable(false)]
		Other,
		[System.ComponentModel.Browsable(false)]
		POOL,
		[System.ComponentModel.Browsable(false)]
		POOL_EXIST,
		[System.ComponentModel.Browsable(false)]
		PTH,
		[System.ComponentModel.Browsable(false)]
		Patio,
		[System.ComponentModel.Browsable(false)]
		PoolArea,
		[System.ComponentModel.Browsable(false)]
		PorchAttached,
		[System.ComponentModel.Browsable(false)]
		QtrBath,
		[System.ComponentModel.Browsable(false)]
		Recreation,
		[System.ComponentModel.Browsable(false)]
		SPA,
		[System.ComponentModel.Browsable(false)]
		SPA_EXIST,
		[System.ComponentModel.Browsable(false)]
		STORAGE,
		[System.ComponentModel.Browsable(false)]
		Scr,
		[System.ComponentModel.Browsable(false)]
		SolariumLanai,
		[System.ComponentModel.Browsable(false)]
		Sun,
		[System.ComponentModel.Browsable(false)]
		SunroomAttached,
		[System.ComponentModel.Browsable(false)]
		SunroomIntegral,
		[System.ComponentModel.Browsable(false)]
		Veranda,
		[System.ComponentModel.Browsable(false)]
		WIC,
		[System.ComponentModel.Browsable(false)]
		WoodDeck,
		[System.ComponentModel.Browsable(false)]
		WorkRoom,
		// Named by 172 (Ixrerio.Busi), which no version of the enum held; added at the end, no number moved.
		Normal,
		// Named by 021 (Ixrerio.Rpt.XVAB), which no version of the enum held; added at the end, no number moved.
		[System.ComponentModel.Browsable(false)]
		Attic,
		[System.ComponentModel.Browsable(false)]
		Porte_Cochere,
		[System.ComponentModel.Browsable(false)]
		Basement_Walkout,
		[System.ComponentModel.Browsable(false)]
		Winter_Garden,
		[System.ComponentModel.Browsable(false)]
		GarageOrCarport,
		[System.ComponentModel.Browsable(false)]
		ExteriorRooms,
		[System.ComponentModel.Browsable(false)]
		ExteriorOpenings,
		[System.ComponentModel.Browsable(false)]
		Detached,
		[System.ComponentModel.Browsable(false)]
		Level,
		// Named by 041, which no version of the enum held; added at the end, no number moved.
		[System.ComponentModel.Browsable(false)]
		All,
		// Named by 142 (Ixrerio.MP.EWD: the grouping tree and the grouping type picker), which no version of the enum held; added at the end, no number moved.
		General,
		Highest,
		Project,
		PLACARD,
		SPhase,
		// Named by 042 (Sketch.UI: the grouping smart list's element kinds in the label editor), which no version of the enum held; added at the end, no number moved.
		[System.ComponentModel.Browsable(false)]
		GroupingRoomSize,
		[System.ComponentModel.Browsable(false)]
		EstimationRoom,
		[System.ComponentModel.Browsable(false)]
		GroupingSB,
		// Named by 097 (XV.UI.Residential: the room selector's room kinds, the quality wizard's sketch variables and the finish
		// grid's cabinet summary groups), which no version of the enum held; added at the end, no number moved.
		[System.ComponentModel.Browsable(false)]
		FAH_BATH,
		[System.ComponentModel.Browsable(false)]
		GUEST_BATH,
		[System.ComponentModel.Browsable(false)]
		POWDER_RM,
		[System.ComponentModel.Browsable(false)]
		FLOOR_PLAN_ROOMS,
		[System.ComponentModel.Browsable(false)]
		WHOLE_HOUSE_ROOMS,
		[System.ComponentModel.Browsable(false)]
		ROOM,
		[System.ComponentModel.Browsable(false)]
		SketchQuestion,
		[System.ComponentModel.Browsable(false)]
		KitchenCabinets,
		[System.ComponentModel.Browsable(false)]
		KitchenCabinetsAndCounterTops,
		[System.ComponentModel.Browsable(false)]
		BathroomCabinets,
		[System.ComponentModel.Browsable(false)]
		BathroomCabinetsAndCounterTops,
	}

	/// <summary>
	/// Specifies what property generated the grouping.
	/// </summary>
	public enum GroupingSource
	{
		/// <summary>
		/// Specifies that the grouping was matched from the item list.
		/// </summary>
		List,
		/// <summary>
		/// Specifies that the grouping was matched from the sketch component
		/// label.
		/// </summary>
		Sketch,
		/// <summary>
		/// Specifies that the grouping was matched from the sketch component
		/// label but did not have dimensions.
		/// </summary>
		SketchNoDim,
		// Named by 077 (Ixrerio.Busi.EDPL), which no version of the enum held; added at the end, no number moved.
		Calculations,
		// Named by 172 (Ixrerio.Busi), which no version of the enum held; added at the end, no number moved.
		User,
		// Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
		Aerial = 5,
		EnteredInIXRERIO = 6,
		// Named by 130, which no version of the enum held; added at the end, no number moved.
		FromDataTransfer = 7,
		// Named by 142 (Ixrerio.MP.EWD: the grouping editors), which no version of the enum held; added at the end, no number moved.
		LevelsOfDetail = 8,
		SMARTOBJECT = 9,
	}

	/// <summary>
	/// The state of an deprecation entry
	/// </summary>
	public enum DeprecCondition
	{
		/// <summary>
		/// Average
		/// </summary>
		Average,
		/// <summary>
		/// Better than average
		/// </summary>
		AboveAverage,
		/// <summary>
		/// Worse than average
		/// </summary>
		BelowAverage,
		/// <summary>
		/// New
		/// </summary>
		New,
		//
		// Summary:
		//     Insurance replaced
		InsReplaced
	}



	/// <summary>
	/// The type of deprecation entry to use with a given method
	/// </summary>
	public enum DeprecType
	{
		/// <summary>
		/// A percent
		/// </summary>
		Percent,
		/// <summary>
		/// Dollar amount
		/// </summary>
		Amount,
		/// <summary>
		/// Age
		/// </summary>
		Age,
		/// <summary>
		/// Not Defined
		/// </summary>
		Unknown,
		// Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
		CustomSchedule,
		HOMESITE,
		// Named by 172 (Ixrerio.Busi), which no version of the enum held; added at the end, no number moved.
		Everdays,
		BonaFideFlat,
		// Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
		Sec = 8,
		// Named by 050 (Ixrerio.Rpt.DataParse), which no version of the enum held; added at the end, no number moved.
		ManualPercentage = 9,
		// Named by 041, which no version of the enum held; added at the end, no number moved.
		PercentageEQ = 10,
		// Named by 160, which no version of the enum held; added at the end, no number moved.
		DeprPhysical = 11,
		DeprMoral = 12,
		DeprEcon = 13,
		PaidIfIncurred = 14,
		// Named by 142 (Ixrerio.MP.EWD: the unit price editor clears the depreciation), which no version of the enum held; added at the end, no number moved.
		None = 15,
		// Named by 103 (Ixrerio.MP.ControlCenter: the pricing preferences' depreciate-by choices), which no version of the enum held; added at the end, no number moved.
		ACVValue = 16,
		YearBuilt = 17,
	}

	/// <summary>
	/// Depreciation how often used
	/// </summary>
	public enum DeprecUse
	{
		/// <summary>
		/// Average use
		/// </summary>
		Normal,
		/// <summary>
		/// Seldomly used
		/// </summary>
		Light,
		/// <summary>
		/// Frequently used or aged
		/// </summary>
		Heavy,
		/// <summary>
		/// Newly constructed
		/// </summary>
		New,
		//
		// Summary:
		//     Insurance replaced
		InsReplaced,
		// Named by 142 (Ixrerio.MP.EWD: the line item grid and its editors), which no version of the enum held; added at the end, no number moved.
		None,
		Apply,
		Age,
		Life,
		EstimatorEntry,
		EndUse,
		NonDepreciable,
		ShakeshakeReplace,
		StudValue,
		DOORS_WINDOWS_CASEWORK,
		ELECTRICAL_PLUMBING_AA,
		FINISH_HARDWARE,
		OTHER,
		WALLS_FLOORS_CEILINGS,
	}

	/// <summary>
	/// Represents availability of a line item in the project
	/// </summary>
	public enum ItemAvailabilityType
	{
		/// <summary>
		/// The item is being used with in the estimate and is current and available
		/// </summary>
		Standard,
		/// <summary>
		/// The item was excluded 
		/// </summary>
		Excluded,
		/// <summary>
		/// This item replaces another item in the estimate
		/// </summary>
		ItemPotentiallyReplacesAnother,
		/// <summary>
		/// The item is a potential item to be added to the estimate
		/// </summary>
		ItemPotentiallyAdded,
		/// <summary>
		/// Represents an item that has been marked as retired
		/// </summary>
		ItemPotentiallyRemoved,
		/// <summary>
		/// This item is replacing another item in the estimate
		/// </summary>
		ItemReplacesAnother = 6,
		/// <summary>
		/// This item was the last item added to the estimate
		/// </summary>
		PotentialItemAdded,
		/// <summary>
		/// This item represents the last item that was removed in the estimate
		/// </summary>
		PotentialItemRemoved,
		/// <summary>
		/// This item can be replaced with another updated item
		/// </summary>
		Upgrade,
		/// <summary>
		/// The item has been marked as a PWI item with associations
		/// </summary>
		UpgradePwiWithAssociations,
		/// <summary>
		/// The item has been marked as a PWI item without associations.
		/// </summary>
		UpgradePwiNoAssociations,
		// Named by 194_IxrerioDataProjDoc, which no version of the enum held; added at the end, no number moved.
		AttachedtoReplacement,
		Upgrade_ReplaceThis,
		Upgrade_Required,
		UpgradesandAccessories_ReplaceThis,
		// Named by 077 (Ixrerio.Busi.EDPL), which no version of the enum held; added at the end, no number moved.
		UpgradeAddMsg,
		// Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
		ADD = 17,
		Conditional = 18,
		ConditionalAccum = 19,
		ConditionalLabor = 20,
		ConditionalLaborAccum = 21,
		ConditionalOptional = 22,
		NONE_PAID = 23,
		NotBundled = 24,
		Optional = 25,
		Original = 26,
		OriginalItemForABC = 27,
		TEMP_REPAIR = 28,
		UpgradeForABC = 29,
		WTBundled = 30,
		// Named by 041, which no version of the enum held; added at the end, no number moved.
		Downgrade = 31,
		DowngradeNoITS = 32,
		ReplaceNoITS = 33,
		UpgradeNoITS = 34,
		// Named by 041, which no version of the enum held; added at the end, no number moved.
		Replaced = 35,
		Alternate = 36,
		// Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
		Available = 37,
		Existing = 38,
		ImmediateDelivery = 39,
		Non_Replaceable = 40,
		Non_Replacing = 41,
		NotAssigned = 42,
		Replacing = 43,
		ReplacingMultiple = 44,
	}

	/// <summary>
	/// Identifies if an item is a note, or picture
	/// </summary>
	public enum ItemType
	{
		/// <summary>
		/// The resulting item is a normal item or line item
		/// </summary>
		Item,
		/// <summary>
		/// The resulting item is a note
		/// </summary>
		Note,
		/// <summary>
		/// The resulting item is a image
		/// </summary>
		Image,
		/// <summary>
		/// The resulting item is a sound note
		/// </summary>
		Sound,
		/// <summary>
		/// The resulting item is a grouping node
		/// </summary>
		Header,
		/// <summary>
		/// The resulting item is a top level grouping node
		/// </summary>
		TopLevelHeader
	};

	/// <summary>
	/// Identifies if an item is moved up, down, to the top or to the bottom
	/// </summary>
	public enum ItemShiftType
	{
		/// <summary>
		/// The item should be moved up
		/// </summary>
		Up,
		/// <summary>
		/// The item should be moved down
		/// </summary>
		Down,
		/// <summary>
		/// The item should be moved to the top
		/// </summary>
		Top,
		/// <summary>
		/// The item should be moved to the bottom
		/// </summary>
		Bottom,
		// Named by 142 (Ixrerio.MP.EWD: the line item grid and its editors), which no version of the enum held; added at the end, no number moved.
		ShiftTopCycle,
		ShiftBottomCycle,
	};

	/// <summary>
	/// Represents a salvage type used on an item
	/// </summary>
	public enum SalvageType
	{
		/// <summary>
		/// Not used
		/// </summary>
		None,
		/// <summary>
		/// Sold
		/// </summary>
		Insured,
		/// <summary>
		/// Salvaged by competitor
		/// </summary>
		Salvor,
		/// <summary>
		/// Abandoned
		/// </summary>
		Abandoned,
		/// <summary>
		/// Restored
		/// </summary>
		Restored,
		/// <summary>
		/// Not Restored
		/// </summary>
		NotRestored,
		// Named by 194_IxrerioDataProjDoc, which no version of the enum held; added at the end, no number moved.
		MOVED,
		SEPARATE,
		SEPARATE_MOVED,
		// Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
		ACV_INCL,
		AsPercentOfNew,
		// Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
		ReturnToInsured = 11,
		Sold = 12,
	}

	/// <summary>
	/// The delegate used when a sketch item is selected
	/// </summary>
	public delegate void SkItemSelectedEventHandler(object sender, SkItemSelectedEventArgs e);
}

namespace Core.Data.Search
{
	#region Enums

	/// <summary>
	/// What type of Search to use for the project condition filter.
	/// </summary>
	public enum PLSearchType
	{
		/// <summary>
		/// Search using all listable components belonging to the exterior or contents
		/// category.
		/// </summary>
		StructuralAndContents,
		/// <summary>
		/// Search using listable components belonging only to the exterior category.
		/// </summary>
		StructuralOnly,
		/// <summary>
		/// Search using listable components belonging only to the contents category.
		/// </summary>
		ContentsOnly,
	}

	/// <summary>
	/// The MIL file Stable status - Active allows only active (production), Retired
	/// (discontinued) allows only those items that are no longer affiliated with pricing.
	/// The pricing to payment flow is ignored in this manner.
	/// </summary>
	public enum MILStatusEnum
	{
		/// <summary>
		/// Perform search with only MIL Items ready to be used with pricing
		/// </summary>
		Active,
		/// <summary>
		/// Perform search on MIL Items marked as "Retired" or is "Discontinued"
		/// </summary>
		Retired,
		/// <summary>
		/// Perform search on all MIL items ignoring status value
		/// </summary>
		Both,
		// Named by 142, which no version of the enum held; added at the end, no number moved.
		GreaterThanOrEqualToSuspended
	}
	#endregion

	/// <summary>
	/// The delegate used when a search has completed
	/// </summary>
	public delegate void SearchCompletedHandler(string id, int resultCount);
	/// <summary>
	/// The delegate used when a search group has completed
	/// </summary>
	public delegate void SearchGroupCompletedHandler(SearchResultsSetSubGroup group, string searchName, int resultCount, string xOfYResults);
	/// <summary>
	/// The delegate used when a sub group is added to a result set
	/// </summary>
	public delegate void SearchSubGroupAddedHandler(SearchResultsSet @set, SearchResultsSetSubGroup subGroup);
	/// <summary>
	/// The delegate used when a combined refined search is started
	/// </summary>
	public delegate void StartCombinedRefinedSearchHandler(SearchResultsSet @set);
}
