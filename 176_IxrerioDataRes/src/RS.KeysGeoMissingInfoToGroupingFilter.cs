/*
 * Provides named static accessors for text looked up by string key. Each property getter passes
 * one fixed key to RC.GetStr and returns the result unchanged. Each method does the same, but also
 * packs its one to four object arguments into a new array, in declared order, and passes that
 * array after the key. In every member shown, the key literal is spelled exactly like the member's
 * own name. The class holds no fields, so members do not depend on each other, calls may come in
 * any order, and every read repeats the lookup.
 */
using Core.Sys;

namespace Ixrerio.Data.Res
{
	public static partial class RS
	{
		#region Data Resources

		#region PrimaryContactType

		#endregion

		#endregion

		#region System Text

		#endregion

		#region Table Names

		#endregion

		#region Common Resources

		#region Misc Common

		#region Top

		#endregion

		#region Bottom

		#endregion

		#endregion

		#region Validation

		#endregion

		#region Buttons

		#region Xact Context

		#endregion

		#endregion

		#region Grid

		#endregion

		#region Local (RS_COMMON_LOCAL...)

		#endregion

		#region Control Buttons

		#endregion

		#region Timer

		#endregion

		#region Enums

		#region ZippedReportType

		#endregion

		#region SendToType

		#endregion

		#endregion

		#region ZipFile

		#endregion

		#region Table Names

		#endregion

		#endregion

		#region Log In

		#region Log In Form

		#endregion

		#region Activate Form

		#endregion

		#endregion

		#region Xact Context

		#endregion

		#region Credit Card Payment

		#endregion

		#region Connection Message Box

		#region Offline

		#endregion

		#region Xactnet Exception Handling

		#endregion

		#endregion


		#region SystemConfiguration

		#endregion

		#region Tarps

		#endregion

		#region My 360

		#endregion

		#region NoteTool

		#region Delete All

		#endregion

		#endregion

		#region Profile Manager

		#endregion

		#region Payment

		#region PerAssignmentCharge

		#endregion

		#endregion

		#region Systems Assignment (SA)

		#region AccountControl

		#endregion

		#region Adjacencies

		#endregion

		#region AddAssignment

		#endregion

		#region All Systems

		#endregion

		#region ApplyMergeProject

		#endregion

		#region Changes Description

		#endregion

		#region CloneProject

		#endregion

		#region DateRange

		#endregion

		#region DecisionDialog

		#endregion

		#region DeletionLog

		#endregion

		#region General

		#endregion

		#region ItemDetails

		#endregion

		#region Notes

		#endregion

		#region PhaseInfo

		#endregion

		#region Search

		#endregion

		#region ShagRenumberingVerify

		#endregion

		#region ShareAssignment

		#region Error & Warning Messages

		#endregion

		#endregion

		#region ShowStatus

		#endregion

		#region SLWizard

		#endregion

		#region StructuralWizard

		#endregion

		#region ValidateShags

		#endregion

		#region XA

		#endregion

		#endregion

		#region XM - Budgeting

		#region General

		#endregion

		#endregion

		#region XM - CCR

		#region CCRWindow

		#endregion

		#region CreateTask

		#endregion

		#region EditTask

		#endregion

		#region FileLockCheckProdTables

		#endregion

		#region TaskTreeListControl

		#endregion

		#endregion

		#region XM - General

		#region Search

		#endregion

		#endregion

		#region Adjusting

		#region PaymentCalculator

		#endregion

		#endregion

		#region POViewer

		#endregion

		#region ProfileCompare

		#endregion

		#region SketchStyle

		#endregion

		#region STL Diagram

		#endregion

		#region VariableReplacement

		#endregion

		#region Zoom

		#endregion

		#region XM Window

		#region Host

		#endregion
		#region File Info Control

		#endregion

		#region Project Summary Control

		#endregion

		#region WorkOrder Control

		#endregion

		#region Items

		#region ChangedItems

		#region Disable Rate Delta Control

		#endregion

		#region GroupHoverFrm

		#region Grid Context Menu

		#endregion

		#endregion

		#region modUpdateItems

		#endregion

		#region Updating Rule Calculations

		#endregion

		#region UpdateItems_AddEcAllWantsHoverForm

		#endregion

		#region UpdateItems_UpdateEcPciSearchingHoverForm

		#endregion

		#region UpdateItems_UpdateFieldsCheckingHoverForm

		#endregion

		#region UpdateItems_UpdatingEcsHoverForm

		#endregion

		#region UpdateItems_UpdatingECsPCIs

		#endregion
		#region Calculate Item

		#endregion

		#region Undo Change

		#endregion

		#region Updating Items

		#endregion

		#region Value Messages

		#endregion

		#endregion

		#region Details
		#region Undo Change

		#endregion
		#region Value Messages

		#endregion

		#endregion

