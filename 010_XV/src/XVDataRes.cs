#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using Ixrerio.Interface.ITables;
using XV;
using Ixrerio.Busi;
using Ixrerio.Data.SystemDoc;

#endregion

namespace XV
{
	#region Documentation
	/// <summary>
	///	This data object is the root data object for all data related to
	///	residential Xpert estimates.
	///
	///	Interaction rules for residential Xpert estimates:
	///
	///	1.	Some, but not all, residential Xpert estimates have wall-to-wall
	///		profiles.	When they do, they include one room object of type
	///		Room.Type.WALL_TO_WALL.
	///
	///	2.	A room cannot have an unknown IHValue.
	///
	///	3.	Wall to wall rooms cannot have an unknown quality.
	///
	///	4.	Wall to wall rooms are all given the same quality (including old
	///		ones).	If one is changed, all are changed. We saw cases of bad
	///		print formatting that was caused by inconsistent wall to wall
	///		quality.
	///
	///	5.	Wall to wall quality is used to default actual room sizes (see 2).
	///		
	///	6.	A residential Xpert estimate cannot have an unknown quality.
	///
	///	7.	A residential Xpert estimate cannot have an unknown purpose.
	///		
	///	8.	If a single story residential Xpert estimate has a first floor
	///		square footage which is different from its overall square footage,
	///		then the two sizes must be made to agree. This is to avoid a
	///		problem which occurred in P32Q20.2, but it
	///		also helps guarantee correct impact calculations.
	///
	///	9.	The sum of the square footage of all living areas must not be
	///		greater than the square footage of the estimate. If it is, then
	///		the estimate must be invalidated.
	///
	///	10.	If for some reason the square footage of a residential Xpert
	///		estimate is invalidated, then it must be reapplied at the point
	///		at which the residential Xpert results are recalculated or at
	///		file-save time. If this were not done, then such estimates would
	///		always remain invalidated because all valuation functions ignore
	///		inputs after the user has edited the corresponding results.
	///		
	///	11.	When wall to wall profiles are used in further calculations that
	///		require them, they must be queried through an accessor function
	///		that substitutes a valid wall to wall quality if the reported
	///		value is NA.
	/// </summary>
	#endregion
	public partial class XVDataRes : XVData
	{

		#region Tag constants

		public const String TAG_AFFLUENCE_FACTOR = "AFFLUENCE_FACTOR";

		public const string FOUNDATION_TYPE_TAG_BASEMENT = "B";
		public const string FOUNDATION_TYPE_TAG_CONCRETE_SLAB = "CS";
		public const string FOUNDATION_TYPE_TAG_CRAWLSPACE = "CR";
		public const string FOUNDATION_TYPE_TAG_PIER = "P";
		public const string FOUNDATION_TYPE_TAG_ELEVATED_POST = "E";
		public const string FOUNDATION_TYPE_TAG_ELEVATED_POST_SWEEP_AWAY = "ES";
		public const string FOUNDATION_TYPE_TAG_PILE = "PIL";
		public const string FOUNDATION_TYPE_TAG_HALF_BASEMENT = "HB";
		public const String ROOM_FEATURE_COFFERED_CEILINGS = "TR";
		public const String ROOM_FEATURE_VAULTED_CEILINGS = "CH";
		public const String ROOM_FEATURE_2_STORY_CEILINGS = "2S";
		public const String ROOM_FEATURE_CROWN_MOLDINGS = "CWN";
		public const String ROOM_FEATURE_DECORATIVE_BEAMS = "DB";
		public const String BATH_FEATURE_JETTED_TUBS = "JTUB";
        public const String PROFILE_TAG_BI_LEVEL = "BI";
        public const string PROFILE_TAG_SPLIT_LEVEL = "SPLIT";

		internal const String TAG_HALF_STORY_FIN_PERCENT = "HALF_STORY_FIN_PERCENT";

		// The defaults applied flag represents the presence/absence of a set of default
		// options. With the creation of the MH Base Cost Residential type, there is
		// a need to split the option applications into two distinct categories - the first
		// being applicable to all the information, and the second being only applicable to
		// a sub-set of the information. To do this, the following tags have been created:

		internal const String TAG_STYLE_DEFAULTS_APPLIED = "STYLE_DEFAULTS_APPLIED";
		internal const String TAG_FOUNDATION_DEFAULTS_APPLIED = "FOUNDATION_DEFAULTS_APPLIED";
		internal const String TAG_BASEMENT_APPLIES = "BASEMENT_APPLIES";

		internal const String TAG_REAPPLY_STYLE_DEFAULTS = "REAPPLY_STYLE_DEFAULTS";
		internal const String TAG_REAPPLY_FOUNDATION_DEFAULTS = "REAPPLY_FOUNDATION_DEFAULTS";
		internal const String TAG_USERS_LAST_SELECTION_TO_REAPPLY_STYLE_DEFAULTS = "USERS_LAST_SELECTION_TO_REAPPLY_STYLE_DEFAULTS";
		internal const String TAG_USER_HAS_BEEN_PROMPTED_TO_REAPPLY_STYLE_DEFAULTS = "USER_HAS_BEEN_PROMPTED_TO_REAPPLY_STYLE_DEFAULTS";
		internal const String TAG_USERS_LAST_SELECTION_TO_REAPPLY_FOUNDATION_DEFAULTS = "USERS_LAST_SELECTION_TO_REAPPLY_FOUNDATION_DEFAULTS";
		internal const String TAG_USER_HAS_BEEN_PROMPTED_TO_REAPPLY_FOUNDATION_DEFAULTS = "USER_HAS_BEEN_PROMPTED_TO_REAPPLY_FOUNDATION_DEFAULTS";

