/*
 * Answers report questions about an estimate by walking a chain of ABPair filters. The top-level
 * pair picks the valuation type, the second pair picks a section, and the current QuestionID picks
 * the getter whose result goes into _answer. Sections that need more context, such as a single
 * garage, read one more pair from the chain. Any path that ends in NotHandled is passed, with the
 * full chain, to a ProjAB built over the same EstData, so this class only needs to cover the
 * questions it treats differently. Dispatch also stores the chosen valuation type in valType,
 * which is kept on the instance between calls.
 */
using System.Collections.Generic;
using Ixrerio.Rpt.ProjAB;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Core.Data;
using Core.Rpt.Data;
namespace Ixrerio.Rpt.XVAB {
	public partial class XVAB : AnswerBase {
		/// <summary>
		/// Section codes and tags used as string keys into the estimate data. Some codes share a
		/// value: FOUNDATION_CONSTRUCTION_SECTION and FOUNDATION_SECTION are both "F",
		/// ROOF_COVERING_SECTION and ROOF_MATERIAL_SECTION are both "RC", and FIXTURES_SECTION and
		/// BATH_FIXTURES_FEATURES_SECTION are both "BF", so either name matches the same entries.
		/// </summary>
		const string QUALITY_SECTION = "Q";
		const string STYLE_SECTION = "S";
		const string PROFILE_SECTION = "P";
		const string PURPOSE_SECTION = "PU";
		const string FOUNDATION_SHAPE_SECTION = "SH";
		const string FOUNDATION_SLOPE_SECTION = "SL";
		const string FOUNDATION_TYPE = "FT";
		const string FOUNDATION_CONSTRUCTION_SECTION = "F";
		const string FOUNDATION_MATERIALS_SECTION = "FM";
		const string FOUNDATION_MATERIALS_SECTION_2 = "FM2";
		const string FOUNDATION_OPTIONS_SECTION = "FND";
		const string FOUNDATION_OPTION_FINISHED_BASEMENT = "FIN";
		const string FOUNDATION_OPTION_WALK_OUT = "WO";
		const string FOUNDATION_OPTION_AVERAGE_POST_HEIGHT = "APH";
		const string ROOF_COVERING_SECTION = "RC";
		const string ROOF_OPTIONS_SECTION = "ROF";
		const string ROOF_OPTION_NUM_DORMERS = "ND";
		const string INTERIOR_OPTIONS_SECTION = "IO";
		const string INTERIOR_OPTION_AVE_WALL_HEIGHT = "AWH";
		const string INTERIOR_WALL_MATERIAL_SECTION = "WM";
		const string INTERIOR_WALL_FINISHES_SECTION = "IWF";
		const string CEILING_FINISHES_SECTION = "CF";
		const string INTERIOR_ROOM_FEATURES_SECTION = "RF";
		const string SPORTS_COURT_FEATURES_SECTION = "SCRF";
		const string FLOOR_COVERING_SECTION = "FC";
		const string FLOOR_COVERING_SECTION_2 = "FC2";
		const string HOME_SPECIALITY_SYSTEMS_SECTION = "HS";
		const string FIRE_PLACE_SECTION = "FP";
		const string HEATING_COOLING_SECTION = "HC";
		const string DECK_FLOORING_SECTION = "DFC";
		const string PATIO_FLOORING_SECTION = "PFC";
		const string DETACHED_STRUCTURES_SECTION = "DS";
		const string FIXTURES_SECTION = "BF";
		const string COUNTERS_SECTION = "CVT";
		const string DECK_ROOM_FEATURES_SECTION = "DRF";
		const string EXTERIOR_FEATURES_SECTION = "EF";
		const string EXTERIOR_DOORS_AND_WINDOWS_SECTION = "EDW";
		const string INTERIOR_FEATURES_SECTION = "IF";
		const string LIGHTING_SECTION = "LT";
		const string STAIRCASES_AND_CONVEYANCES_SECTION = "STR";
		const string ADDITIONAL_FEATURES_SECTION = "AF";
		const string POOLS_AND_SPAS_SECTION = "POL";
		const string CABINETS_VANITY_FEATURES_SECTION = "CVF";
		const string KITCHEN_APPLIANCES_SECTION = "KA";
		const string BATH_FIXTURES_FEATURES_SECTION = "BF";
		const string BUILT_IN_BENCHES_TAG = "BIB";
		const string BASEMENT_QUALITY = "BASEMENT_QUALITY";
		const string BASEMENT_ROOM = "BELOW_GRADE";
		const string USER_TOTAL_SF = "USER_TOTAL_SF";
		const string SF_KNOWN = "SF_KNOWN";
		const string ROOM_QUALITY = "ROOM_QUALITY";
		const string ROOM_COVERED = "COVERED";
		const string ROOM_ENCLOSED = "ENCLOSED";
		const string DECK_SHAPE = "DECK_SHAPE";
		const string DECK_HEIGHT = "DECK_HEIGHT";
		const string DECK_LEVELS = "DECK_LEVELS";
		const string SEQUENCE_NUM = "SEQUENCE_NUM";
		const string HEATED = "HEATED";
		/// <summary>
		/// Equals the number of size tokens below (S, M, L, XL) and the number of kitchen size
		/// indices 0 to 3.
		/// </summary>
		const int NUM_ROOM_SIZES = 4;
		const string ROOM_SIZE = "ROOM_SIZE";
		/// <summary>
		/// "L" here is a room size. DECK_SHAPE_LSHAPE_TOKEN also uses "L", so a bare "L" only has
		/// meaning together with the tag it was read from.
		/// </summary>
		const string RS_SMALL_TOKEN = "S";
		const string RS_MEDIUM_TOKEN = "M";
		const string RS_LARGE_TOKEN = "L";
		const string RS_XLARGE_TOKEN = "XL";
		const string GARAGE_SUBTYPE = "GARAGE_SUBTYPE";
		const string GARAGE_SUBTYPE_ATT_TOKEN = "ATT";
		const string GARAGE_SUBTYPE_DU_TOKEN = "DU";
		const string LIVING_SPACE_ABOVE = "LIVING_SPACE_ABOVE";
		const string DECK_SHAPE_RECTANGLE_TOKEN = "R";
		const string DECK_SHAPE_LSHAPE_TOKEN = "L";
		const string DECK_SHAPE_IRREGULAR_TOKEN = "I";
		const string MANUFACTURER = "MANUFACTURER";
		const string CONFIGURATION_SECTION = "C";
		const string MAN_EXTERIOR_FEATURES_SECTION = "E";
		const string KITCHENS_BATHROOMS_SECTION = "KB";
		const string TAG_CONDO_INCLUDES_APPLIANCES = "CDQ_A";
		const string TAG_CONDO_INCLUDES_CABINETS_AND_COUNTERTOPS = "CDQ_CCT";
		const string TAG_CONDO_INCLUDES_EXTERIOR_DOORS = "CDQ_ED";
		const string TAG_CONDO_INCLUDES_ELECTRICAL_ROUGH_IN = "CDQ_ER";
		const string TAG_CONDO_INCLUDES_GARAGE_FINISHES = "CDQ_GF";
		const string TAG_CONDO_INCLUDES_HEATING_ROUGH_IN = "CDQ_HR";
		const string TAG_CONDO_INCLUDES_INTERIOR_DOORS_AND_MOLDING = "CDQ_ID_IT";
		const string TAG_CONDO_INCLUDES_INTERIOR_WALL_MATERIALS = "CDQ_IWM";
		const string TAG_CONDO_INCLUDES_LIGHT_FIXTURES = "CDQ_LF";
		const string TAG_CONDO_INCLUDES_OTHER_ATTACHED_STRUCTURES = "CDQ_OAS";
		const string TAG_CONDO_INCLUDES_PLUMBING_FIXTURES = "CDQ_PF";
		const string TAG_CONDO_INCLUDES_PLUMBING_ROUGH_IN = "CDQ_PR";
		const string TAG_CONDO_INCLUDES_WINDOWS = "CDQ_W";
		const string REPLACEMENT_TOTAL = "REPLACEMENT_TOTAL";
		const string ORIGINAL_TOTAL = "ORIGINAL_TOTAL";
		const string UPGRADE_TOTAL = "UPGRADE_TOTAL";
		/// <summary>
		/// Slots 0 to 3 line up in order with the S, M, L and XL room-size tokens.
		/// </summary>
		const int SMALL_KITCHEN_INDEX = 0;
		const int MEDIUM_KITCHEN_INDEX = 1;
		const int LARGE_KITCHEN_INDEX = 2;
		const int EXTRA_LARGE_KITCHEN_INDEX = 3;
		const string TAG_AVG_STORY_HEIGHT = "AVG_STORY_HEIGHT";
		const string TAG_BELOW_GRADE_USE = "BGU";
		const string TAG_SEISMIC_ZONE = "SEISMIC_ZONE";
		const string TYPE_OF_CONSTRUCTION_SECTION = "TC";
		const string FOUNDATION_SECTION = "F";
		const string EXTERIOR_WALL_SYSTEM_SECTION = "XWS"; 
		const string FLOOR_SYSTEM_SECTION = "FS";
		const string ROOF_SYSTEM_SECTION = "RFS";
		const string INTERIOR_WALL_SYSTEM_SECTION = "IWS";
		const string COMMERCIAL_OTHER_SECTION = "CSF";
		const string ROOF_MATERIAL_SECTION = "RC";
		const string PROFILE = "PROFILE";
		const string PURPOSE = "PURPOSE_OR_USE";
		const string PERIMETER = "PERIMETER";
		const string PERCENT_BASE_FINISHED = "PERCENT_BASE_FINISHED";
		const string AGRICULTURAL_FEATURES = "FE";
		const string AGRICULTURAL_STRUCTURAL_FEATURES = "STF";
		const string DIM_BY = "DIM_BY";
		const string HEIGHT = "HEIGHT";
		const string LENGTH = "LENGTH";
		const string WIDTH = "WIDTH";
		const string DIAMETER = "DIAMETER";
		const string BUSHEL_CAPACITY = "BUSHEL_CAPACITY";
		const string LOFT = "LOFT";
		const string NUMBER_OF_WALLS = "NUMBER_OF_WALLS";
		const string COOLING_SYSTEMS_SECTION = "AC";
		const string HEATING_SYSTEMS_SECTION = "HA";
		const string TAG_SUBTOTAL = "PRIMARY_OCCUPANCY_SUBTOTAL";
		const string EXTERIOR_WALL_FINISHES_SECTION = "EWF";
		const string ROOF_TYPE_SECTION = "RO";
		const string PRIMARY_OCCUPANCY_SF = "PRIMARY_OCCUPANCY_SF";
		const string TOTAL_SF = "TOTAL_SF";
		const string YEAR_BUILT = "YEAR_BUILT";
		const string DATE_CALCULATED = "DATE_CALCULATED";
		const string FINAL_VAL = "FINAL_VAL";
		const string FINAL_ACV_VAL = "FINAL_ACV_VAL";