		#region New Crew Price Iteration Control

		#endregion

		#endregion

		#region Contact
		#region Phone Numbers

		#region Hover Form

		#endregion

		#endregion
		#endregion

		#region Clipboard

		#region Copy

		#endregion

		#endregion

		#region Waste

		#region Update QuickLoad To Match Current
		#endregion

		#endregion
		#endregion

		#region Com Profiling Window

		#region CompareClipboard

		#region RCTForm Add Ctrl

		#endregion

		#endregion

		#endregion

		#region Project Info Xml Classifications

		#endregion

		#region UnitConvert

		#region Common

		#endregion

		#region VectorWAltitude

		#endregion

		#region Surface Area

		#endregion

		#region Volume

		#endregion

		#region Mass

		#endregion

		#region Altitude Grade

		#endregion

		#region Energy

		#endregion

		#region Flow

		#endregion

		#region Generic Terms

		#endregion

		#endregion

		#region GEO Manager
		#region Missing Geo Event Manager
		#endregion
		#endregion

		#region Sketch

		#region Options

		#endregion

		#region SketchGeoManager

		#region EstimateUnavailableException

		#endregion

		#region SuspiciousPolygonShapeException

		#endregion

		#endregion

		#region SwingEngine

		#region Resources

		#region Tile Sets

		#region METADATA

		#endregion


		#region CommandSetCollection

		#endregion

		#endregion


		#endregion

		#region Tools

		#region MeasurementTool

		#endregion

		#endregion

		#region Format

		#region HatBarArray

		#endregion

		#endregion

		#endregion

		#endregion

		#region License Management

		#region LicenseLocator

		#region Exceptions

		#region ForbiddenException

		#endregion

		#endregion

		#endregion

		#endregion

		/// <summary>
		/// The parameter type is object, so callers may pass strings, numbers or any other value. A
		/// value type such as an int is boxed when it goes into the array, so GEO_MISSING_INFO(12)
		/// sends an array whose single element is a boxed 12.
		/// </summary>
		[NotNull]
		public static string GEO_MISSING_INFO([NotNull] object arg0)
		{
			// A new one-element array is built on every call and passed with the key. The key is a
			// string literal, not nameof, so renaming this method leaves the key unchanged, while
			// editing the literal changes which entry is looked up.
			return RC.GetStr("GEO_MISSING_INFO", new object[] { arg0 });
		}

		/// <summary>
		/// NotNull on a property declares its value non-null to callers. The getter adds no check
		/// of its own and returns RC.GetStr's result exactly as it comes back.
		/// </summary>
		[NotNull]
		public static string GLOBAL_ABC_MISC
		{
			// With no backing field, each read runs the lookup again. A caller that stores the
			// returned string keeps that one value, even if a later read would return different
			// text.
			get { return RC.GetStr("GLOBAL_ABC_MISC"); }
		}

		[NotNull]
		public static string GLOBAL_ACTION_FINAL
		{
			get { return RC.GetStr("GLOBAL_ACTION_FINAL"); }
		}

		[NotNull]
		public static string GLOBAL_ADD_NOTE
		{
			get { return RC.GetStr("GLOBAL_ADD_NOTE"); }
		}

		[NotNull]
		public static string GLOBAL_ADD_TAG
		{
			get { return RC.GetStr("GLOBAL_ADD_TAG"); }
		}

		[NotNull]
		public static string GLOBAL_ADDL_ECS_DOWNLOAD
		{
			get { return RC.GetStr("GLOBAL_ADDL_ECS_DOWNLOAD"); }
		}

		[NotNull]
		public static string GLOBAL_ALL_IMAGES
		{
			get { return RC.GetStr("GLOBAL_ALL_IMAGES"); }
		}

		[NotNull]
		public static string GLOBAL_ALL_PROJECTS
		{
			get { return RC.GetStr("GLOBAL_ALL_PROJECTS"); }
		}

		[NotNull]
		public static string GLOBAL_ANY
		{
			get { return RC.GetStr("GLOBAL_ANY"); }
		}

		[NotNull]
		public static string GLOBAL_ASK_DELETE_ASSIGNMENT_FILE([NotNull] object arg0)
		{
			return RC.GetStr("GLOBAL_ASK_DELETE_ASSIGNMENT_FILE", new object[] { arg0 });
		}

		[NotNull]
		public static string GLOBAL_ASSIGNMENTS
		{
			get { return RC.GetStr("GLOBAL_ASSIGNMENTS"); }
		}

		[NotNull]
		public static string GLOBAL_BRANCH_FILE_NUM
		{
			get { return RC.GetStr("GLOBAL_BRANCH_FILE_NUM"); }
		}