		/// <summary>
		/// These count tags are persisted in saved estimates. Changing a value orphans counts that
		/// are already stored.
		/// </summary>
		internal const String TAG_RES_NUM_CROWN_MOLDING = "CQP_CM";
		internal const String TAG_RES_NUM_EXPOSED_BEAMS = "CQP_EB";
		internal const String TAG_NUM_JETTED_TUBS = "CQP_JT";
		internal const String TAG_NUM_VAULTED_CEILINGS = "CQP_VC";
		internal const String TAG_NUM_COFFERED_CEILINGS = "CQP_CC";
		internal const String TAG_NUM_TWO_STORY_CEILINGS = "CQP_2SC";

		/// <summary>
		/// Each condo inclusion flag is saved under its own short tag, and these tags are read only
		/// for condo bare-walls-in estimates.
		/// </summary>
		internal const String TAG_CONDO_INCLUDES_APPLIANCES = "CDQ_A";
		internal const String TAG_CONDO_INCLUDES_CABINETS_AND_COUNTERTOPS = "CDQ_CCT";
		internal const String TAG_CONDO_INCLUDES_EXTERIOR_DOORS = "CDQ_ED";
		internal const String TAG_CONDO_INCLUDES_ELECTRICAL_ROUGH_IN = "CDQ_ER";
		internal const String TAG_CONDO_INCLUDES_GARAGE_FINISHES = "CDQ_GF";
		internal const String TAG_CONDO_INCLUDES_HEATING_ROUGH_IN = "CDQ_HR";
		internal const String TAG_CONDO_INCLUDES_INTERIOR_DOORS_AND_MOLDING = "CDQ_ID_IT";
		internal const String TAG_CONDO_INCLUDES_INTERIOR_WALL_MATERIALS = "CDQ_IWM";
		internal const String TAG_CONDO_INCLUDES_LIGHT_FIXTURES = "CDQ_LF";
		internal const String TAG_CONDO_INCLUDES_OTHER_ATTACHED_STRUCTURES = "CDQ_OAS";
		internal const String TAG_CONDO_INCLUDES_PLUMBING_FIXTURES = "CDQ_PF";
		internal const String TAG_CONDO_INCLUDES_PLUMBING_ROUGH_IN = "CDQ_PR";
		internal const String TAG_CONDO_INCLUDES_WINDOWS = "CDQ_W";

		/// <summary>
		/// This is kept as a string so it can be written like the other tag values. "0" means no
		/// living space above.
		/// </summary>
		internal const String DEFAULT_LIVING_SPACE_ABOVE_PERCENT = "0";

		internal const String TAG_DEFAULT_WINDOWS_MATERIAL = "DEFAULT_WINDOWS_MATERIAL";
		internal const String TAG_QUALITY_WIZARD_KITCHEN_COUNTERTOP_MATERIAL = "QUALITY_WIZARD_KITCHEN_COUNTERTOP_MATERIAL";

		public const String TAG_PROMPT_FOR_POOL_LANAI_MISMATCH = "PROMPT_FOR_POOL_LANAI_MISMATCH";

		#endregion

		#region Data
		// This is the average affluence factor across all PLdown/downs in the
		// residential estimate.

		public const int HISTORIC_HOME_YEAR_BUILT_CUTOFF = 1920;

		private double _affluenceFactor = 0;

		/// <summary>
		/// This field is static but reallocated by every constructor, so all instances share the
		/// array most recently created.
		/// </summary>
		private static string[] _roomTypeInfo;

		// Calculated or indirectly read results and points contributions
		//
		private float _totalQualityPoints = 0;
		private int _sfQualityPoints = 0;
		private int _foundationShapeQualityPoints = 0;
		private int _profileQualityPoints = 0;
		private int _roofingQualityPoints = 0;
		private int _exteriorWallFinishQualityPoints = 0;
		private int _floorCoveringQualityPoints = 0;
		private int _countertopQualityPoints = 0;
		private int _averageCeilingHeightQualityPoints = 0;
		private int _masonryFireplaceQualityPoints = 0;
		private int _zeroClearanceFireplaceQualityPoints = 0;
		private int _builtInBookcaseQualityPoints = 0;
		private int _walkInClosetQualityPoints = 0;
		private int _ornateStaircaseQualityPoints = 0;
		private int _centralVacuumSystemQualityPoints = 0;
		private float _crownMoldingQualityPoints = 0;
		private float _exposedBeamQualityPoints = 0;
		private float _eightFootDoorQualityPoints = 0;
		private float _archTopDoorQualityPoints = 0;
		private float _transomWindowQualityPoints = 0;
		private float _resJettedTubQualityPoints = 0;

		// This is a special case for quality.

		private int _valuationWalkInClosetCount = 0;