		/// <summary>
		/// The estimate every answer is read from. It is also passed to _projAB, so both providers
		/// see the same data.
		/// </summary>
		private EstData _estData;
		/// <summary>
		/// Fallback provider. GetValue gives it every question this class returns NotHandled for.
		/// </summary>
		private ProjAB.ProjAB _projAB;

		private List<string> _otherFeaturesName;
		private List<string> _otherFeaturesList;
		private List<string> _secondaryOtherFeaturesName;
		private List<string> _secondaryOtherFeaturesList;
		
		/// <summary>
		/// Cost breakdown storage, held as paired lists of descriptions and amounts for the main,
		/// additional, all-else, STF and FE groups.
		/// </summary>
		private List<string> _costBreakdownsDesc;
		private List<double> _costBreakdownsAmount;
		private List<string> _costBreakdownsAddtlDesc;
		private List<double> _costBreakdownsAddtlAmount;
		private List<string> _costBreakdownsAllElseDesc;
		private List<double> _costBreakdownsAllElseAmount;
		private List<string> _costBreakdownsSTFDesc;
		private List<double> _costBreakdownsSTFAmount;
		private List<string> _costBreakdownsFEDesc;
		private List<double> _costBreakdownsFEAmount;
		
		/// <summary>
		/// Starts at -1, below any valid list index, and keeps whatever value it is later given for
		/// the life of the instance.
		/// </summary>
		private int _lastSecondary;
		/// <summary>
		/// Set by GetValue2 on each top-level match, before the section handler runs, so later
		/// steps can read the valuation type that was asked for. It does not change when the
		/// top-level ID is unknown.
		/// </summary>
		private ValuationType valType;
		