		[NotNull]
		public static string GLOBAL_CANT_DEL_ASSIGNMENT([NotNull] object arg0)
		{
			// GLOBAL_CANT_DEL_ASSIGNMENT, GLOBAL_CANT_DEL_COMP_ASSIGNMENT and
			// GLOBAL_CANT_DEL_OPEN_FILE each take one argument. The nearby _CHECKED_OUT_PROJ,
			// _OPEN_PROJ and _PENDING_PROJ variants are properties with none. Turning a member
			// from property into method, or back, changes every call site between member access
			// and invocation.
			return RC.GetStr("GLOBAL_CANT_DEL_ASSIGNMENT", new object[] { arg0 });
		}

		[NotNull]
		public static string GLOBAL_CANT_DEL_CHECKED_OUT_PROJ
		{
			get { return RC.GetStr("GLOBAL_CANT_DEL_CHECKED_OUT_PROJ"); }
		}

		[NotNull]
		public static string GLOBAL_CANT_DEL_COMP_ASSIGNMENT([NotNull] object arg0)
		{
			return RC.GetStr("GLOBAL_CANT_DEL_COMP_ASSIGNMENT", new object[] { arg0 });
		}

		[NotNull]
		public static string GLOBAL_CANT_DEL_OPEN_FILE([NotNull] object arg0)
		{
			return RC.GetStr("GLOBAL_CANT_DEL_OPEN_FILE", new object[] { arg0 });
		}

		[NotNull]
		public static string GLOBAL_CANT_DEL_OPEN_PROJ
		{
			get { return RC.GetStr("GLOBAL_CANT_DEL_OPEN_PROJ"); }
		}

		[NotNull]
		public static string GLOBAL_CANT_DEL_PENDING_PROJ
		{
			get { return RC.GetStr("GLOBAL_CANT_DEL_PENDING_PROJ"); }
		}

		[NotNull]
		public static string GLOBAL_CATEGORIZATION
		{
			get { return RC.GetStr("GLOBAL_CATEGORIZATION"); }
		}

		[NotNull]
		public static string GLOBAL_CHANGES
		{
			get { return RC.GetStr("GLOBAL_CHANGES"); }
		}

		[NotNull]
		public static string GLOBAL_CHANGES_FACTORING
		{
			get { return RC.GetStr("GLOBAL_CHANGES_FACTORING"); }
		}

		[NotNull]
		public static string GLOBAL_CHANGES_NO_ITEMS_IN_GROUP
		{
			// GLOBAL_CHANGES, GLOBAL_CHANGES_FACTORING and this property each pass their own key.
			// Their results are independent lookups, even though the names share a prefix.
			get { return RC.GetStr("GLOBAL_CHANGES_NO_ITEMS_IN_GROUP"); }
		}

		[NotNull]
		public static string GLOBAL_CLAIM_NUMBER
		{
			get { return RC.GetStr("GLOBAL_CLAIM_NUMBER"); }
		}

		[NotNull]
		public static string GLOBAL_CLIENT
		{
			get { return RC.GetStr("GLOBAL_CLIENT"); }
		}

		[NotNull]
		public static string GLOBAL_CLIENT_NAME
		{
			get { return RC.GetStr("GLOBAL_CLIENT_NAME"); }
		}

		[NotNull]
		public static string GLOBAL_CLOSE
		{
			get { return RC.GetStr("GLOBAL_CLOSE"); }
		}

		[NotNull]
		public static string GLOBAL_COLLABORATE
		{
			get { return RC.GetStr("GLOBAL_COLLABORATE"); }
		}

		[NotNull]
		public static string GLOBAL_COMPANY
		{
			get { return RC.GetStr("GLOBAL_COMPANY"); }
		}

		[NotNull]
		public static string GLOBAL_CONCRETE
		{
			get { return RC.GetStr("GLOBAL_CONCRETE"); }
		}

		[NotNull]
		public static string GLOBAL_CONVEYING_SYS
		{
			get { return RC.GetStr("GLOBAL_CONVEYING_SYS"); }
		}

		[NotNull]
		public static string GLOBAL_CREATION_DATE
		{
			get { return RC.GetStr("GLOBAL_CREATION_DATE"); }
		}

		[NotNull]
		public static string GLOBAL_ZENLELIX_ERR
		{
			// This member sits between GLOBAL_CREATION_DATE and GLOBAL_DAYS, outside the
			// alphabetical run of its neighbours. Member order in a C# class does not affect
			// anything here, because lookup depends only on the key literal.
			get { return RC.GetStr("GLOBAL_ZENLELIX_ERR"); }
		}

		[NotNull]
		public static string GLOBAL_DAYS
		{
			get { return RC.GetStr("GLOBAL_DAYS"); }
		}

		[NotNull]
		public static string GLOBAL_DELAY
		{
			get { return RC.GetStr("GLOBAL_DELAY"); }
		}

		[NotNull]
		public static string GLOBAL_DELETE
		{
			get { return RC.GetStr("GLOBAL_DELETE"); }
		}