		// very internal debugging value, used to see exactly what was used to
		// calculate the quality rating shown on the inputs tab
		//
		private Boolean _logCalcResults = false;

		private XVDataResCalc _dataCalc = null;
        private Boolean _styleDefaultsApplied = false;
		private Boolean _foundationDefaultsApplied = false;
		
		private Boolean _nonFoundationDefaultsApplied = false;
		private Boolean _reapplyStyleDefaults = false;
		private Boolean _reapplyFoundationDefaults = false;
		private Boolean _reapplyNonFoundationDefaults = false;
		private Boolean _usersLastSelectionToReapplyStyleDefaults = false;
		private Boolean _usersLastSelectionToReapplyFoundationDefaults = false;
		private Boolean _usersLastSelectionToReapplyNonFoundationDefaults = false;
		private Boolean _userHasBeenPromptedToReapplyStyleDefaults = false;
		private Boolean _userHasBeenPromptedToReapplyFoundationDefaults = false;
		private Boolean _userHasBeenPromptedToReapplyNonFoundationDefaults = false;
		private Boolean _profileEdited = false;
		private int _percentHalfStoryFinished = 0;

		// We need this to know whether we are calculating the room sizes, and the
		// set for LotSF has not yet been called
		//
		private Boolean _SFKnown = false;

		// WARNING: While the functions we are using to fetch the data out of
		// the data below create new objects, they only use the raw memory to do so.
		// So the data that actually underlies these block arrays should
		// never be changed, it is a read-only field, the new/or set functions are
		// not require for read.
		private IHBlockArray _pInputDataBlocks;
		private RoomInputData _cachedRoomInputData;

		// Keep track of which of the room categories for interior room data
		// have been edited, as a whole, so that if you pick a different style/
		// profile etc, that you only lose the room estimates that have
		// already been edited through the main inputs tab.
		//
		private BitArray _roomTypesEdited = new BitArray(64);

		// Keep track of which of the room categories for exterior data
		// have been education, as whole, so like the above we don't
		// reapply them if we switch styles etc.
		//
		private Boolean[] _questionSectionsEdited;
		// END Question Block Specific Data

		// Since Res Xpert did not used to separate lanai categories, the chance
		// for duplication is amazingly high, there are now two categories, one
		// for the Exterior Finishes / Features, and one for the Scren Porch
		// Features/Quality, which was created with the birth of the new Patio/Porch 
		// estimator
		//
		// In order to facilitate this change, we maintain a list of which changes
		// have been edited, as a whole, so that if you pick a different style/
		// profile etc, that you only lose the room estimates that have
		// already been edited through the main inputs tab.
		//

		private int[,] _roomSizeSequenceNumbers;

		// To implement family rooms, we break apart the logic of family/great room
		// to the infrastructure of the Res Xpert Interior Rooms / Room Sizes type
		// questions, which made adding the new room very painless.  However, to
		// to specify default room sizes, we need to maintain a separate count for
		// the sizes of this room
		//
		private readonly int[] _familyRoomSizeSequenceNumbers;