		private List<ABResultItem> _abResultItems;
		
		public XVAB(EstData estData) {
			_estData = estData;
			// ProjAmountsIgnore.IgnoreNone is passed so the fallback provider counts every amount
			// and excludes nothing.
			_projAB = new ProjAB.ProjAB( estData, Ixrerio.Busi.ProjAccum.ProjAmountsIgnore.IgnoreNone );
			_lastSecondary = -1;
		}

		string Translate(string text) {
			// Turns stored text into display text for the estimate's profile code, so the same
			// text can show differently for different profiles.
			return _estData.Translator.IHEldaVioRealToDisp( text, _estData.Info.ProfileCode );
		}

		/// <summary>
		/// Questions this class cannot answer or whose filter chain is malformed (both NotHandled) go
		/// to the project-level provider with the same question and answer slot. Every other
		/// status, including InvalidAnswerType and WildcardNotSupported, goes back to the caller
		/// unchanged, so those cases never reach the fallback.
		/// </summary>
		protected override ABStatus GetValue([NotNull] ABPair filter) {
			// Only NotHandled triggers the fallback. OK, InvalidAnswerType and
			// WildcardNotSupported from GetValue2 end the lookup here.
			ABStatus status = GetValue2( filter );
			if( status == ABStatus.NotHandled ) {
				// The original filter is forwarded, not the tracker, so ProjAB walks the chain
				// from the top. It writes its result straight into _answer through the out
				// argument.
				return _projAB.GetValue( filter, _question, out _answer );
			} else {
				return status;
			}
		}
		