		[NotNull]
		public static string GLOBAL_DOORS_WINDOWS
		{
			get { return RC.GetStr("GLOBAL_DOORS_WINDOWS"); }
		}

		[NotNull]
		public static string GLOBAL_DUPLICATE_PROJECT([NotNull] object arg0)
		{
			// GLOBAL_DUPLICATE_PROJECT takes one argument, while GLOBAL_DUPLICATES_NOT_ALLOWED
			// below is a property. Their keys are distinct strings, so the two must stay spelled
			// apart to reach different entries.
			return RC.GetStr("GLOBAL_DUPLICATE_PROJECT", new object[] { arg0 });
		}

		[NotNull]
		public static string GLOBAL_DUPLICATES_NOT_ALLOWED
		{
			get { return RC.GetStr("GLOBAL_DUPLICATES_NOT_ALLOWED"); }
		}

		[NotNull]
		public static string GLOBAL_ECS_DOWNLOAD
		{
			get { return RC.GetStr("GLOBAL_ECS_DOWNLOAD"); }
		}

		[NotNull]
		public static string GLOBAL_ELECTRICAL
		{
			get { return RC.GetStr("GLOBAL_ELECTRICAL"); }
		}

		[NotNull]
		public static string GLOBAL_EMPTY
		{
			// Despite its name, this getter does not return string.Empty itself. It looks up its
			// key like every other property, so its value is whatever RC.GetStr returns for that
			// key.
			get { return RC.GetStr("GLOBAL_EMPTY"); }
		}

		[NotNull]
		public static string GLOBAL_EQUIPMENT
		{
			get { return RC.GetStr("GLOBAL_EQUIPMENT"); }
		}

		[NotNull]
		public static string GLOBAL_EST_CURRENTLY_IN_USE([NotNull] object arg0)
		{
			// This is the one-argument form: the array holds arg0 alone.
			return RC.GetStr("GLOBAL_EST_CURRENTLY_IN_USE", new object[] { arg0 });
		}

		[NotNull]
		public static string GLOBAL_EST_CURRENTLY_IN_USE_BY([NotNull] object arg0, [NotNull] object arg1)
		{
			// The _BY variant packs two values in the order received. A call with (p, q) sends an
			// array with p at index 0 and q at index 1, so swapping the arguments at a call site
			// swaps their positions for RC.GetStr.
			return RC.GetStr("GLOBAL_EST_CURRENTLY_IN_USE_BY", new object[] { arg0, arg1 });
		}

		[NotNull]
		public static string GLOBAL_ESTIMATE
		{
			get { return RC.GetStr("GLOBAL_ESTIMATE"); }
		}

		[NotNull]
		public static string GLOBAL_ESTIMATE_IMAGES
		{
			get { return RC.GetStr("GLOBAL_ESTIMATE_IMAGES"); }
		}

		[NotNull]
		public static string GLOBAL_ESTIMATES
		{
			get { return RC.GetStr("GLOBAL_ESTIMATES"); }
		}

		[NotNull]
		public static string GLOBAL_FILE_NUMBER
		{
			get { return RC.GetStr("GLOBAL_FILE_NUMBER"); }
		}

		[NotNull]
		public static string GLOBAL_FILTER_DELETED
		{
			get { return RC.GetStr("GLOBAL_FILTER_DELETED"); }
		}

		[NotNull]
		public static string GLOBAL_FILTER_NAME
		{
			get { return RC.GetStr("GLOBAL_FILTER_NAME"); }
		}

		[NotNull]
		public static string GLOBAL_FILTER_NAME_BLANK
		{
			// GLOBAL_FILTER_NAME and GLOBAL_FILTER_NAME_BLANK take no input. Only
			// GLOBAL_FILTER_NAME_IN_USE below accepts a value, which it wraps in a single-element
			// array.
			get { return RC.GetStr("GLOBAL_FILTER_NAME_BLANK"); }
		}

		[NotNull]
		public static string GLOBAL_FILTER_NAME_IN_USE([NotNull] object arg0)
		{
			return RC.GetStr("GLOBAL_FILTER_NAME_IN_USE", new object[] { arg0 });
		}

		[NotNull]
		public static string GLOBAL_FINISH
		{
			get { return RC.GetStr("GLOBAL_FINISH"); }
		}

		[NotNull]
		public static string GLOBAL_FINISHES
		{
			get { return RC.GetStr("GLOBAL_FINISHES"); }
		}

		[NotNull]
		public static string GLOBAL_FLAGS
		{
			get { return RC.GetStr("GLOBAL_FLAGS"); }
		}

		[NotNull]
		public static string GLOBAL_FROM
		{
			get { return RC.GetStr("GLOBAL_FROM"); }
		}