		//===============================================
		// Section information initializations
		//===============================================
		public String[] xvDataQuestSectUIResNames = new String[]{	XVRS.WALL_MATERIALS,
																		XVRS.WALL_FINISH,
																		XVRS.CEILING_FINISH,
																		XVRS.FLOOR_COVERING,
																		XVRS.ROOM_FEATURES,
																		XVRS.KITCHEN_APPLIANCES,
																		XVRS.BATH_FIXTURES___FEATURES,
																		XVRS.COUNTER_VANITY_TOPS,
																		XVRS.CABINET_VANITY_FEATURES,
																		//	Exterior Section Grouping Names
																		XVRS.EXTERIOR_WALL_FINISH,
																		XVRS.ROOF_COVERING,
																		XVRS.EXTERIOR_FEATURES,
																		//	Interior Section Grouping Names
																		XVRS.HEATING,
																		XVRS.HOME_SPECIALTY_SYSTEMS,
																		//	Attached Structures Grouping Names
																		XVRS.ATTACHED_STRUCTURE_WALL_MATERIALS,
																		XVRS.ATTACHED_STRUCTURE_INTERIOR_WALL_FINISH,
																		XVRS.ATTACHED_STRUCUTRE_CEILING_FINISH,
																		XVRS.ATTACHED_STRUCTURE_FLOOR_COVERING,
																		XVRS.ATTACHED_STRUT_EXT_WALL_FINISH,
																		XVRS.ATTACHED_STRUCT_ROOF_COVER,                                      	
																		//	Detached Structures Grouping Names
																		XVRS.DETACHED_STRUCTURES,
																		//	Additional Features Grouping Names
																		XVRS.ADDITIONAL_FEATURES,
																		//	Deck Grouping Names
																		XVRS.DECK_CEILING_FINISH,
																		XVRS.DECK_EXT_WALL_FINISH,
																		XVRS.DECK_FLOOR_COVERING,
																		XVRS.DECK_INT_WALL_FINISH,
																		XVRS.DECK_ROOF_COVER,
																		XVRS.DECK_FEATURES,
																		XVRS.DECK_WALL_MATERIALS,
																		// Garage Grouping Names.
																		XVRS.GARAGE_CEILING_FINISH,
																		XVRS.GARAGE_EXT_WALL_FINISH,
																		XVRS.GARAGE_FLOOR_COVER,
																		XVRS.GARAGE_INT_WALL_FINISH,
																		XVRS.GARAGE_ROOF_COVER,
																		XVRS.GARAGE_WALL_MATERIALS,
																		//Porch Grouping Names.																											
																		XVRS.PORCH_CEILING_FINISH,
																		XVRS.PORCH_EXT_WALL_FINISH,
																		XVRS.PORCH_FLOOR_COVER,
																		XVRS.PORCH_INT_WALL_FINISH,
																		XVRS.PORCH_ROOF_COVER,
																		XVRS.PORCH_WALL_MATERIALS,
																		//	Carport Grouping Names
																		XVRS.CARPORT_CEILING_FINISH,
																		XVRS.CARPORT_EXT_WALL_FINISH,
																		XVRS.CARPORT_FLOOR_COVER,
																		XVRS.CARPORT_INT_WALL_FINISH,
																		XVRS.CARPORT_ROOF_COVER,
																		XVRS.CARPORT_WALL_MATERIALS,
																		XVRS.INTERIOR_FEATURES,
																		XVRS.AIR_CONDITIONING,
																		//	Fireplace Grouping Names
																		XVRS.FIREPLACES,
																		//	SunRoom Grouping Names
																		XVRS.SUNROOM_CEILING_FINISH,
																		XVRS.SUNROOM_EXT_WALL_FINISH,
																		XVRS.SUNROOM_FLOOR_COVER,
																		XVRS.SUNROOM_INT_WALL_FINISH,
																		XVRS.SUNROOM_ROOF_COVER,
																		XVRS.SUNROOM_WALL_MATERIALS,
																		//	Green House Grouping Names
																		XVRS.GREENHOUSE_CEILING_FINISH,
																		XVRS.GREENHOUSE_EXT_WALL_FINISH,
																		XVRS.GREENHOUSE_FLOOR_COVER,
																		XVRS.GREENHOUSE_INT_WALL_MATERIAL,
																		XVRS.GREENHOUSE_ROOF_COVER,
																		XVRS.GREENHOUSE_WALL_MATERIALS,
        																//FireplaceOptions
        																XVRS.ADDITIONAL_FIREPLACE_OPTIONS,
																		//Foundation subsection names.
																		XVRS.FOUNDATION_CONSTRUCTION,
																		XVRS.FOUNDATION_MATERAILS,
																		XVRS.FOUNDATION_OPTIONS,
																		XVRS.FOUNDATION_SHAPE,
																		XVRS.FOUNDATION_SLOPE,
																		XVRS.ROOF_FEATURES,
																		XVRS.ROOF_TYPE,
																		XVRS.INTERIOR_OPTIONS,
																		XVRS.PURPOSE,
																		XVRS.PROFILE_CAPS,
																		XVRS.STRUCTURE_STYLE,
																		XVRS.QUALITY,
																		XVRS.EXTERIOR_DOORS,
																		XVRS.POOLS_AND_SPAS,
																		XVRS.LIGHTING,
																		XVRS.STAIRCASES_AND_CONVEYANCES,
																		XVRS.ELECTRICAL_FEATURES,
																		XVRS.SITE_ACCESS,
																		XVRS.CARPORT_STORAGE_SPACE,
																		XVRS.HANDICAP_ACCESS,
																		XVRS.WINDOW_TYPE,
																		XVRS.WINDOW_MATERIAL,
																		XVRS.WINDOW_SIZE,
																		XVRS.WINDOW_FEATURES,
																		XVRS.SPORTS_COURT_ROOM_FEATURES,
                                                                        XVRS.EXTERIOR_WALL_TYPE,
                                                                        XVRS.POOL_MATERIAL,
                                                                        // Historic Homes
                                                                        XVRS.HISTORIC_HOMES,
                                                                        XVRS.ALTERNATIVE_ENERGY,
                                                                        // Roof Structure
                                                                        XVRS.ROOF_STRUCTURE,
                                                                        // Outdoor Kitchen
                                                                        XVRS.OUTDOOR_COUNTERTOP_MATERIAL,
                                                                        XVRS.OUTDOOR_APPLIANCES,
                                                                        XVRS.OUTDOOR_FLOOR_COVERING,
                                                                        XVRS.LANAI_QUALITY,
                                                                        XVRS.ATTACHED_EXT_WALL_TYPE};

    	private PropertyConfigurationCalculator _pcc = new PropertyConfigurationCalculator();

		public XVDataRes(EstData estData2, Boolean isCondoBareWallsIn)
			: this(estData2, isCondoBareWallsIn, false)
		{
		}