		ABStatus GetValue2([NotNull] ABPair filter) {
			// Any status other than OK from the top-level check is returned as is. Because
			// GetValue forwards a NotHandled, a chain rejected here can still reach ProjAB.
			ABStatus status = TopLevelFilterCheck(filter);
			if( status != ABStatus.OK) {
				return status;
			}
			
			// A chain with only the top-level pair has nothing to pick a section with, so it goes
			// to the fallback as NotHandled.
			ABPair tracker = filter.Next;
			if(tracker == null) {
				return ABStatus.NotHandled;
			}
			
			// valType is assigned before routing, so it is already set when the section handler
			// runs. For example, an XV_CONDO_AB pair sets CondoAsBuilt and then goes to
			// GetValueFromCondoAB.
			switch( (ABID) filter.AnswerID ) {
			case ABID.XV_RESIDENTIAL:		valType = ValuationType.Residential;	return GetValueFromResidential(tracker);
			case ABID.XV_COMMERCIAL:		valType = ValuationType.Commercial;		return GetValueFromCommercial(tracker);
			case ABID.XV_AGRICULTURAL:		valType = ValuationType.Agricultural;	return GetValueFromAgricultural(tracker);
			case ABID.XV_MANUFACTURED:		valType = ValuationType.ManufacturedHome;	return GetValueFromManufactured(tracker);
			case ABID.XV_CONDO_BWI:		valType = ValuationType.CondoBareWallsIn;		return GetValueFromCondoBWI(tracker);
			case ABID.XV_CONDO_AB:			valType = ValuationType.CondoAsBuilt;		return GetValueFromCondoAB(tracker);
			}
			
			// A top-level answer ID with no case here leaves valType unchanged and is handed to
			// ProjAB.
			return ABStatus.NotHandled;
		}
		