		[NotNull]
		public static string GLOBAL_FURNISHINGS
		{
			get { return RC.GetStr("GLOBAL_FURNISHINGS"); }
		}

		[NotNull]
		public static string GLOBAL_GENERAL_REQ
		{
			get { return RC.GetStr("GLOBAL_GENERAL_REQ"); }
		}

		[NotNull]
		public static string GLOBAL_HOME_PHONE
		{
			get { return RC.GetStr("GLOBAL_HOME_PHONE"); }
		}

		[NotNull]
		public static string GLOBAL_HOURS
		{
			get { return RC.GetStr("GLOBAL_HOURS"); }
		}

		[NotNull]
		public static string GLOBAL_ID
		{
			get { return RC.GetStr("GLOBAL_ID"); }
		}

		[NotNull]
		public static string GLOBAL_INSURED
		{
			get { return RC.GetStr("GLOBAL_INSURED"); }
		}

		[NotNull]
		public static string GLOBAL_INSURED_NAME
		{
			get { return RC.GetStr("GLOBAL_INSURED_NAME"); }
		}

		[NotNull]
		public static string GLOBAL_ITEM_SORT_BY
		{
			get { return RC.GetStr("GLOBAL_ITEM_SORT_BY"); }
		}

		[NotNull]
		public static string GLOBAL_ITV_AGRICULTURAL
		{
			get { return RC.GetStr("GLOBAL_ITV_AGRICULTURAL"); }
		}

		[NotNull]
		public static string GLOBAL_ITV_COMMERCIAL
		{
			get { return RC.GetStr("GLOBAL_ITV_COMMERCIAL"); }
		}

		[NotNull]
		public static string GLOBAL_ITV_CONDO_AB
		{
			get { return RC.GetStr("GLOBAL_ITV_CONDO_AB"); }
		}

		[NotNull]
		public static string GLOBAL_ITV_CONDO_BWI
		{
			get { return RC.GetStr("GLOBAL_ITV_CONDO_BWI"); }
		}

		[NotNull]
		public static string GLOBAL_ITV_MAN_HOME
		{
			get { return RC.GetStr("GLOBAL_ITV_MAN_HOME"); }
		}

		[NotNull]
		public static string GLOBAL_ITV_RESIDENTIAL
		{
			get { return RC.GetStr("GLOBAL_ITV_RESIDENTIAL"); }
		}

		[NotNull]
		public static string GLOBAL_LABEL
		{
			get { return RC.GetStr("GLOBAL_LABEL"); }
		}

		[NotNull]
		public static string GLOBAL_LAST_MOD_DATE
		{
			get { return RC.GetStr("GLOBAL_LAST_MOD_DATE"); }
		}

		[NotNull]
		public static string GLOBAL_MAPPED
		{
			get { return RC.GetStr("GLOBAL_MAPPED"); }
		}

		[NotNull]
		public static string GLOBAL_MASONRY
		{
			get { return RC.GetStr("GLOBAL_MASONRY"); }
		}

		[NotNull]
		public static string GLOBAL_MECHANICAL
		{
			get { return RC.GetStr("GLOBAL_MECHANICAL"); }
		}

		[NotNull]
		public static string GLOBAL_METALS
		{
			get { return RC.GetStr("GLOBAL_METALS"); }
		}

		[NotNull]
		public static string GLOBAL_MINUTES
		{
			get { return RC.GetStr("GLOBAL_MINUTES"); }
		}

		[NotNull]
		public static string GLOBAL_MULT_ECS_DOWNLOAD
		{
			get { return RC.GetStr("GLOBAL_MULT_ECS_DOWNLOAD"); }
		}