		/// <summary>
		/// 	Manufactured Base Cost homes inherit from XVDataRes because there is going to be some
		/// 	data re-use.
		/// </summary>
		/// <param name="estData2">The estimation parent object.</param>
		/// <param name="isCondoBareWallsIn">Whether or not the object is a condo bare walls i
		/// 	nterior or not.</param>
		/// <param name="temporary">When true, the rooms are not opened.</param>
		public XVDataRes(EstData estData2, Boolean isCondoBareWallsIn, Boolean temporary)
			: base(estData2, "RESIDENTIAL")
		{
			// all local data allocated above in member definitions
			// all local data defaults set by default constructors
			//
			IsResidential = !isCondoBareWallsIn;
			IsCommercial = false;
			IsAgricultural = false;
			IsCondoBWI = isCondoBareWallsIn;
			IsCondoAB = false;
			IsManHome = false;

			// These sizes must agree with room-type indexing elsewhere: 33 room types, each with
			// 16 size sequence slots. The family room gets its own 16 slots because it is handled
			// through the interior-room questions rather than as a separate room type.
			_roomTypeInfo = new string[33];
			// There is one edited flag per entry in xvDataQuestSectUIResNames, so adding or
			// removing a section name changes this length and the meaning of each index. Section
			// tags are matched by index when saved data is read.
			_questionSectionsEdited = new Boolean[xvDataQuestSectUIResNames.Length];
			_roomSizeSequenceNumbers = new int[33, 16];
			_familyRoomSizeSequenceNumbers = new int[16];

			// The default is actually stored in the tables, but we just want to
			// replicate it here as a default in order to hard-code a few things.
			//
			_basementQuality = "U";

			// This allocates the array a second time with the same length, which again leaves
			// every section unedited.
			_questionSectionsEdited = new Boolean[xvDataQuestSectUIResNames.Length];

			// A temporary instance skips opening rooms. Question arrays and the loaded-input tree
			// are still allocated, so later code can rely on them in both cases.
			if (!temporary)
			{
				OpenXVRooms();
			}

			// This runs after the rooms are opened, so anything it sizes from room data sees the
			// opened rooms.
			AllocateQuestionArrays();
            _loadedInputData = new ABSymbolTree3Doc();
		}

		public override bool IsAllowedGrpType(int grpType)
		{
			// Pools are unused in residential estimates.

			switch ((GroupingType)grpType)
			{
				case GroupingType.Unknown:
                case GroupingType.POOL:
                case GroupingType.POOL_EXIST:
                case GroupingType.SPA:
                case GroupingType.SPA_EXIST:
					return false;
				default:
					return true;
			}
		}