		ABStatus GetValueFromResidential(ABPair filter) {
			// Both rejections return WildcardNotSupported, not NotHandled, so an "all answers"
			// pair or a pair under some other question stops here and never reaches the project
			// provider.
			if( filter.Answer.AllAnswers ) {
				return ABStatus.WildcardNotSupported;
			} else if( filter.Question.QuestionID != (int) ABID.ResidentialSectionedTopLevel ) {
				return ABStatus.WildcardNotSupported;
			}
			
			// The pair after the section pair, or null. Only sections that can narrow to one item,
			// such as a garage or room, use it.
			var next = filter.Next;
			switch( (ABID) filter.AnswerID ) {
			case ABID.ResidentialGeneral:				return GetValueFromResidentialGeneral();
			case ABID.ResidentialExterior:				return GetValueFromResidentialExterior();
			case ABID.ResidentialInterior:				return GetValueFromResidentialInterior();
			case ABID.AuxiliaryStructures:				return GetValueFromAuxiliaryStructures(next);
			// Every other section ID is tried in GetValueFromSwitch, which returns NotHandled for
			// IDs it does not know either.
			default:									return GetValueFromSwitch(filter, next);
			}
		}
		
		ABStatus GetValueFromSwitch(ABPair filter, ABPair next) {
			switch( (ABID) filter.AnswerID ) {
			// Sections without a deeper level ignore next and use only this.QuestionID. The rest
			// get next, which may be null.
			case ABID.ResidentialFoundation:			return GetValueFromFoundation();
			case ABID.ResidentialHomeFeatures:			return GetValueFromResidentialHomeFeatures();
			case ABID.KEY_ROOMS:							return GetValueFromKeyRooms();
			case ABID.GARAGES:							return GetValueFromGarages(next);
			case ABID.SYSTEMS:							return GetValueFromSystems();
			case ABID.USER_DEF_FEATURES:					return GetValueFromUserDefFeatures();
			case ABID.ROOMS:							return GetValueFromRooms(next);
			case ABID.ATTACHED:							return GetValueFromAttached(next);
			case ABID.ADDITIONS:						return GetValueFromAdditions(next);
			case ABID.ATTACHED_DECKS:					return GetValueFromAttachedDecks(next);
			case ABID.ATTACHED_PORCHES:					return GetValueFromAttachedPorches(next);
			case ABID.ATTACHED_OTHERS:					return GetValueFromAttachedOthers(next);
			case ABID.COST_BREAKDOWNS:					return GetValueFromCostBreakdowns(next);
			case ABID.FIREPLACES:						return GetValueFromFireplaces(next);
			default:									return ABStatus.NotHandled;
			}
		}
		
		ABStatus GetNextValueFromResidential(ABPair filter) {
			// Unlike GetValueFromResidential, an unexpected question gives NotHandled here, so it
			// can still fall back to ProjAB. There is also no all-answers check.
			if( filter.Question.QuestionID != (int) ABID.ResidentialSectionedTopLevel ) {
				return ABStatus.NotHandled;
			}
			
			var next = filter.Next;
			switch( (ABID) filter.AnswerID ) {
			case ABID.GARAGES:							return GetNextValueFromGarages(next);
			case ABID.ROOMS:							return GetNextValueFromRooms(next);
			case ABID.ATTACHED:							return GetNextValueFromAttached(next);
			case ABID.ADDITIONS:						return GetNextValueFromAdditions(next);
			case ABID.ATTACHED_DECKS:					return GetNextValueFromAttachedDecks(next);
			case ABID.ATTACHED_PORCHES:					return GetNextValueFromAttachedPorches(next);
			// AttachedOtherPorches is routed here only, to GetNextValueFromSiteBuiltAttachments.
			// GetValueFromSwitch has no case for it, so in that path it ends as NotHandled.
			case ABID.AttachedOtherPorches:				return GetNextValueFromSiteBuiltAttachments(next);
			case ABID.ATTACHED_OTHERS:					return GetNextValueFromAttachedOthers(next);
			case ABID.COST_BREAKDOWNS:					return GetNextValueFromCostBreakdowns(next);
			case ABID.AuxiliaryStructures:				return GetNextValueFromAuxiliaryStructures(next);
			default:									return ABStatus.NotHandled;
			}
		}
		