		[NotNull]
		public static string GLOBAL_NEED_VALUATIONS_MODULE([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2, [NotNull] object arg3)
		{
			// The four arguments go into a four-element array, arg0 at index 0 through arg3 at
			// index 3. None of the parameters has a default value, so every call site must supply
			// all four.
			return RC.GetStr("GLOBAL_NEED_VALUATIONS_MODULE", new object[] { arg0, arg1, arg2, arg3 });
		}

		[NotNull]
		public static string GLOBAL_NEW_PROJECT
		{
			get { return RC.GetStr("GLOBAL_NEW_PROJECT"); }
		}

		[NotNull]
		public static string GLOBAL_NO_PHASE_DATA
		{
			get { return RC.GetStr("GLOBAL_NO_PHASE_DATA"); }
		}

		[NotNull]
		public static string GLOBAL_NONE
		{
			// Code that compares a string against GLOBAL_NONE, GLOBAL_ANY or GLOBAL_UNKNOWN
			// compares against the text returned on that particular read, not against a
			// compile-time constant.
			get { return RC.GetStr("GLOBAL_NONE"); }
		}

		[NotNull]
		public static string GLOBAL_PHASE
		{
			get { return RC.GetStr("GLOBAL_PHASE"); }
		}

		[NotNull]
		public static string GLOBAL_PREDECESSORS
		{
			get { return RC.GetStr("GLOBAL_PREDECESSORS"); }
		}

		[NotNull]
		public static string GLOBAL_PROFILE
		{
			get { return RC.GetStr("GLOBAL_PROFILE"); }
		}

		[NotNull]
		public static string GLOBAL_PROGRESS_LOCK
		{
			get { return RC.GetStr("GLOBAL_PROGRESS_LOCK"); }
		}

		[NotNull]
		public static string GLOBAL_PROJ_ALREADY_IN_USE([NotNull] object arg0, [NotNull] object arg1)
		{
			// GLOBAL_PROJ_ALREADY_IN_USE takes two values, while GLOBAL_PROJ_CURRENTLY_IN_USE
			// below takes one. They are separate keys, so moving a caller from one to the other
			// also changes how many values it must supply.
			return RC.GetStr("GLOBAL_PROJ_ALREADY_IN_USE", new object[] { arg0, arg1 });
		}

		[NotNull]
		public static string GLOBAL_PROJ_CURRENTLY_IN_USE([NotNull] object arg0)
		{
			return RC.GetStr("GLOBAL_PROJ_CURRENTLY_IN_USE", new object[] { arg0 });
		}

		[NotNull]
		public static string GLOBAL_PROJ_NAME
		{
			get { return RC.GetStr("GLOBAL_PROJ_NAME"); }
		}

		[NotNull]
		public static string GLOBAL_PROJ_NAME_INCOMPLETE
		{
			get { return RC.GetStr("GLOBAL_PROJ_NAME_INCOMPLETE"); }
		}

		[NotNull]
		public static string GLOBAL_PROJ_SL_DELETE_INCL_ASSIGN([NotNull] object arg0)
		{
			return RC.GetStr("GLOBAL_PROJ_SL_DELETE_INCL_ASSIGN", new object[] { arg0 });
		}

		[NotNull]
		public static string GLOBAL_PROJ_SL_DELETE_ITEMS
		{
			get { return RC.GetStr("GLOBAL_PROJ_SL_DELETE_ITEMS"); }
		}

		[NotNull]
		public static string GLOBAL_QR
		{
			get { return RC.GetStr("GLOBAL_QR"); }
		}

		[NotNull]
		public static string GLOBAL_REMOVED
		{
			get { return RC.GetStr("GLOBAL_REMOVED"); }
		}

		[NotNull]
		public static string GLOBAL_RESOURCES
		{
			get { return RC.GetStr("GLOBAL_RESOURCES"); }
		}

		[NotNull]
		public static string GLOBAL_RESTORE
		{
			get { return RC.GetStr("GLOBAL_RESTORE"); }
		}

		[NotNull]
		public static string GLOBAL_RETRIEVE
		{
			get { return RC.GetStr("GLOBAL_RETRIEVE"); }
		}

		[NotNull]
		public static string GLOBAL_ROOF_MEASUREMENT_REQUEST
		{
			get { return RC.GetStr("GLOBAL_ROOF_MEASUREMENT_REQUEST"); }
		}

		[NotNull]
		public static string GLOBAL_ROOF_MEASUREMENT_USER_SPECIFIED([NotNull] object arg0)
		{
			// The _USER_SPECIFIED form takes a value, while GLOBAL_ROOF_MEASUREMENT_REQUEST above
			// is a plain property. Each uses its own key literal.
			return RC.GetStr("GLOBAL_ROOF_MEASUREMENT_USER_SPECIFIED", new object[] { arg0 });
		}

		[NotNull]
		public static string GLOBAL_SCHEDULE
		{
			get { return RC.GetStr("GLOBAL_SCHEDULE"); }
		}

		[NotNull]
		public static string GLOBAL_SELECT_IMAGES
		{
			get { return RC.GetStr("GLOBAL_SELECT_IMAGES"); }
		}

		[NotNull]
		public static string GLOBAL_SEND
		{
			get { return RC.GetStr("GLOBAL_SEND"); }
		}

		[NotNull]
		public static string GLOBAL_SITE_CONST
		{
			get { return RC.GetStr("GLOBAL_SITE_CONST"); }
		}

		[NotNull]
		public static string GLOBAL_SKETCH_TEMPLATE
		{
			get { return RC.GetStr("GLOBAL_SKETCH_TEMPLATE"); }
		}

		[NotNull]
		public static string GLOBAL_SMART_LIST
		{
			get { return RC.GetStr("GLOBAL_SMART_LIST"); }
		}

		[NotNull]
		public static string GLOBAL_SPECIAL_CONST
		{
			get { return RC.GetStr("GLOBAL_SPECIAL_CONST"); }
		}

		[NotNull]
		public static string GLOBAL_SPECIALTIES
		{
			get { return RC.GetStr("GLOBAL_SPECIALTIES"); }
		}

		[NotNull]
		public static string GLOBAL_SPECIFY_VALID_DIRECTORY
		{
			// This getter only returns text for its key. It does not inspect or check any
			// directory.
			get { return RC.GetStr("GLOBAL_SPECIFY_VALID_DIRECTORY"); }
		}

		[NotNull]
		public static string GLOBAL_START
		{
			get { return RC.GetStr("GLOBAL_START"); }
		}

		[NotNull]
		public static string GLOBAL_STATUS
		{
			get { return RC.GetStr("GLOBAL_STATUS"); }
		}

		[NotNull]
		public static string GLOBAL_SUBTOTALS
		{
			get { return RC.GetStr("GLOBAL_SUBTOTALS"); }
		}

		[NotNull]
		public static string GLOBAL_SYSTEM
		{
			get { return RC.GetStr("GLOBAL_SYSTEM"); }
		}

		[NotNull]
		public static string GLOBAL_TASK
		{
			get { return RC.GetStr("GLOBAL_TASK"); }
		}

		[NotNull]
		public static string GLOBAL_THERMAL_MOISTURE
		{
			get { return RC.GetStr("GLOBAL_THERMAL_MOISTURE"); }
		}

		[NotNull]
		public static string GLOBAL_TO
		{
			get { return RC.GetStr("GLOBAL_TO"); }
		}

		[NotNull]
		public static string GLOBAL_TYPE
		{
			get { return RC.GetStr("GLOBAL_TYPE"); }
		}

		[NotNull]
		public static string GLOBAL_UNKNOWN
		{
			get { return RC.GetStr("GLOBAL_UNKNOWN"); }
		}

		[NotNull]
		public static string GLOBAL_UPDATED([NotNull] object arg0)
		{
			// Each call allocates its own array, and the class keeps no fields. Concurrent callers
			// therefore share nothing inside these members; any sharing can only happen inside
			// RC.GetStr.
			return RC.GetStr("GLOBAL_UPDATED", new object[] { arg0 });
		}

		[NotNull]
		public static string GLOBAL_VAL_CURRENTLY_IN_USE([NotNull] object arg0)
		{
			// GLOBAL_EST_CURRENTLY_IN_USE, GLOBAL_PROJ_CURRENTLY_IN_USE and this member each take
			// one argument but pass different keys. Choosing among them selects the entry; the
			// argument handling is identical.
			return RC.GetStr("GLOBAL_VAL_CURRENTLY_IN_USE", new object[] { arg0 });
		}

		[NotNull]
		public static string GLOBAL_VALUATION
		{
			get { return RC.GetStr("GLOBAL_VALUATION"); }
		}

		[NotNull]
		public static string GLOBAL_VALUATION360
		{
			// GLOBAL_VALUATION, GLOBAL_VALUATION360, GLOBAL_VALUATIONS and GLOBAL_VALUATIONS360
			// are four separate keys. A caller picking the singular or the 360 form reaches a
			// different entry each time.
			get { return RC.GetStr("GLOBAL_VALUATION360"); }
		}

		[NotNull]
		public static string GLOBAL_VALUATIONS
		{
			get { return RC.GetStr("GLOBAL_VALUATIONS"); }
		}

		[NotNull]
		public static string GLOBAL_VALUATIONS360
		{
			get { return RC.GetStr("GLOBAL_VALUATIONS360"); }
		}

		[NotNull]
		public static string GLOBAL_WALL
		{
			get { return RC.GetStr("GLOBAL_WALL"); }
		}

		[NotNull]
		public static string GLOBAL_WOOD_PLASTICS
		{
			get { return RC.GetStr("GLOBAL_WOOD_PLASTICS"); }
		}

		[NotNull]
		public static string GLOBAL_WORKORDER
		{
			get { return RC.GetStr("GLOBAL_WORKORDER"); }
		}

		[NotNull]
		public static string GLOBAL_XACTINFO
		{
			get { return RC.GetStr("GLOBAL_XACTINFO"); }
		}

		[NotNull]
		public static string GO_TO_NEXT_MONTH
		{
			// The seven GO_TO_ properties follow the same pattern. Each key matches its property
			// name, and none takes a date or count; any such value must be handled by the caller.
			get { return RC.GetStr("GO_TO_NEXT_MONTH"); }
		}

		[NotNull]
		public static string GO_TO_NEXT_WEEK
		{
			get { return RC.GetStr("GO_TO_NEXT_WEEK"); }
		}

		[NotNull]
		public static string GO_TO_NEXT_YEAR
		{
			get { return RC.GetStr("GO_TO_NEXT_YEAR"); }
		}

		[NotNull]
		public static string GO_TO_PREVIOUS_MONTH
		{
			get { return RC.GetStr("GO_TO_PREVIOUS_MONTH"); }
		}

		[NotNull]
		public static string GO_TO_PREVIOUS_WEEK
		{
			get { return RC.GetStr("GO_TO_PREVIOUS_WEEK"); }
		}

		[NotNull]
		public static string GO_TO_PREVIOUS_YEAR
		{
			get { return RC.GetStr("GO_TO_PREVIOUS_YEAR"); }
		}

		[NotNull]
		public static string GO_TO_TODAY
		{
			get { return RC.GetStr("GO_TO_TODAY"); }
		}

		[NotNull]
		public static string GOES_CEIL
		{
			// The four GOES_ properties return one looked-up string each. Nothing here relates
			// them to one another or chooses among them.
			get { return RC.GetStr("GOES_CEIL"); }
		}

		[NotNull]
		public static string GOES_FLR
		{
			get { return RC.GetStr("GOES_FLR"); }
		}

		[NotNull]
		public static string GOES_FLR_CEIL
		{
			get { return RC.GetStr("GOES_FLR_CEIL"); }
		}

		[NotNull]
		public static string GOES_NEITHER
		{
			get { return RC.GetStr("GOES_NEITHER"); }
		}

		[NotNull]
		public static string GOOGLE
		{
			get { return RC.GetStr("GOOGLE"); }
		}

		[NotNull]
		public static string GRACE_LOGINS_WITHOUT_CONNECTING([NotNull] object arg0)
		{
			// The argument is not turned into text here. GRACE_LOGINS_WITHOUT_CONNECTING(3) sends
			// an array whose only element is the boxed int 3, and any formatting happens in
			// RC.GetStr.
			return RC.GetStr("GRACE_LOGINS_WITHOUT_CONNECTING", new object[] { arg0 });
		}

		[NotNull]
		public static string GRAM_ABBREVIATION
		{
			get { return RC.GetStr("GRAM_ABBREVIATION"); }
		}

		[NotNull]
		public static string GRAND_TOTAL
		{
			get { return RC.GetStr("GRAND_TOTAL"); }
		}

		[NotNull]
		public static string GRAPHIC([NotNull] object arg0)
		{
			// GRAPHIC needs one argument, so it cannot be read like the neighbouring properties.
			// Callers must invoke it with a value.
			return RC.GetStr("GRAPHIC", new object[] { arg0 });
		}

		[NotNull]
		public static string GREEN_UPGRADE_NOTE_NO_ASSOCIATIONS
		{
			get { return RC.GetStr("GREEN_UPGRADE_NOTE_NO_ASSOCIATIONS"); }
		}

		[NotNull]
		public static string GREEN_UPGRADE_NOTE_PWI_NO_ASSOCIATIONS
		{
			get { return RC.GetStr("GREEN_UPGRADE_NOTE_PWI_NO_ASSOCIATIONS"); }
		}

		[NotNull]
		public static string GREEN_UPGRADE_NOTE_PWI_W_ASSOCIATIONS([NotNull] object arg0)
		{
			// The PWI_W_ and W_ASSOCIATIONS forms each take one value. Their NO_ASSOCIATIONS
			// counterparts above are properties, so the two kinds of member are not
			// interchangeable at a call site.
			return RC.GetStr("GREEN_UPGRADE_NOTE_PWI_W_ASSOCIATIONS", new object[] { arg0 });
		}

		[NotNull]
		public static string GREEN_UPGRADE_NOTE_W_ASSOCIATIONS([NotNull] object arg0)
		{
			return RC.GetStr("GREEN_UPGRADE_NOTE_W_ASSOCIATIONS", new object[] { arg0 });
		}

		[NotNull]
		public static string GROUP_INFO
		{
			get { return RC.GetStr("GROUP_INFO"); }
		}

		[NotNull]
		public static string GROUP_PAYMENT
		{
			get { return RC.GetStr("GROUP_PAYMENT"); }
		}

		[NotNull]
		public static string GROUPED_BY_COLON
		{
			// The getter adds no colon or other punctuation itself. Any punctuation in
			// GROUPED_BY_COLON or GROUPING_ELLIPSES comes only from the looked-up text.
			get { return RC.GetStr("GROUPED_BY_COLON"); }
		}

		[NotNull]
		public static string GROUPING_COLUMN
		{
			get { return RC.GetStr("GROUPING_COLUMN"); }
		}

		[NotNull]
		public static string GROUPING_ELLIPSES
		{
			get { return RC.GetStr("GROUPING_ELLIPSES"); }
		}

		[NotNull]
		public static string GROUPING_FILTER
		{
			// GROUPING_FILTER is the last member. A new member in this style needs the
			// NotNull-marked signature, a key literal spelled like its name as in every shown
			// member, and, if it takes values, an array built in parameter order.
			get { return RC.GetStr("GROUPING_FILTER"); }
		}
	}
}