		///	<summary>
		///	Reads data from the EstData object. This is a utility
		/// routine called by the Read() method.
		///
		///	When defaults are different between SV and PV, this function
		///	needs to use PVDefaults and SVDefaults to get the appropriate
		///	defaults.
		///
		///	</summary>
		public override Boolean ReadFromEstData()
		{
			// EstData is cast straight to ProjectDoc, so an estimate whose parent is any other
			// type throws here.
			ABSymbolTree3Doc xpertVars = ((ProjectDoc)EstData).Info.XpertVars;
			ABPairSet filter = GetStandardFilter();

			// The base class reads first, and a false result stops the load before any residential
			// field is touched. On that path every field keeps its constructor value.
			if (!base.ReadFromEstData())
				return false;

			XVData.ReadDouble(xpertVars, filter, XVDataRes.TAG_AFFLUENCE_FACTOR,
			                  ref _affluenceFactor);
			XVData.ReadInt(xpertVars, filter, TAG_HALF_STORY_FIN_PERCENT,
			               ref _percentHalfStoryFinished);

			// This residential estimate is considered to be set to defaults
			// if both STYLE_DEFAULTS_APPLIED and FOUNDATION_DEFAULTS_APPLIED
			// are both true
			//
			Boolean defaultsApplied = false;
			// The combined defaults flag is applied through PutDefaultsApplied with false. The
			// style, foundation and non-foundation flags read next then overwrite their own fields
			// directly.
			XVData.ReadBool(xpertVars, filter, TAG_DEFAULTS_APPLIED, ref defaultsApplied);
			PutDefaultsApplied(defaultsApplied, false);

			XVData.ReadBool(xpertVars, filter, TAG_STYLE_DEFAULTS_APPLIED,
			                ref _styleDefaultsApplied);
			XVData.ReadBool(xpertVars, filter, TAG_FOUNDATION_DEFAULTS_APPLIED,
			                ref _foundationDefaultsApplied);
			XVData.ReadBool(xpertVars, filter, TAG_NON_FOUNDATION_DEFAULTS_APPLIED,
				ref _nonFoundationDefaultsApplied);
            // SNAP-60124 && SNAP-60792 - Default(s) were being applied incorrectly
            // when the Year Built is declared as un - known, the only rule
            // that should be applied to the style is that of a Switch to a
            // manufctured home  -- we need to pass false into the second parameter
            // so the default behavior can be avoided.
            int yearBuilt = 0;
            // Year built goes through PutYearBuilt with false, not straight into a field, so the
            // setter's default-applying behaviour is skipped while loading. If the tag is absent,
            // 0 is passed.
            XVData.ReadInt(xpertVars, filter, TAG_YEAR_BUILT, ref yearBuilt);
            PutYearBuilt(yearBuilt, false);

            XVData.ReadBool(xpertVars, filter, TAG_SF_KNOWN, ref _SFKnown);

			int userSqFt = 0;
			XVData.ReadInt(xpertVars, filter, TAG_USER_TOTAL_SF, ref userSqFt);
			// Loading passes false for the same reason as year built: stored square footage is
			// restored without the setter's follow-on work. A missing tag passes 0.
			PutUserDefinedTotalSF(userSqFt, false);

			// Basement quality is read twice. First it goes through PutBasementQuality with false
			// as the second argument, and then it is written straight into _basementQuality. When
			// the tag is present, the direct read decides the final field value whatever the
			// setter stored.
			string basementQuality = string.Empty;
			ReadString(xpertVars, filter, TAG_BASEMENT_QUALITY, ref basementQuality);
			PutBasementQuality(basementQuality, false); 
			ReadString(xpertVars, filter, TAG_BASEMENT_QUALITY,
			                   ref _basementQuality);
			String editedVarsStr = String.Empty;
			ReadString(xpertVars, filter, TAG_EDITED_VARS, ref editedVarsStr);
			StructVarsEdited = StructVars.TagListToBitFlags(editedVarsStr);

			ReadString(xpertVars, filter, TAG_DEFAULT_WINDOWS_MATERIAL,
			                   ref _defaultWindowsMaterial);
			ReadString(xpertVars, filter, TAG_QUALITY_WIZARD_KITCHEN_COUNTERTOP_MATERIAL,
							   ref _qualityWizardKitchenCountertopMaterial);

			// read the edited questions tags, and those that have been edited,
			// mark them as edited.
			//
			ReadString(xpertVars, filter, TAG_EDITED_SECTIONS, ref editedVarsStr);
			// A missing or empty edited-sections tag leaves every section unedited. The
			// per-section flags are never cleared here, so they keep whatever the constructor
			// allocated.
			if (!String.IsNullOrEmpty(editedVarsStr))
			{
				String[] editedSectionTagsRead = editedVarsStr.Split(',');
				// Each known section tag is compared with every saved tag. Tags that match no
				// section are ignored, and a tag saved twice just sets the same flag again.
				for (int sectionIter = 0; sectionIter < xvDataQuestSectUIResNames.Length; sectionIter++)
				{
					for (int tagIter = 0; tagIter < editedSectionTagsRead.Length; tagIter++)
					{
						if (GetQuestionSectionTag(sectionIter) == editedSectionTagsRead[tagIter])
						{
							_questionSectionsEdited[sectionIter] = true;
						}
					}
				}
			}

			// editedVarsStr still holds the sections list from the previous read. If ReadString
			// leaves the ref value unchanged when the tag is absent, those section tags would be
			// parsed as room tags.
			ReadString(xpertVars, filter, TAG_EDITED_ROOMS, ref editedVarsStr);
			Boolean isFamilyRoomEdited = false;
			// The saved room list may start with the family-room marker, followed by a comma,
			// ahead of the normal tags. The marker is removed here before parsing, because the
			// room-type tag list has no entry for it.
			int extraCommaPos = editedVarsStr.IndexOf(',');
			if (extraCommaPos >= 0)
			{
				// There is extra data at the beginning of the tag list.
				//
				String beginStr = editedVarsStr.Substring(0, extraCommaPos);
				// Only an exact match on the first token counts as the marker. Any other first
				// token is left in the string and parsed as an ordinary room tag.
				if (beginStr == FAKE_GRP_TYPE_FAMILY_TAG)
				{
					editedVarsStr = editedVarsStr.Substring(extraCommaPos + 1);
					isFamilyRoomEdited = true;
				}
			}
			_roomTypesEdited = XVData.RoomTypeIHValues.TagListToBitFlags(editedVarsStr);
			// TagListToBitFlags decides the array length, so index 34 is written only when the
			// list is longer than 34 entries. A shorter list drops the family-room flag instead of
			// throwing.
			if (_roomTypesEdited.Count > 34)
			{
				// Super hack here for adding or removing the Res room type - see the
				// declaration of RoomTypeIHValues for more information.
				//
				_roomTypesEdited[34] = isFamilyRoomEdited;
			}

			// Loaded for use in Residential - property configuraton calculations
			Double smooth = 0;
			XVData.ReadDouble(xpertVars, filter, TAG_SMOOTHING_FACTOR, ref smooth);
			LastSmoothingFactor = smooth;

			int page = 0;
			XVData.ReadInt(xpertVars, filter, TAG_CURRENT_PAGE, ref page);
			CurrentPage = page;

			XVData.ReadBool(xpertVars, filter, TAG_REAPPLY_STYLE_DEFAULTS, ref _reapplyStyleDefaults);
			XVData.ReadBool(xpertVars, filter, TAG_REAPPLY_FOUNDATION_DEFAULTS,
			                ref _reapplyFoundationDefaults);
			XVData.ReadBool(xpertVars, filter, TAG_REAPPLY_NON_FOUNDATION_DEFAULTS,
				ref _reapplyNonFoundationDefaults);
			XVData.ReadBool(xpertVars, filter,
			                TAG_USERS_LAST_SELECTION_TO_REAPPLY_STYLE_DEFAULTS,
			                ref _usersLastSelectionToReapplyStyleDefaults);
			XVData.ReadBool(xpertVars, filter,
			                TAG_USERS_LAST_SELECTION_TO_REAPPLY_FOUNDATION_DEFAULTS,
			                ref _usersLastSelectionToReapplyFoundationDefaults);
			XVData.ReadBool(xpertVars, filter,
				TAG_USERS_LAST_SELECTION_TO_REAPPLY_NON_FOUNDATION_DEFAULTS,
								ref _usersLastSelectionToReapplyNonFoundationDefaults);
			XVData.ReadBool(xpertVars, filter,
			                TAG_USER_HAS_BEEN_PROMPTED_TO_REAPPLY_STYLE_DEFAULTS,
			                ref _userHasBeenPromptedToReapplyStyleDefaults);
			XVData.ReadBool(xpertVars, filter,
			                TAG_USER_HAS_BEEN_PROMPTED_TO_REAPPLY_FOUNDATION_DEFAULTS,
			                ref _userHasBeenPromptedToReapplyFoundationDefaults);
			XVData.ReadBool(xpertVars, filter,
				TAG_USER_HAS_BEEN_PROMPTED_TO_REAPPLY_NON_FOUNDATION_DEFAULTS,
				ref _userHasBeenPromptedToReapplyNonFoundationDefaults);
			XVData.ReadInt(xpertVars, filter, XVDataRes.TAG_RES_NUM_CROWN_MOLDING,
			               ref _numCrownMolding);
			XVData.ReadInt(xpertVars, filter, XVDataRes.TAG_RES_NUM_EXPOSED_BEAMS,
			               ref _numExposedBeams);
			XVData.ReadInt(xpertVars, filter, XVDataRes.TAG_NUM_JETTED_TUBS,
			               ref _numJettedTubs);
			XVData.ReadInt(xpertVars, filter, XVDataRes.TAG_NUM_COFFERED_CEILINGS,
			               ref _numCofferedCeilings);
			XVData.ReadInt(xpertVars, filter, XVDataRes.TAG_NUM_VAULTED_CEILINGS,
			               ref _numVaultedCeilings);
			XVData.ReadInt(xpertVars, filter, XVDataRes.TAG_NUM_TWO_STORY_CEILINGS,
			               ref _numTwoStoryCeilings);

			// The condo inclusion flags are read only for condo bare-walls-in estimates. For other
			// estimates they keep their field initialisers: some start true, and the ones declared
			// without a value start false.
			if (IsCondoBWI)
			{
				XVData.ReadBool(xpertVars, filter, XVDataRes.TAG_CONDO_INCLUDES_APPLIANCES,
				                ref _condoIncludesAppliances);
				XVData.ReadBool(xpertVars, filter,
				                XVDataRes.TAG_CONDO_INCLUDES_CABINETS_AND_COUNTERTOPS,
				                ref _condoIncludesCabinetsAndCountertops);
				XVData.ReadBool(xpertVars, filter,
				                XVDataRes.TAG_CONDO_INCLUDES_EXTERIOR_DOORS,
				                ref _condoIncludesExteriorDoors);
				XVData.ReadBool(xpertVars, filter,
				                XVDataRes.TAG_CONDO_INCLUDES_ELECTRICAL_ROUGH_IN,
				                ref _condoIncludesElectricalRoughIn);
				XVData.ReadBool(xpertVars, filter,
				                XVDataRes.TAG_CONDO_INCLUDES_GARAGE_FINISHES,
				                ref _condoIncludesGarageFinishes);
				XVData.ReadBool(xpertVars, filter,
				                XVDataRes.TAG_CONDO_INCLUDES_HEATING_ROUGH_IN,
				                ref _condoIncludesHeatingRoughIn);
				XVData.ReadBool(xpertVars, filter,
				                XVDataRes.TAG_CONDO_INCLUDES_INTERIOR_DOORS_AND_MOLDING,
				                ref _condoIncludesInteriorDoorsAndMolding);
				XVData.ReadBool(xpertVars, filter,
				                XVDataRes.TAG_CONDO_INCLUDES_INTERIOR_WALL_MATERIALS,
				                ref _condoIncludesInteriorWallMaterials);
				XVData.ReadBool(xpertVars, filter,
				                XVDataRes.TAG_CONDO_INCLUDES_LIGHT_FIXTURES,
				                ref _condoIncludesLightFixtures);
				XVData.ReadBool(xpertVars, filter,
				                XVDataRes.TAG_CONDO_INCLUDES_OTHER_ATTACHED_STRUCTURES,
				                ref _condoIncludesOtherAttachedStructures);
				XVData.ReadBool(xpertVars, filter,
				                XVDataRes.TAG_CONDO_INCLUDES_PLUMBING_FIXTURES,
				                ref _condoIncludesPlumbingFixtures);
				XVData.ReadBool(xpertVars, filter,
				                XVDataRes.TAG_CONDO_INCLUDES_PLUMBING_ROUGH_IN,
				                ref _condoIncludesPlumbingRoughIn);
				XVData.ReadBool(xpertVars, filter,
				                XVDataRes.TAG_CONDO_INCLUDES_WINDOWS,
				                ref _condoIncludesWindows);
			}

			// This is read for every estimate type, outside the condo block.
			XVData.ReadBool(xpertVars, filter, TAG_PROMPT_FOR_POOL_LANAI_MISMATCH, ref _promptForPoolLanaiMismatch);

			return true;
		}

