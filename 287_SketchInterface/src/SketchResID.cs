/*
 * Enumerations behind sketch properties: the groups properties appear under, the kinds of value a
 * property holds, and the construction and framing-spacing choices used by the macro option
 * interfaces. Members carry PropGroup or SketchResID attributes with a string key. Sentinel
 * members such as Count and FC_IRREGULAR are marked Browsable(false), which keeps them out of
 * property grids.
 */
namespace Sketch.Interface {
	/// <summary>
	/// Values are implicit, starting at NONE = 0 and SUB_GROUP = 1, so DEBUG_GRP is 2 and PARAPET
	/// is 22; inserting a member shifts every value after it. NONE and SUB_GROUP carry no PropGroup
	/// attribute.
	/// </summary>
	public enum PROP_GROUP_ID {
		NONE,

		SUB_GROUP,

		[PropGroup("PROPGROUPID_DEBUG", false)]
		DEBUG_GRP,
		[PropGroup("PROPGROUPID_GENERAL", false)]
		GENERAL,
		[PropGroup("PROPGROUPID_DIMENSIONS", false)]
		DIMENSIONS,
		[PropGroup("CEILING", false)]
		CEILING,
		[PropGroup("PROPGROUPID_STAIRCASE", false)]
		STAIRCASE,
		[PropGroup("PROPGROUPID_ARC", false)]
		ARC,
		[PropGroup("PROPGROUPID_TYPE_AND_STYLE", false)]
		TYPE_AND_STYLE,
		[PropGroup("PROPGROUPID_BEHAVIOR", false)]
		BEHAVIOR,
		[PropGroup("PROPGROUPID_CARPET_VINYL", true)]
		CARPET_VINYL_PROPERTY,
		[PropGroup("PROPGROUPID_DISPLAY", false)]
		DISPLAY,
		[PropGroup("CONSTRUCTION", true)]
		CONSTRUCTION,
		[PropGroup("PROPGROUPID_FLOORING", true)]
		FLOORING,
		[PropGroup("PROPGROUPID_FRAMING", true)]
		FRAMING,
		[PropGroup("CONCRETE", true)]
		CONCRETE,
		[PropGroup("FENCE", true)]
		FENCE,
		/// <summary>
		/// Key strings do not always follow member names: several drop the PROPGROUPID_ prefix, and
		/// CAVITY uses CAVITY_WALL.
		/// </summary>
		[PropGroup("CAVITY_WALL", true)]
		CAVITY,
		[PropGroup("BEAM_BLOCK", true)]
		BEAM_BLOCK,
		[PropGroup("FOOTINGS", true)]
		FOOTINGS,
		[PropGroup("PROPGROUPID_RAILING", true)]
		RAILING,
		[PropGroup("PROPGROUPID_VARIABLES", true)]
		VARIABLES,
		[PropGroup("PARAPET", true)]
		PARAPET,
	}

	/// <summary>
	/// Each member has an explicit value, so its integer stays fixed even if members are reordered.
	/// </summary>
	public enum PROP_TYPE {
		YESNO = 0,
		INTEGER = 1,
		DECIMAL = 2,
		MEASURE = 3,
		TEXT = 4,
		OPTION = 5,
		COLOR = 6,
		TEXTURE = 7,
		ALL_VARS = 8,
		MEASURE_W_OPT = 9,
		REF_WIN_BUTTON = 10,
		CUSTOM_ROOF_BUTTON = 11,
		GROUP_NAME = 12,
	}

	public enum FloorConstructionID {
		[SketchResID("NONE")]
		FLC_NONE = 0,
		[SketchResID("YES_FRAMED")]
		FLC_FRAMED = 1,
		[SketchResID("YES_CONCRETE")]
		FLC_CONCRETE = 2,
		[SketchResID("YES_CASTBEAM")]
		FLC_CASTBEAM = 3,
	}

	public enum FrameWallTrimmerStyleID {
		[SketchResID("SINGLE")]
		FWTS_SINGLE_TRIMMER = 0,
		[SketchResID("DOUBLE")]
		FWTS_DOUBLE_TRIMMER = 1,
		/// <summary>
		/// Count equals the number of named trimmer styles and is hidden from property grids.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		Count = 2
	}

	public enum FoundationSillID {
		[SketchResID("AUTO_FOUNDATION_SILL")]
		AUTO_SILL = 0,
		[SketchResID("ADD_FOUNDATION_SILL")]
		ADD_SILL = 1,
		[SketchResID("NO_FOUNDATION_SILL")]
		NO_SILL = 2,
		[System.ComponentModel.Browsable(false)]
		Count = 3
	}

	public enum FootingConstructionID {
		/// <summary>
		/// FC_IRREGULAR is -1 and hidden from property grids, so it is not offered there as a
		/// choice but a FootingConstructionID can still hold it.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[SketchResID("XC_CM_MULT")]
		FC_IRREGULAR = -1,
		[SketchResID("NONE")]
		FC_NONE = 0,
		[SketchResID("SKPROP_YESNO_YES")]
		FC_CONCRETE = 1,
	}

	/// <summary>
	/// NONE is -1, the named spacings run 0 through 9 in declaration order, and FRMC_CUSTOM jumps
	/// to 100.
	/// </summary>
	public enum FramingCenterID {
		[SketchResID("NONE")]
		FRMC_NONE = -1,
		[SketchResID("FFC_TWELVE")]
		FRMC_TWELVE = 0,
		[SketchResID("FFC_SIXTEEN")]
		FRMC_SIXTEEN = 1,
		[SketchResID("FFC_NINETEEN_TWO")]
		FRMC_NINETEEN_TWO = 2,
		[SketchResID("FFC_TWENTIFOUR")]
		FRMC_TWENTIFOUR = 3,
		[SketchResID("FFC_THIRTY_SIX")]
		FRMC_THIRTY_SIX = 4,
		[SketchResID("FFC_FOURTY_EIGHT")]
		FRMC_FOURTY_EIGHT = 5,
		[SketchResID("FFC_FOUR")]
		FRMC_FOUR = 6,
		[SketchResID("FFC_SIX")]
		FRMC_SIX = 7,
		[SketchResID("FFC_EIGHT")]
		FRMC_EIGHT = 8,
		[SketchResID("FFC_TEN")]
		FRMC_TEN = 9,
		[SketchResID("FFC_CUSTOM")]
		FRMC_CUSTOM = 100,
		/// <summary>
		/// Count is 101, one above FRMC_CUSTOM, so it marks the top of the numeric range rather
		/// than counting the named members.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		Count = 101
	};

	/// <summary>
	/// NONE is -1 and the seven named beam spacings run 0 through 6, so Count = 7 equals the number
	/// of named spacings, leaving out NONE.
	/// </summary>
	public enum FramingCenterBeamID {
		[SketchResID("NONE")]
		FRMBC_NONE = -1,
		[SketchResID("FBC_EIGHT")]
		FRMBC_EIGHT = 0,
		[SketchResID("FBC_TEN")]
		FRMBC_TEN = 1,
		[SketchResID("FBC_TWELVE")]
		FRMBC_TWELVE = 2,
		[SketchResID("FBC_FOURTEEN")]
		FRMBC_FOURTEEN = 3,
		[SketchResID("FBC_SIXTEEN")]
		FRMBC_SIXTEEN = 4,
		[SketchResID("FBC_EIGHTEEN")]
		FRMBC_EIGHTEEN = 5,
		[SketchResID("FBC_TWENTY")]
		FRMBC_TWENTY = 6,
		[System.ComponentModel.Browsable(false)]
		Count = 7
	};
}