		ABStatus GetValueFromResidentialGeneral() {
			// Each matched question writes _answer and returns OK. An unmatched question leaves
			// _answer unchanged and returns NotHandled so ProjAB can answer it.
			switch( this.QuestionID ) {
			// Compares the estimate's own stored valuation type, not the valType field set during
			// dispatch, so the result does not depend on which top-level ID was asked.
			case ABID.IsResidential:					_answer = _estData.Info.ValuationType == ValuationType.Residential;					return ABStatus.OK;
			case ABID.ClaimNumber:						_answer = _estData.Adm.CoverageLossInfo.Claim;							return ABStatus.OK;
			case ABID.ResidentialQuality:				_answer = GetQuality();																	return ABStatus.OK;
			case ABID.ResidentialStyle:					_answer = GetStyle();																	return ABStatus.OK;
			case ABID.PROFILE:							_answer = GetPrimaryProfile();															return ABStatus.OK;
			case ABID.ResidentialPurpose:				_answer = GetResidentialPurpose();														return ABStatus.OK;
			case ABID.ResidentialYearBuilt:				_answer = GetYearBuilt();																return ABStatus.OK;
			case ABID.ResidentialSF:					_answer = GetSF();																		return ABStatus.OK;
			case ABID.ResidentialPricePerFinishedSF:	_answer = GetPricePerFinSF();															return ABStatus.OK;
			case ABID.EstimatedReplacementCost:			_answer = GetEstimatedReplacementCost();												return ABStatus.OK;
			case ABID.ACV_TOTAL:							_answer = GetACVTotal();																return ABStatus.OK;
			case ABID.ResidentialDateCalculated:		_answer = GetDateCalculated();															return ABStatus.OK;
			case ABID.ResidentialBasementQualityString:	_answer = GetBasementQuality();															return ABStatus.OK;
			case ABID.GarageExists:						_answer = GaragesExist();																return ABStatus.OK;
			case ABID.DeckExists:						_answer = DecksExist();																	return ABStatus.OK;
			case ABID.PorchExists:						_answer = PorchesExist();																return ABStatus.OK;
			case ABID.ResidentialAdditionExists:		_answer = AdditionsExist();																return ABStatus.OK;
			case ABID.ResidentialUseResACV:				_answer = GetUseResACV();																return ABStatus.OK;
			// AuxiliaryStructuresExist is answered here through GetAuxiliaryStructuresExist. Under
			// USER_DEF_FEATURES the same question ID is answered from the auxiliary structures'
			// added features instead.
			case ABID.AuxiliaryStructuresExist:			_answer = GetAuxiliaryStructuresExist();												return ABStatus.OK;
			case ABID.AuxilaryStructuresTotal:			_answer = GetAuxilaryStructuresTotal();													return ABStatus.OK;
			case ABID.OtherAttachedExists:				_answer = OtherAttachedExist();															return ABStatus.OK;
			case ABID.IS_SOLVELIO:						_answer = IsSolveLio();																return ABStatus.OK;
			default:									return ABStatus.NotHandled;
			}
		}
				