		private bool _promptForPoolLanaiMismatch;

		private Boolean _condoIncludesExteriorDoors;
		private Boolean _condoIncludesElectricalRoughIn;
		private Boolean _condoIncludesHeatingRoughIn;
		private Boolean _condoIncludesOtherAttachedStructures;
		private Boolean _condoIncludesPlumbingRoughIn;

		// More grungy stuff for ReadFromEstData
		//
		private Core.Sys.ABSymbolTree3Doc _loadedInputData;

		private int _numCrownMolding;
		private int _numExposedBeams;
		private int _numJettedTubs;
		private int _numCofferedCeilings;
		private int _numVaultedCeilings;
		private int _numTwoStoryCeilings;

		/// <summary>
		/// A value of -1 marks a loaded value that has not been captured yet, as distinct from a
		/// real zero.
		/// </summary>
		private int _loadedPercentBasementFinished = -1;

		private int _loadedYearBuilt = -1;
		private int _loadedSquareFootage = -1;

		private String _structQuality = "";
		private String _structPurpose = "";
		private String _qualityWizardKitchenCountertopMaterial;

		private String _loadedBasementQuality = "";
		private String _loadedStyle = "";
		private String _loadedShape = "";
		private String _loadedProfile = "";
		private String _loadedQuality = "";
		private String _loadedSlope = "";
		private String _loadedUsage = "";

