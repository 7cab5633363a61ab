namespace Shared.Res {
	/// <summary>
	/// Resource strings common to the Fendanex suite, all products, and/or
	/// related functionality
	/// </summary>
	public static partial class RS {
		/// "Exceeded maximum login attempts. Login is blocked for {0} minutes..."
		public static System.String EXCEEDED_MAX_LOGIN_ATTEMPTS{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("EXCEEDED_MAX_LOGIN_ATTEMPTS");}}
		/// "Exit Project"
		public static System.String EXIT_PROJECT{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("EXIT_PROJECT");}}
		/// "Expiration Date"
		public static System.String EXPIRATION_DATE{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("EXPIRATION_DATE");}}
		/// "Explanation"
		public static System.String EXPLANATION{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("EXPLANATION");}}
		/// "Explanation For Rejection"
		public static System.String EXPLANATION_FOR_REJECTION{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("EXPLANATION_FOR_REJECTION");}}
		/// "Explanation for Rejection*"
		public static System.String EXPLANATION_FOR_REJECTION_PROJECT{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("EXPLANATION_FOR_REJECTION_PROJECT");}}
		/// "Extension:"
		public static System.String EXTENSION{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("EXTENSION");}}
		/// "Face ID"
		public static System.String FACE_ID{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FACE_ID");}}
		/// "Face ID update failed..."
		public static System.String FACE_ID_UPDATE_ERROR{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FACE_ID_UPDATE_ERROR");}}
		/// "Factor"
		public static System.String FACTOR{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FACTOR");}}
		/// "Failed to send email to {0}"
		public static System.String FAILED_SEND_EMAIL{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FAILED_SEND_EMAIL");}}
		/// "Failed to get 'Lock Xid'"
		public static System.String FAILED_TO_GET_XID_LOCK{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FAILED_TO_GET_XID_LOCK");}}
		/// "Failed to load estimate data from bytes."
		public static System.String FAILED_TO_LOAD_ESTIMATE_DATA_FROM_BYTES{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FAILED_TO_LOAD_ESTIMATE_DATA_FROM_BYTES");}}
		/// "Failed to retrieve supplement items marked as do not return."
		public static System.String FAILED_TO_RETREIVE_PL_ITEMS{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FAILED_TO_RETREIVE_PL_ITEMS");}}
		/// "Fast & Accurate"
		public static System.String FAST_AND_ACCURATE{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FAST_AND_ACCURATE");}}
		/// "Fax"
		public static System.String FAX{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FAX");}}
		/// "Fax Number"
		public static System.String FAX_NUMBER{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FAX_NUMBER");}}
		/// "8"
		public static System.String FBC_EIGHT{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FBC_EIGHT");}}
		/// "18"
		public static System.String FBC_EIGHTEEN{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FBC_EIGHTEEN");}}
		/// "14"
		public static System.String FBC_FOURTEEN{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FBC_FOURTEEN");}}
		/// "16"
		public static System.String FBC_SIXTEEN{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FBC_SIXTEEN");}}
		/// "10"
		public static System.String FBC_TEN{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FBC_TEN");}}
		/// "12"
		public static System.String FBC_TWELVE{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FBC_TWELVE");}}
		/// "20"
		public static System.String FBC_TWENTY{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FBC_TWENTY");}}
		/// "February"
		public static System.String FEBRUARY{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FEBRUARY");}}
		/// "Feedback"
		public static System.String FEEDBACK{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FEEDBACK");}}
		/// "Share Your Feedback"
		public static System.String FEEDBACK_HEADER{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FEEDBACK_HEADER");}}
		/// "Required !"
		public static System.String FEEDBACK_REQUIRED{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FEEDBACK_REQUIRED");}}
		/// "FEMA Fields"
		public static System.String FEMA_FIELDS{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FEMA_FIELDS");}}
		/// "Fence"
		public static System.String FENCE{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FENCE");}}
		/// "Custom"
		public static System.String FFC_CUSTOM{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FFC_CUSTOM");}}
		/// "8"
		public static System.String FFC_EIGHT{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FFC_EIGHT");}}
		/// "4"
		public static System.String FFC_FOUR{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FFC_FOUR");}}
		/// "48"
		public static System.String FFC_FOURTY_EIGHT{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FFC_FOURTY_EIGHT");}}
		/// "19.2"
		public static System.String FFC_NINETEEN_TWO{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FFC_NINETEEN_TWO");}}
		/// "6"
		public static System.String FFC_SIX{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FFC_SIX");}}
		/// "16"
		public static System.String FFC_SIXTEEN{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FFC_SIXTEEN");}}
		/// "10"
		public static System.String FFC_TEN{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FFC_TEN");}}
		/// "36"
		public static System.String FFC_THIRTY_SIX{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FFC_THIRTY_SIX");}}
		/// "12"
		public static System.String FFC_TWELVE{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FFC_TWELVE");}}
		/// "24"
		public static System.String FFC_TWENTIFOUR{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FFC_TWENTIFOUR");}}
		/// "File {0} does not exists."
		public static System.String FILE_DOES_NOT_EXIST{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FILE_DOES_NOT_EXIST");}}
		/// "This file is not an assignment."
		public static System.String FILE_NOT_ASSIGNMENT{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FILE_NOT_ASSIGNMENT");}}
		/// "File Number"
		public static System.String FILE_NUMBER{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FILE_NUMBER");}}
		/// "Filter"
		public static System.String FILTER{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FILTER");}}
		/// "Filter By"
		public static System.String FILTER_BY{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FILTER_BY");}}
		/// "Claim Amount"
		public static System.String FILTER_CLAIM_AMOUNT{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FILTER_CLAIM_AMOUNT");}}
		/// "Item/Inventory"
		public static System.String FILTER_ITEM_INVENTORY{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FILTER_ITEM_INVENTORY");}}
		/// "Macros"
		public static System.String FILTER_MACROS{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FILTER_MACROS");}}
		/// "Maximum"
		public static System.String FILTER_VIEW_MAXIMUM{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FILTER_VIEW_MAXIMUM");}}
		/// "Minimum"
		public static System.String FILTER_VIEW_MINIMUM{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FILTER_VIEW_MINIMUM");}}
		/// "View According to"
		public static System.String FILTER_VIEW_TITLE{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FILTER_VIEW_TITLE");}}
		/// "Filters"
		public static System.String FILTERS{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FILTERS");}}
		/// "Verify your fingerprint to unlock the application."
		public static System.String FINGERPRINT_AUTHENTICATION_PROMPT{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FINGERPRINT_AUTHENTICATION_PROMPT");}}
		/// "Finished downloading item '{0}'"
		public static System.String FINISHED_DOWNLOADING(System.Object arg0){return RC.GetStr("FINISHED_DOWNLOADING", arg0);}
		/// "First Corner for {0}"
		public static System.String FIRST_CORNER(System.Object arg0){return RC.GetStr("FIRST_CORNER", arg0);}
		/// "5 L"
		public static System.String FIVE_L{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FIVE_L");}}
		/// "Flashing /sq."
		public static System.String FLASHING{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FLASHING");}}
		/// "Flat Arch"
		public static System.String FLAT_ARCH{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FLAT_ARCH");}}
		/// "Flat/Shed"
		public static System.String FLAT_SHED{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FLAT_SHED");}}
		/// "Flip Left to Right"
		public static System.String FLIP_L_R{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FLIP_L_R");}}
		/// "Flip Top/Bottom"
		public static System.String FLIP_T_B{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FLIP_T_B");}}
		/// "FL"
		public static System.String FLOOR_LEVEL{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FLOOR_LEVEL");}}
		/// "Flooring"
		public static System.String FLOORING{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FLOORING");}}
		/// "Flooring Cuts"
		public static System.String FLOORING_CUTS{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FLOORING_CUTS");}}
		/// "Flush"
		public static System.String FLUSH{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FLUSH");}}
		/// "Footings"
		public static System.String FOOTINGS{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FOOTINGS");}}
		/// "for the claim"
		public static System.String FOR_THE_CLAIM{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FOR_THE_CLAIM");}}
		/// "Forgot your password?"
		public static System.String FORGOT_PASSWORD_SMALL{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FORGOT_PASSWORD_SMALL");}}
		/// "Forgot Fendanex Id or Password"
		public static System.String FORGOT_XID_OR_PASSWORD{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FORGOT_XID_OR_PASSWORD");}}
		/// "Cannot add form, title already exists."
		public static System.String FORM_ADD_ERROR{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FORM_ADD_ERROR");}}
		/// "Form Photos"
		public static System.String FORM_PHOTOS{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FORM_PHOTOS");}}
		/// "Form Title"
		public static System.String FORM_TITLE{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FORM_TITLE");}}
		/// "Forms"
		public static System.String FORMS{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FORMS");}}
		/// "Signature Line"
		public static System.String FORMS_SIGN_HERE{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FORMS_SIGN_HERE");}}
		/// "Found {0} similar items. Would you like to group them together?"
		public static System.String FOUND_SIMILAR_ITEMS(System.Object arg0){return RC.GetStr("FOUND_SIMILAR_ITEMS", arg0);}
		/// "Framing"
		public static System.String FRAMING{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FRAMING");}}
		/// "French"
		public static System.String FRENCH{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FRENCH");}}
		/// "From Date"
		public static System.String FROM_DATE{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FROM_DATE");}}
		/// "From"
		public static System.String FROM_LABEL{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FROM_LABEL");}}
		/// "Future"
		public static System.String FUTURE{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("FUTURE");}}
		/// "Gable"
		public static System.String GABLE{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GABLE");}}
		/// "Gambrel"
		public static System.String GAMBREL{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GAMBREL");}}
		/// "Gate"
		public static System.String GATE{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GATE");}}
		/// "Cleaning and Mitigation"
		public static System.String GCOP{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GCOP");}}
		/// "C & M"
		public static System.String GCOP_INITIAL{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GCOP_INITIAL");}}
		/// "General"
		public static System.String GENERAL{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GENERAL");}}
		/// "General Property"
		public static System.String GENERAL_PROPERTY{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GENERAL_PROPERTY");}}
		/// "Generate Rooms"
		public static System.String GENERATE_ROOMS{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GENERATE_ROOMS");}}
		/// "Generate Walls"
		public static System.String GENERATE_WALLS{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GENERATE_WALLS");}}
		/// "Generating Walls..."
		public static System.String GENERATING_WALLS{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GENERATING_WALLS");}}
		/// "Cannot contact mapping server because there is no internet connection..."
		public static System.String GEOCODE_SERVICE_NOT_AVAILABLE{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GEOCODE_SERVICE_NOT_AVAILABLE");}}
		/// "Get address from location..."
		public static System.String GET_ADDRESS_FROM_LOCATION{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GET_ADDRESS_FROM_LOCATION");}}
		/// "Get Directions"
		public static System.String GET_DIRECTIONS{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GET_DIRECTIONS");}}
		/// "Retrieving image 1 of one; please wait..."
		public static System.String GET_FULL_IMAGE{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GET_FULL_IMAGE");}}
		/// "Getting pricelist info for zipcode '{0}'"
		public static System.String GETTING_PRICE_LIST_INFO_FOR_POSTAL_CODE{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GETTING_PRICE_LIST_INFO_FOR_POSTAL_CODE");}}
		/// "Getting Started"
		public static System.String GETTING_STARTED{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GETTING_STARTED");}}
		/// "Please provide the reason why a form was not filled out..."
		public static System.String GIVE_A_REASON_FOR_NOT_FILLING_OUT{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GIVE_A_REASON_FOR_NOT_FILLING_OUT");}}
		/// "Cannot delete a project that is checked out."
		public static System.String GLOBAL_CANT_DEL_CHECKED_OUT_PROJ{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GLOBAL_CANT_DEL_CHECKED_OUT_PROJ");}}
		/// "Cannot delete {0} completed work descriptions.\n{1}"
		public static System.String GLOBAL_CANT_DEL_COMP_ASSIGNMENT(System.Object arg0){return RC.GetStr("GLOBAL_CANT_DEL_COMP_ASSIGNMENT", arg0);}
		/// "Cannot delete a pending or completed project and any of its assignments."
		public static System.String GLOBAL_CANT_DEL_PENDING_PROJ{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GLOBAL_CANT_DEL_PENDING_PROJ");}}
		/// "Global Data"
		public static System.String GLOBAL_DATA{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GLOBAL_DATA");}}
		/// "Grand Total Summary"
		public static System.String GRAND_TOTAL_SUMMARY{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRAND_TOTAL_SUMMARY");}}
		/// "Grid"
		public static System.String GRID{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRID");}}
		/// "Group"
		public static System.String GROUP{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GROUP");}}
		/// "Grouped Items"
		public static System.String GROUPED_ITEMS{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GROUPED_ITEMS");}}
		/// "Grouping Name"
		public static System.String GROUPING_NAME{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GROUPING_NAME");}}
		/// "Groups"
		public static System.String GROUPS{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GROUPS");}}
		/// "Attached Structure"
		public static System.String GRP_UI_ATTACHED_STRUCT{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_ATTACHED_STRUCT");}}
		/// "Bathroom (1/2 Bath)"
		public static System.String GRP_UI_BATH_1_5{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_BATH_1_5");}}
		/// "Bathroom (3/4 Bath)"
		public static System.String GRP_UI_BATH_3Q{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_BATH_3Q");}}
		/// "Bathroom (Full Bath)"
		public static System.String GRP_UI_BATH_FULL{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_BATH_FULL");}}
		/// "Bathroom (1/2 Bath)"
		public static System.String GRP_UI_BATH_HALF{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_BATH_HALF");}}
		/// "Bedroom"
		public static System.String GRP_UI_BED{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_BED");}}
		/// "Carport"
		public static System.String GRP_UI_CARPORT{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_CARPORT");}}
		/// "Deck"
		public static System.String GRP_UI_DECK{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_DECK");}}
		/// "Den"
		public static System.String GRP_UI_DEN{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_DEN");}}
		/// "Dining Room"
		public static System.String GRP_UI_DINING{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_DINING");}}
		/// "Entry Room"
		public static System.String GRP_UI_ENTRY{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_ENTRY");}}
		/// "Garage"
		public static System.String GRP_UI_GARAGE{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_GARAGE");}}
		/// "Greenhouse"
		public static System.String GRP_UI_GREENHOUSE{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_GREENHOUSE");}}
		/// "Hall"
		public static System.String GRP_UI_HALL{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_HALL");}}
		/// "Kitchen"
		public static System.String GRP_UI_KITCHEN{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_KITCHEN");}}
		/// "Laundry Room"
		public static System.String GRP_UI_LAUNDRY{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_LAUNDRY");}}
		/// "Library"
		public static System.String GRP_UI_LIBRARY{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_LIBRARY");}}
		/// "Living Room"
		public static System.String GRP_UI_LIVING{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_LIVING");}}
		/// "<Exterior>"
		public static System.String GRP_UI_NON_ROOM{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_NON_ROOM");}}
		/// "Nook"
		public static System.String GRP_UI_NOOK{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_NOOK");}}
		/// "Outdoor Kitchen"
		public static System.String GRP_UI_OUTDOOR_KITCHEN{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_OUTDOOR_KITCHEN");}}
		/// "Pantry"
		public static System.String GRP_UI_PANTRY{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_PANTRY");}}
		/// "Pool"
		public static System.String GRP_UI_POOL{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_POOL");}}
		/// "Porch"
		public static System.String GRP_UI_PORCH{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_PORCH");}}
		/// "Roof"
		public static System.String GRP_UI_ROOF{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_ROOF");}}
		/// "Screened Lanai"
		public static System.String GRP_UI_SCREENED_LANAI{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_SCREENED_LANAI");}}
		/// "Sports Court"
		public static System.String GRP_UI_SPORT_COURT{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_SPORT_COURT");}}
		/// "Staircase"
		public static System.String GRP_UI_STAIRCASE{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_STAIRCASE");}}
		/// "Sunroom"
		public static System.String GRP_UI_SUNROOM{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_SUNROOM");}}
		/// "Unfinished Room"
		public static System.String GRP_UI_UNFINISHED_ROOM{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_UNFINISHED_ROOM");}}
		/// "<Unknown>"
		public static System.String GRP_UI_UNKNOWN{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_UNKNOWN");}}
		/// "Utility Room"
		public static System.String GRP_UI_UTIL{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_UTIL");}}
		/// "Walk-In Closet"
		public static System.String GRP_UI_WALK_IN_CLOSET{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GRP_UI_WALK_IN_CLOSET");}}
		/// "GTA"
		public static System.String GTA{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GTA");}}
		/// "GTA Adjustment"
		public static System.String GTA_ADJUSTMENT{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GTA_ADJUSTMENT");}}
		/// "GTA Calculations"
		public static System.String GTA_CALCULATIONS{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GTA_CALCULATIONS");}}
		/// "GTA Comparable Estimate (Avg)"
		public static System.String GTA_COMPARABLE_ESTIMATE_AVERAGE{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GTA_COMPARABLE_ESTIMATE_AVERAGE");}}
		/// "GTA Comparable Estimates"
		public static System.String GTA_COMPARABLE_ESTIMATES{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GTA_COMPARABLE_ESTIMATES");}}
		/// "Comparable Estimates Before Excess"
		public static System.String GTA_COMPARABLE_ESTIMATES_BEFORE_EXCESS{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GTA_COMPARABLE_ESTIMATES_BEFORE_EXCESS");}}
		/// "GTA Equipment"
		public static System.String GTA_EQUIPMENT{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GTA_EQUIPMENT");}}
		/// "GTA Estimate Amount"
		public static System.String GTA_ESTIMATE_AMOUNT{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GTA_ESTIMATE_AMOUNT");}}
		/// "GTA Estimates Info"
		public static System.String GTA_ESTIMATES_INFO{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GTA_ESTIMATES_INFO");}}
		/// "GTA Excess Deduction"
		public static System.String GTA_EXCESS_DEDUCTION{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GTA_EXCESS_DEDUCTION");}}
		/// "GTA Grand Total"
		public static System.String GTA_GRAND_TOTAL{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GTA_GRAND_TOTAL");}}
		/// "GTA Household"
		public static System.String GTA_HOUSEHOLD{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GTA_HOUSEHOLD");}}
		/// "GTA Labor"
		public static System.String GTA_LABOR{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GTA_LABOR");}}
		/// "GTA Materials"
		public static System.String GTA_MATERIAL{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GTA_MATERIAL");}}
		/// "Name"
		public static System.String GTA_NAME{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GTA_NAME");}}
		/// "Original Estimate (Avg)"
		public static System.String GTA_ORIGINAL_ESTIMATE_AVG{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GTA_ORIGINAL_ESTIMATE_AVG");}}
		/// "Original Estimates (Total)"
		public static System.String GTA_ORIGINAL_ESTIMATE_TOTAL{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GTA_ORIGINAL_ESTIMATE_TOTAL");}}
		/// "Percent Adjusted"
		public static System.String GTA_PERCENT_ADJUSTED{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GTA_PERCENT_ADJUSTED");}}
		/// "GTA SubTotal"
		public static System.String GTA_SUBTOTAL{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GTA_SUBTOTAL");}}
		/// "GTA Subtotal After Taxes"
		public static System.String GTA_SUBTOTAL_AFTER_TAXES{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GTA_SUBTOTAL_AFTER_TAXES");}}
		/// "GTA Taxes"
		public static System.String GTA_TAXES{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GTA_TAXES");}}
		/// "Guide me through the process!"
		public static System.String GUIDE_THRU_PROCESS{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GUIDE_THRU_PROCESS");}}
		/// "Guidelines"
		public static System.String GUIDELINES{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GUIDELINES");}}
		/// "Guides"
		public static System.String GUIDES{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GUIDES");}}
		/// "(Gyroscope) Except for Z, X Rotation + and Y Rotation + are counter clockwise, Z Rotation + is clockwise"
		public static System.String GYRO_VELOCITY{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GYRO_VELOCITY");}}
		/// "Gyroscope"
		public static System.String GYROSCOPE{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("GYROSCOPE");}}
		/// "H. Sliding$"
		public static System.String H_SLIDING{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("H_SLIDING");}}
		/// "Half"
		public static System.String HALF{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("HALF");}}
		/// "Half Hip"
		public static System.String HALF_HIP{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("HALF_HIP");}}
		/// "Half Louvered"
		public static System.String HALF_LOUVERED{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("HALF_LOUVERED");}}
		/// "Has an inspection been performed at this property before?"
		public static System.String HAS_INSPECTION_BEEN_PERFORMED{ [System.Diagnostics.DebuggerNonUserCode]get{return RC.GetStr("HAS_INSPECTION_BEEN_PERFORMED");}}
	}
}