		ABStatus GetValueFromFoundation() {
			switch( this.QuestionID ) {
			case ABID.ResidentialFoundationShape:		_answer = GetFoundationShape();															return ABStatus.OK;
			case ABID.ResidentialFoundationSlope:		_answer = GetFoundationSlope();															return ABStatus.OK;
			case ABID.ResidentialFoundationConstruction:_answer = GetFoundationConstruction();													return ABStatus.OK;
			case ABID.ResidentialFoundationMaterials:	_answer = GetFoundationMaterials();														return ABStatus.OK;
			case ABID.ResidentialFinishedBasementPercent:_answer = GetFinishedBasementPercent();												return ABStatus.OK;
			case ABID.ResidentialBasementHasWalkout:	_answer = GetBasementHasWalkout();														return ABStatus.OK;
			case ABID.ResidentialAveragePostHeight:		_answer = GetAveragePostHeight();														return ABStatus.OK;
			default:									return ABStatus.NotHandled;
			}
		}
		
		ABStatus GetValueFromResidentialExterior() {
			switch( this.QuestionID ) {
			case ABID.ResidentialRoofType:				_answer = GetRoofType();																return ABStatus.OK;
			case ABID.ResidentialRoofMaterials:			_answer = GetRoofMaterials();															return ABStatus.OK;
			case ABID.ResidentialRoofNumDormers:		_answer = GetRoofNumDormers();															return ABStatus.OK;
			case ABID.ResidentialExteriorWallFinishes:	_answer = GetExteriorWallFinishes();													return ABStatus.OK;
			default:									return ABStatus.NotHandled;
			}
		}
		
		ABStatus GetValueFromResidentialInterior() {
			switch( this.QuestionID ) {
			case ABID.ResidentialAveWallHeight:			_answer = GetAveWallHeight();															return ABStatus.OK;
			case ABID.ResidentialInteriorWallMaterials:	_answer = GetInteriorWallMaterials();													return ABStatus.OK;
			case ABID.ResidentialInteriorWallFinishes:	_answer = GetInteriorWallFinishes();													return ABStatus.OK;
			case ABID.ResidentialCeilingFinishes:		_answer = GetCeilingFinishes();															return ABStatus.OK;
			case ABID.ResidentialFloorCoverings:		_answer = GetResidentialFloorCoverings();												return ABStatus.OK;
			default:									return ABStatus.NotHandled;
			}
		}
		
		ABStatus GetValueFromResidentialHomeFeatures() {
			switch(this.QuestionID) {
			case ABID.ResidentialExteriorFeatures:		_answer = GetExteriorFeatures();														return ABStatus.OK;
			case ABID.ResidentialInteriorFeatures:		_answer = GetInteriorFeatures();														return ABStatus.OK;
			case ABID.ResidentialAdditionalFeatures:	_answer = GetAdditionalFeatures();														return ABStatus.OK;
			default:									return ABStatus.NotHandled;
			}
		}
		
		ABStatus GetValueFromKeyRooms() {
			switch(this.QuestionID) {
			case ABID.ResidentialKitchenCountAndSizes:	_answer = GetKitchenCountAndSizes();													return ABStatus.OK;
			case ABID.ResidentialBathroomCountAndSizes:	_answer = GetBathroomCountAndSizes();													return ABStatus.OK;
			case ABID.ResidentialBedroomCountAndSizes:	_answer = GetBedroomCountAndSizes();													return ABStatus.OK;
			default:									return ABStatus.NotHandled;
			}
		}
		