		private Boolean _condoIncludesAppliances = true;
		private Boolean _condoIncludesCabinetsAndCountertops = true;
		private Boolean _condoIncludesGarageFinishes = true;
		private Boolean _condoIncludesInteriorDoorsAndMolding = true;
		private Boolean _condoIncludesInteriorWallMaterials = true;
		private Boolean _condoIncludesLightFixtures = true;
		private Boolean _condoIncludesPlumbingFixtures = true;
		private Boolean _condoIncludesWindows = true;

		private String _defaultWindowsMaterial = "";

		/// <summary>
		/// Each room type has four increasing default sizes, smallest to largest. For example, a
		/// bedroom runs 50, 110, 175, 224. Living/dining and sunroom share the same four values.
		/// </summary>
		private KeyValuePair<String, XVRoomSizes>[] _defaultRoomSizes = new[]
		{
			new KeyValuePair<String, XVRoomSizes>(XVRS.LIVING_DINING, new XVData.XVRoomSizes(new RoomSizeDef(165), new RoomSizeDef(240), new RoomSizeDef(300), new RoomSizeDef(352))),
			new KeyValuePair<String, XVRoomSizes>(XVRS.BEDROOM, new XVData.XVRoomSizes(new RoomSizeDef(50), new RoomSizeDef(110), new RoomSizeDef(175), new RoomSizeDef(224))),
			new KeyValuePair<String, XVRoomSizes>(XVRS.KITCHEN_NOOK, new XVData.XVRoomSizes(new RoomSizeDef(54), new RoomSizeDef(110), new RoomSizeDef(165), new RoomSizeDef(216))),
			new KeyValuePair<String, XVRoomSizes>(XVRS.BATH, new XVData.XVRoomSizes(new RoomSizeDef(25), new RoomSizeDef(40), new RoomSizeDef(80), new RoomSizeDef(120))),
			new KeyValuePair<String, XVRoomSizes>(XVRS.DECK, new XVData.XVRoomSizes(new RoomSizeDef(120), new RoomSizeDef(364), new RoomSizeDef(768), new RoomSizeDef(1200))),
			new KeyValuePair<String, XVRoomSizes>(XVRS.PORCH_PATIO, new XVData.XVRoomSizes(new RoomSizeDef(80), new RoomSizeDef(120), new RoomSizeDef(200), new RoomSizeDef(480))),
			new KeyValuePair<String, XVRoomSizes>(XVRS.LAUNDRY_UTILITY_PANTRY, new XVData.XVRoomSizes(new RoomSizeDef(35), new RoomSizeDef(85), new RoomSizeDef(135), new RoomSizeDef(180))),
			new KeyValuePair<String, XVRoomSizes>(XVRS.SUNROOM, new XVData.XVRoomSizes(new RoomSizeDef(165), new RoomSizeDef(240), new RoomSizeDef(300), new RoomSizeDef(352))),
			new KeyValuePair<String, XVRoomSizes>(XVRS.SCREENED_LANAI, new XVData.XVRoomSizes(new RoomSizeDef(288), new RoomSizeDef(480), new RoomSizeDef(720), new RoomSizeDef(912)))
		};

		#endregion

        #region Resi Constants

        public const string TAG_EXT_DOORS = "XDOR";
        public const string TAG_DOUBLE_EXT_DOORS = "DX8";
        public const string TAG_8_FT_DOUBLE_EXT_DOORS = "XD8";
        public const string TAG_8_FT_EXT_DOORS = "8X";
        public const string TAG_ARCHED_TOP_EXT_DOORS = "ARC";
        public const string TAG_DOUBLE_ARCHED_TOP_EXT_DOORS = "DARC";
        public const string TAG_DOUBLE_FRENCH_DOOR = "DFD";
        public const string TAG_SLIDING_PATIO_DOOR = "PAT";

        #endregion

    }
}