		ABStatus GetValueFromGarages(ABPair filter) {
			// With no further pair, the section answers summary questions. Deck, patio and
			// detached-structure totals are served here as well as garage counts.
			if (filter == null) {
				switch( this.QuestionID ){
				case ABID.ResidentialGarageCarsAndStyles:	_answer = GetGaragesNumCarAndStyles();												return ABStatus.OK;
				case ABID.ResidentialNumGarages:			_answer = GetNumGarages();															return ABStatus.OK;
				case ABID.ResidentialTotalDeck:				_answer = GetDecks();																return ABStatus.OK;
				case ABID.ResidentialTotalPatios:			_answer = GetPatios();																return ABStatus.OK;
				case ABID.ResidentialTotalDetachedStructure:_answer = GetDetachedStructures();													return ABStatus.OK;
				default:									return ABStatus.NotHandled;
				}
			} else {
				var next = filter.Next;
				// The garage pair must be the last one in the chain. A deeper chain is left for
				// the fallback.
				if(next != null) {
					return ABStatus.NotHandled;
				}
				if(filter.Question.QuestionID != (int) ABID.Garages2) {
					return ABStatus.NotHandled;
				}
				// A non-int answer yields InvalidAnswerType rather than NotHandled, so GetValue does not send it to the
				// project provider.
				if(!(filter.Answer.Answer is int)) {
					return ABStatus.InvalidAnswerType;
				}
				// The int answer is taken as the ID of the garage group. For example, a chain
				// XV_RESIDENTIAL, then GARAGES, then Garages2 = 42, with QuestionID GarageSize,
				// reaches here with cmpID 42 and answers GetGarageSize for that group.
				int cmpID = filter.Answer.GetInt();
				GroupingDoc cmpDoc;
				// If no group has that ID, OK is returned without assigning _answer, so the lookup
				// ends here and does not fall back to ProjAB.
				if(!_estData.Get(cmpID, out cmpDoc)) {
					return ABStatus.OK;
				}
				// The per-garage getters all read from the same looked-up group document, cmpDoc.
				switch(this.QuestionID) {
				case ABID.GarageRoomName:					_answer = GetRoomName(cmpDoc);														return ABStatus.OK;
				case ABID.GarageSize:						_answer = GetGarageSize(cmpDoc);													return ABStatus.OK;
				case ABID.GaragesSubType:					_answer = GetGarageSubType(cmpDoc);													return ABStatus.OK;
				case ABID.GarageHasLivingSpaceAbove:		_answer = GetGarageLivingSpaceAbove(cmpDoc);										return ABStatus.OK;
				default:									return ABStatus.NotHandled;
				}
			}
		}
		
		ABStatus GetValueFromSystems() {
			// Same pattern as the other sections: known questions assign _answer and return OK,
			// anything else is NotHandled.
			switch(this.QuestionID) {
			case ABID.Systems_Cooling:					_answer = GetCoolingSystems();														return ABStatus.OK;
			case ABID.Systems_Heating:					_answer = GetHeatingSystems();														return ABStatus.OK;
			case ABID.Systems_HomeSpeciality:			_answer = GetHomeSpecialitySystems();												return ABStatus.OK;
			case ABID.Systems_Fireplaces:				_answer = GetFileplaces();															return ABStatus.OK;
			default:									return ABStatus.NotHandled;
			}
		}
		
		ABStatus GetValueFromUserDefFeatures() {
			// The XVDoc is built from the estimate on every call, before the question is checked,
			// so even an unmatched question pays for building it.
			var xDoc = XVDoc.NewFromProjDoc(_estData);
			switch(this.QuestionID) {
			case ABID.UserDefFeaturesList:				_answer = GetUserDefFeaturesList(xDoc.AddFeatures);									return ABStatus.OK;
			case ABID.USER_DEF_FEATURES_EXIST:				_answer = GetUserDefFeaturesExist(xDoc.AddFeatures);								return ABStatus.OK;
			// Existence and list questions for auxiliary structures read that sub-document's added
			// features instead of the top-level ones, through the same two helpers.
			case ABID.AuxiliaryStructuresExist:			_answer = GetUserDefFeaturesExist(xDoc.AuxiliaryStructures.AddFeatures);				return ABStatus.OK;
			case ABID.AuxiliaryStructures:				_answer = GetUserDefFeaturesList(xDoc.AuxiliaryStructures.AddFeatures);			return ABStatus.OK;
			default:										return ABStatus.NotHandled;
			}
		}
		
		static bool GetUserDefFeaturesExist(XactDocContainer<XVAddFeatureDoc> xvAdds) {
			// An empty container gives false, and any added feature at all gives true.
			return xvAdds.Count > 0;
		}
	}
}
