using System;
namespace Ixrerio.Data.Res {
	public static partial class RS {
		///<summary>Global Tasks ({0})</summary>
		[global::Core.Sys.NotNull]
		public static string PROJMAN_UI_GLOBAL_TASKS {
			// The summary text has a {0} slot, but this property passes only the key. The caller
			// must fill in the count itself, or the braces may show through.
			get { return RC.GetStr("PROJMAN_UI_GLOBAL_TASKS"); }
		}

		///<summary>{0} Phases</summary>
		[global::Core.Sys.NotNull]
		public static string PROJMAN_UI_GROUP_PHASE {
			// Only the key is passed to RC.GetStr. Callers put the phase label into {0}
			// themselves, and that label comes before the word "Phases".
			get { return RC.GetStr("PROJMAN_UI_GROUP_PHASE"); }
		}

		///<summary>An error was encountered while trying to convert '{0}' into valid predecessors.</summary>
		[global::Core.Sys.NotNull]
		public static string PROJMAN_UI_INVALID_PREDECESSORS {
			// The template comes back unfilled. The caller puts the predecessor text the user
			// typed into {0}.
			get { return RC.GetStr("PROJMAN_UI_INVALID_PREDECESSORS"); }
		}

		///<summary>Milestone - {0}</summary>
		[global::Core.Sys.NotNull]
		public static string PROJMAN_UI_MILESTONE {
			// Callers format {0} with the milestone name. The property returns the raw template,
			// keeping the "Milestone - " prefix.
			get { return RC.GetStr("PROJMAN_UI_MILESTONE"); }
		}

		///<summary>Milestones</summary>
		[global::Core.Sys.NotNull]
		public static string PROJMAN_UI_MILESTONES {
			get { return RC.GetStr("PROJMAN_UI_MILESTONES"); }
		}

		///<summary>Name</summary>
		[global::Core.Sys.NotNull]
		public static string PROJMAN_UI_NAME {
			get { return RC.GetStr("PROJMAN_UI_NAME"); }
		}

		///<summary>{0} day</summary>
		[global::Core.Sys.NotNull]
		public static string PROJMAN_UI_ONE_DAY {
			// Callers supply the day count for {0}. The other duration texts (week, months) are
			// fixed strings with no slot.
			get { return RC.GetStr("PROJMAN_UI_ONE_DAY"); }
		}

		///<summary>1 month</summary>
		[global::Core.Sys.NotNull]
		public static string PROJMAN_UI_ONE_MONTH {
			get { return RC.GetStr("PROJMAN_UI_ONE_MONTH"); }
		}

		///<summary>1 week</summary>
		[global::Core.Sys.NotNull]
		public static string PROJMAN_UI_ONE_WEEK {
			get { return RC.GetStr("PROJMAN_UI_ONE_WEEK"); }
		}

		///<summary>Predecessor(s)</summary>
		[global::Core.Sys.NotNull]
		public static string PROJMAN_UI_PREDECESSORS {
			get { return RC.GetStr("PROJMAN_UI_PREDECESSORS"); }
		}

		///<summary>Resource</summary>
		[global::Core.Sys.NotNull]
		public static string PROJMAN_UI_RESOURCE {
			get { return RC.GetStr("PROJMAN_UI_RESOURCE"); }
		}

		///<summary>An error was encountered while saving the schedule.</summary>
		[global::Core.Sys.NotNull]
		public static string PROJMAN_UI_SAVE_SCHEDULE_ERROR {
			get { return RC.GetStr("PROJMAN_UI_SAVE_SCHEDULE_ERROR"); }
		}

		///<summary>An error was encountered while saving the task.</summary>
		[global::Core.Sys.NotNull]
		public static string PROJMAN_UI_SAVE_TASK_ERROR {
			get { return RC.GetStr("PROJMAN_UI_SAVE_TASK_ERROR"); }
		}

		///<summary>Schedule Editor for File {0}</summary>
		[global::Core.Sys.NotNull]
		public static string PROJMAN_UI_SCHEDULE_EDITOR {
			// {0} is the file shown in the editor title. No value is passed here, so the caller
			// formats it.
			get { return RC.GetStr("PROJMAN_UI_SCHEDULE_EDITOR"); }
		}

		///<summary>You must specify a name for this schedule.</summary>
		[global::Core.Sys.NotNull]
		public static string PROJMAN_UI_SCHEDULE_NAME_REQUIRED {
			get { return RC.GetStr("PROJMAN_UI_SCHEDULE_NAME_REQUIRED"); }
		}

		///<summary>Schedule Phases ({0})</summary>
		[global::Core.Sys.NotNull]
		public static string PROJMAN_UI_SCHEDULE_PHASES {
			// The bracketed {0} is left for the caller, as with the global and user task headings.
			get { return RC.GetStr("PROJMAN_UI_SCHEDULE_PHASES"); }
		}

		///<summary>Schedule Viewer</summary>
		[global::Core.Sys.NotNull]
		public static string PROJMAN_UI_SCHEDULE_VIEWER {
			get { return RC.GetStr("PROJMAN_UI_SCHEDULE_VIEWER"); }
		}

		///<summary>6 months</summary>
		[global::Core.Sys.NotNull]
		public static string PROJMAN_UI_SIX_MONTHS {
			get { return RC.GetStr("PROJMAN_UI_SIX_MONTHS"); }
		}

		///<summary>Start</summary>
		[global::Core.Sys.NotNull]
		public static string PROJMAN_UI_START {
			get { return RC.GetStr("PROJMAN_UI_START"); }
		}

		///<summary>We couldn't save your task because {0} conflicting task(s) were found.
		///Would you like to add these conflicts as dependents.</summary>
		[global::Core.Sys.NotNull]
		public static string PROJMAN_UI_TASK_CONFLICTS {
			get { return RC.GetStr("PROJMAN_UI_TASK_CONFLICTS"); }
		}

		///<summary>Description</summary>
		[global::Core.Sys.NotNull]
		public static string PROJMAN_UI_TEMPLATE_DESCRIPTION {
			get { return RC.GetStr("PROJMAN_UI_TEMPLATE_DESCRIPTION"); }
		}

		///<summary>Template Editor for File {0}</summary>
		[global::Core.Sys.NotNull]
		public static string PROJMAN_UI_TEMPLATE_EDITOR {
			// The template editor title has the same {0} file slot as the schedule editor. Only
			// the key is passed, so the caller fills it in.
			get { return RC.GetStr("PROJMAN_UI_TEMPLATE_EDITOR"); }
		}

		///<summary>Name</summary>
		[global::Core.Sys.NotNull]
		public static string PROJMAN_UI_TEMPLATE_NAME {
			get { return RC.GetStr("PROJMAN_UI_TEMPLATE_NAME"); }
		}

		///<summary>Template Viewer</summary>
		[global::Core.Sys.NotNull]
		public static string PROJMAN_UI_TEMPLATE_VIEWER {
			get { return RC.GetStr("PROJMAN_UI_TEMPLATE_VIEWER"); }
		}

		///<summary>3 months</summary>
		[global::Core.Sys.NotNull]
		public static string PROJMAN_UI_THREE_MONTHS {
			get { return RC.GetStr("PROJMAN_UI_THREE_MONTHS"); }
		}

		///<summary>2 months</summary>
		[global::Core.Sys.NotNull]
		public static string PROJMAN_UI_TWO_MONTHS {
			get { return RC.GetStr("PROJMAN_UI_TWO_MONTHS"); }
		}

		///<summary>2 weeks</summary>
		[global::Core.Sys.NotNull]
		public static string PROJMAN_UI_TWO_WEEKS {
			get { return RC.GetStr("PROJMAN_UI_TWO_WEEKS"); }
		}

		///<summary>User Tasks ({0})</summary>
		[global::Core.Sys.NotNull]
		public static string PROJMAN_UI_USER_TASKS {
			// The caller puts the user task count into {0}.
			get { return RC.GetStr("PROJMAN_UI_USER_TASKS"); }
		}

		///<summary>Validation failed - limiting duration selection to 24 hours maximum</summary>
		[global::Core.Sys.NotNull]
		public static string PROJMAN_UI_VALIDATION_FAILED {
			// The 24-hour limit named in this text is enforced by the code that shows it, not
			// here.
			get { return RC.GetStr("PROJMAN_UI_VALIDATION_FAILED"); }
		}

		///<summary>&lt;&lt;Work Time&gt;&gt;</summary>
		[global::Core.Sys.NotNull]
		public static string PROJMAN_WORK_TIME {
			get { return RC.GetStr("PROJMAN_WORK_TIME"); }
		}

		///<summary>Cancel</summary>
		[global::Core.Sys.NotNull]
		public static string PROJPLSHARED_UI_CANCEL {
			get { return RC.GetStr("PROJPLSHARED_UI_CANCEL"); }
		}

		///<summary>Could not create the new project loss {0}</summary>
		[global::Core.Sys.NotNull]
		public static string PROJPLSHARED_UI_CANT_CREATE_PL([global::Core.Sys.NotNull] object arg0) {
			// This and the other methods with arguments pass the values on to RC.GetStr with the
			// key, so the value fills the text's {0} slot. arg0 is marked NotNull and should be
			// the project loss name.
			return RC.GetStr("PROJPLSHARED_UI_CANT_CREATE_PL", arg0);
		}

		///<summary>Close</summary>
		[global::Core.Sys.NotNull]
		public static string PROJPLSHARED_UI_CLOSE {
			get { return RC.GetStr("PROJPLSHARED_UI_CLOSE"); }
		}

		///<summary>Could not open the automatically selected project loss {0}</summary>
		[global::Core.Sys.NotNull]
		public static string PROJPLSHARED_UI_COULD_NOT_OPEN_PL([global::Core.Sys.NotNull] object arg0) {
			// arg0 fills {0} with the project loss that was picked automatically and could not be
			// opened.
			return RC.GetStr("PROJPLSHARED_UI_COULD_NOT_OPEN_PL", arg0);
		}

		///<summary>Created new project loss {0}</summary>
		[global::Core.Sys.NotNull]
		public static string PROJPLSHARED_UI_CREATED_PL([global::Core.Sys.NotNull] object arg0) {
			return RC.GetStr("PROJPLSHARED_UI_CREATED_PL", arg0);
		}

		///<summary>[Default]</summary>
		[global::Core.Sys.NotNull]
		public static string PROJPLSHARED_UI_DEF_SALES_TAX_NAME {
			// The text is a display name in brackets. Code that lists sales taxes by this text
			// relies on it matching the value shown to the user.
			get { return RC.GetStr("PROJPLSHARED_UI_DEF_SALES_TAX_NAME"); }
		}

		///<summary>Excludes</summary>
		[global::Core.Sys.NotNull]
		public static string PROJPLSHARED_UI_EXCLUDES {
			get { return RC.GetStr("PROJPLSHARED_UI_EXCLUDES"); }
		}

		///<summary>1}</summary>
		[global::Core.Sys.NotNull]
		public static string PROJPLSHARED_UI_FREQ_USED([global::Core.Sys.NotNull] object arg0) {
			// This method passes one argument to RC.GetStr under this key.
			return RC.GetStr("PROJPLSHARED_UI_FREQ_USED", arg0);
		}

		///<summary>Select Components to View/Use</summary>
		[global::Core.Sys.NotNull]
		public static string PROJPLSHARED_UI_FREQ_USED_SUB {
			get { return RC.GetStr("PROJPLSHARED_UI_FREQ_USED_SUB"); }
		}

		///<summary>Includes</summary>
		[global::Core.Sys.NotNull]
		public static string PROJPLSHARED_UI_INCLUDES {
			get { return RC.GetStr("PROJPLSHARED_UI_INCLUDES"); }
		}

		///<summary>The salvage value ({0}) entered is not valid.
		///Please enter a valid salvage value and try again.</summary>
		[global::Core.Sys.NotNull]
		public static string PROJPLSHARED_UI_INVALID_SALVAGE([global::Core.Sys.NotNull] object arg0) {
			// arg0 fills {0} with the salvage value the user entered, shown back inside the
			// parentheses.
			return RC.GetStr("PROJPLSHARED_UI_INVALID_SALVAGE", arg0);
		}

		///<summary>Non-unique sales tax overrides were identified in the current project loss.</summary>
		[global::Core.Sys.NotNull]
		public static string PROJPLSHARED_UI_NON_UNIQUE_SALES_TAXES {
			// The message text has no slot, so it does not name which override is repeated.
			get { return RC.GetStr("PROJPLSHARED_UI_NON_UNIQUE_SALES_TAXES"); }
		}

		///<summary>The currently used room was not found in the project loss.</summary>
		[global::Core.Sys.NotNull]
		public static string PROJPLSHARED_UI_NOT_FOUND_IN_PL {
			get { return RC.GetStr("PROJPLSHARED_UI_NOT_FOUND_IN_PL"); }
		}

		///<summary>Notes</summary>
		[global::Core.Sys.NotNull]
		public static string PROJPLSHARED_UI_NOTES {
			get { return RC.GetStr("PROJPLSHARED_UI_NOTES"); }
		}

		///<summary>Project loss {0} already exists.  Please select another file name.</summary>
		[global::Core.Sys.NotNull]
		public static string PROJPLSHARED_UI_PL_EXISTS([global::Core.Sys.NotNull] object arg0) {
			// The caller gives the file name that is already taken as arg0.
			return RC.GetStr("PROJPLSHARED_UI_PL_EXISTS", arg0);
		}

		///<summary>Quality</summary>
		[global::Core.Sys.NotNull]
		public static string PROJPLSHARED_UI_QUALITY {
			get { return RC.GetStr("PROJPLSHARED_UI_QUALITY"); }
		}

		///<summary>Reference</summary>
		[global::Core.Sys.NotNull]
		public static string PROJPLSHARED_UI_REFERENCE {
			get { return RC.GetStr("PROJPLSHARED_UI_REFERENCE"); }
		}

		///<summary>Sales Taxes</summary>
		[global::Core.Sys.NotNull]
		public static string PROJPLSHARED_UI_SALES_TAXES {
			get { return RC.GetStr("PROJPLSHARED_UI_SALES_TAXES"); }
		}

		///<summary>Sales Taxes (Selecting Taxes for New Items in {0})</summary>
		[global::Core.Sys.NotNull]
		public static string PROJPLSHARED_UI_ST_TITLE([global::Core.Sys.NotNull] object arg0) {
			// arg0 fills {0} with the place whose new items get the chosen taxes.
			return RC.GetStr("PROJPLSHARED_UI_ST_TITLE", arg0);
		}

		///<summary>Head Metal Type</summary>
		[global::Core.Sys.NotNull]
		public static string PRONG_HEAD_METAL_TYPE {
			get { return RC.GetStr("PRONG_HEAD_METAL_TYPE"); }
		}

		///<summary>4 Prong Platinum</summary>
		[global::Core.Sys.NotNull]
		public static string PRONG_METAL_4_PRONG_PLATINUM {
			get { return RC.GetStr("PRONG_METAL_4_PRONG_PLATINUM"); }
		}

		///<summary>4 Prong White Gold 14K</summary>
		[global::Core.Sys.NotNull]
		public static string PRONG_METAL_4_PRONG_WHITE_GOLD_14K {
			get { return RC.GetStr("PRONG_METAL_4_PRONG_WHITE_GOLD_14K"); }
		}

		///<summary>4 Prong White Gold 18K</summary>
		[global::Core.Sys.NotNull]
		public static string PRONG_METAL_4_PRONG_WHITE_GOLD_18K {
			get { return RC.GetStr("PRONG_METAL_4_PRONG_WHITE_GOLD_18K"); }
		}

		///<summary>6 Prong Platinum</summary>
		[global::Core.Sys.NotNull]
		public static string PRONG_METAL_6_PRONG_PLATINUM {
			get { return RC.GetStr("PRONG_METAL_6_PRONG_PLATINUM"); }
		}

		///<summary>6 Prong White Gold 14K</summary>
		[global::Core.Sys.NotNull]
		public static string PRONG_METAL_6_PRONG_WHITE_GOLD_14K {
			get { return RC.GetStr("PRONG_METAL_6_PRONG_WHITE_GOLD_14K"); }
		}

		///<summary>6 Prong White Gold 18K</summary>
		[global::Core.Sys.NotNull]
		public static string PRONG_METAL_6_PRONG_WHITE_GOLD_18K {
			get { return RC.GetStr("PRONG_METAL_6_PRONG_WHITE_GOLD_18K"); }
		}

		///<summary>Same as Original</summary>
		[global::Core.Sys.NotNull]
		public static string PRONG_METAL_SAME {
			get { return RC.GetStr("PRONG_METAL_SAME"); }
		}

		///<summary>Metal Type</summary>
		[global::Core.Sys.NotNull]
		public static string PRONG_OR_HEAD_METAL_TYPE {
			get { return RC.GetStr("PRONG_OR_HEAD_METAL_TYPE"); }
		}

		///<summary>4 Prong</summary>
		[global::Core.Sys.NotNull]
		public static string PRONG_STYLE_4_PRONG {
			get { return RC.GetStr("PRONG_STYLE_4_PRONG"); }
		}

		///<summary>6 Prong</summary>
		[global::Core.Sys.NotNull]
		public static string PRONG_STYLE_6_PRONG {
			get { return RC.GetStr("PRONG_STYLE_6_PRONG"); }
		}

		///<summary>Bezel</summary>
		[global::Core.Sys.NotNull]
		public static string PRONG_STYLE_BEZEL {
			get { return RC.GetStr("PRONG_STYLE_BEZEL"); }
		}

		///<summary>Lever Back</summary>
		[global::Core.Sys.NotNull]
		public static string PRONG_STYLE_LEVER_BACK {
			get { return RC.GetStr("PRONG_STYLE_LEVER_BACK"); }
		}

		///<summary>Plain or Hoop</summary>
		[global::Core.Sys.NotNull]
		public static string PRONG_STYLE_PLAIN_OR_HOOP {
			get { return RC.GetStr("PRONG_STYLE_PLAIN_OR_HOOP"); }
		}

		///<summary>Standard</summary>
		[global::Core.Sys.NotNull]
		public static string PRONG_STYLE_STANDARD {
			get { return RC.GetStr("PRONG_STYLE_STANDARD"); }
		}

		///<summary>Proof of Loss</summary>
		[global::Core.Sys.NotNull]
		public static string PROOF_OF_LOSS_REPORT {
			get { return RC.GetStr("PROOF_OF_LOSS_REPORT"); }
		}

		///<summary>Property</summary>
		[global::Core.Sys.NotNull]
		public static string PROPERTY {
			get { return RC.GetStr("PROPERTY"); }
		}

		///<summary>{0}
		///Data Collected {1}</summary>
		[global::Core.Sys.NotNull]
		public static string PROPERTY_ADDRESS {
			// Two slots, {0} and {1}, sit on separate lines. This is a property, so no values are
			// passed here and the caller must format both.
			get { return RC.GetStr("PROPERTY_ADDRESS"); }
		}

		///<summary>{0}
		///Data Collected in {1} Estimate</summary>
		[global::Core.Sys.NotNull]
		public static string PROPERTY_ADDRESS_DATA_COLLECTED_ESTIMATE([global::Core.Sys.NotNull] object arg0, [global::Core.Sys.NotNull] object arg1) {
			// arg0 fills the first line and arg1 the count or name after "in". This is the
			// singular form; the next method is the plural form of the same text.
			return RC.GetStr("PROPERTY_ADDRESS_DATA_COLLECTED_ESTIMATE", arg0, arg1);
		}

		///<summary>{0}
		///Data Collected in {1} Estimates</summary>
		[global::Core.Sys.NotNull]
		public static string PROPERTY_ADDRESS_DATA_COLLECTED_ESTIMATES([global::Core.Sys.NotNull] object arg0, [global::Core.Sys.NotNull] object arg1) {
			// This is the plural twin of the method above. Callers choose between the two by the
			// number of estimates, since the text does not inflect itself.
			return RC.GetStr("PROPERTY_ADDRESS_DATA_COLLECTED_ESTIMATES", arg0, arg1);
		}

		///<summary>Proof of Loss</summary>
		[global::Core.Sys.NotNull]
		public static string PROPERTY_ADJUSTERS_TRANSMITTAL {
			// This key's summary text is the same as PROOF_OF_LOSS_REPORT, but it is looked up
			// under its own key.
			get { return RC.GetStr("PROPERTY_ADJUSTERS_TRANSMITTAL"); }
		}

		///<summary>Property Report</summary>
		[global::Core.Sys.NotNull]
		public static string PROPERTY_REPORT {
			get { return RC.GetStr("PROPERTY_REPORT"); }
		}

		///<summary>Export to the following location:
		///{0}
		///failed.</summary>
		[global::Core.Sys.NotNull]
		public static string PSA_EXPORT_FAILED([global::Core.Sys.NotNull] object arg0) {
			// arg0 fills the line break–wrapped {0} with the export location that failed.
			return RC.GetStr("PSA_EXPORT_FAILED", arg0);
		}

		///<summary>Exports to certain locations failed.
		///An error occurred.</summary>
		[global::Core.Sys.NotNull]
		public static string PSA_EXPORT_FAILED_MULT {
			// The text has no slot and does not list the failed locations. PSA_EXPORT_SUCCESS_MULT
			// is the form that names them.
			get { return RC.GetStr("PSA_EXPORT_FAILED_MULT"); }
		}

		///<summary>Export failed to an unknown location.</summary>
		[global::Core.Sys.NotNull]
		public static string PSA_EXPORT_PATH_BAD {
			get { return RC.GetStr("PSA_EXPORT_PATH_BAD"); }
		}

		///<summary>Export to certain locations failed,
		///no location was selected.</summary>
		[global::Core.Sys.NotNull]
		public static string PSA_EXPORT_PATH_BAD_MULT {
			// This is for the case where some exports had no location selected. It takes no
			// arguments.
			get { return RC.GetStr("PSA_EXPORT_PATH_BAD_MULT"); }
		}

		///<summary>The export was successful.</summary>
		[global::Core.Sys.NotNull]
		public static string PSA_EXPORT_SUCCESS {
			get { return RC.GetStr("PSA_EXPORT_SUCCESS"); }
		}

		///<summary>Export to {0} succeeded.
		///Export to locations below failed.
		///{1}</summary>
		[global::Core.Sys.NotNull]
		public static string PSA_EXPORT_SUCCESS_MULT([global::Core.Sys.NotNull] object arg0, [global::Core.Sys.NotNull] object arg1) {
			// arg0 is the location that succeeded. arg1 goes on its own line after the failure
			// line and is meant to hold the list of failed locations.
			return RC.GetStr("PSA_EXPORT_SUCCESS_MULT", arg0, arg1);
		}

		///<summary>Add Filter</summary>
		[global::Core.Sys.NotNull]
		public static string PT_ADD_FILTER {
			get { return RC.GetStr("PT_ADD_FILTER"); }
		}

		///<summary>(All Categories)</summary>
		[global::Core.Sys.NotNull]
		public static string PT_ALL_CATS {
			get { return RC.GetStr("PT_ALL_CATS"); }
		}

		///<summary>Payment amount is below minimum ({0}).
		///Would you like to override the minimum and save this payment?</summary>
		[global::Core.Sys.NotNull]
		public static string PT_ARC_OVERRIDE_MIN([global::Core.Sys.NotNull] object arg0) {
			// arg0 fills {0} with the minimum amount. The text asks whether to override, so the
			// caller handles a yes or no reply.
			return RC.GetStr("PT_ARC_OVERRIDE_MIN", arg0);
		}

		///<summary>Actual Replacement Cost</summary>
		[global::Core.Sys.NotNull]
		public static string PT_ARC_TOOL_TIP_ACTUAL_REPLACEMENT_COST {
			get { return RC.GetStr("PT_ARC_TOOL_TIP_ACTUAL_REPLACEMENT_COST"); }
		}

		///<summary>ACV</summary>
		[global::Core.Sys.NotNull]
		public static string PT_ARC_TOOL_TIP_ACV {
			get { return RC.GetStr("PT_ARC_TOOL_TIP_ACV"); }
		}

		///<summary>ACV of All Items</summary>
		[global::Core.Sys.NotNull]
		public static string PT_ARC_TOOL_TIP_ACV_OF_ALL_ITEMS {
			get { return RC.GetStr("PT_ARC_TOOL_TIP_ACV_OF_ALL_ITEMS"); }
		}

		///<summary>Approved Repl. Cost</summary>
		[global::Core.Sys.NotNull]
		public static string PT_ARC_TOOL_TIP_APPROVED_REPLACEMENT_COST {
			get { return RC.GetStr("PT_ARC_TOOL_TIP_APPROVED_REPLACEMENT_COST"); }
		}

		///<summary>Quantity Replaced</summary>
		[global::Core.Sys.NotNull]
		public static string PT_ARC_TOOL_TIP_QUANTITY_REPLACED {
			get { return RC.GetStr("PT_ARC_TOOL_TIP_QUANTITY_REPLACED"); }
		}

		///<summary>RC Benefits</summary>
		[global::Core.Sys.NotNull]
		public static string PT_ARC_TOOL_TIP_RC_BENEFITS {
			get { return RC.GetStr("PT_ARC_TOOL_TIP_RC_BENEFITS"); }
		}

		///<summary>RC Benefits for Replaced Items</summary>
		[global::Core.Sys.NotNull]
		public static string PT_ARC_TOOL_TIP_RC_BENEFITS_FOR_REPLACED_ITEMS {
			get { return RC.GetStr("PT_ARC_TOOL_TIP_RC_BENEFITS_FOR_REPLACED_ITEMS"); }
		}

		///<summary>Cancel</summary>
		[global::Core.Sys.NotNull]
		public static string PT_BUTTON_CANCEL {
			// Cancel, Close and Save texts are also defined under PROJPLSHARED keys. Each is
			// looked up under its own key, so each can be translated on its own.
			get { return RC.GetStr("PT_BUTTON_CANCEL"); }
		}

		///<summary>Close</summary>
		[global::Core.Sys.NotNull]
		public static string PT_BUTTON_CLOSE {
			get { return RC.GetStr("PT_BUTTON_CLOSE"); }
		}

		///<summary>Save</summary>
		[global::Core.Sys.NotNull]
		public static string PT_BUTTON_SAVE {
			get { return RC.GetStr("PT_BUTTON_SAVE"); }
		}

		///<summary>Upload</summary>
		[global::Core.Sys.NotNull]
		public static string PT_BUTTON_UPLOAD {
			get { return RC.GetStr("PT_BUTTON_UPLOAD"); }
		}

		///<summary>Cancel</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CANCEL_TOOLTIP {
			// The tooltip reads the same as the Cancel button text but is looked up separately.
			get { return RC.GetStr("PT_CANCEL_TOOLTIP"); }
		}

		///<summary>Can't Pay</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CANT_PAY {
			get { return RC.GetStr("PT_CANT_PAY"); }
		}

		///<summary>Actual Cash Value</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_ACV {
			get { return RC.GetStr("PT_CH_ACV"); }
		}

		///<summary>Additional Coverage</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_ADDITIONAL_COVERAGE {
			get { return RC.GetStr("PT_CH_ADDITIONAL_COVERAGE"); }
		}

		///<summary>Adj. Total</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_ADJTOT {
			get { return RC.GetStr("PT_CH_ADJTOT"); }
		}

		///<summary>Total</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_AMT {
			get { return RC.GetStr("PT_CH_AMT"); }
		}

		///<summary>Actual RC</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_ARC {
			get { return RC.GetStr("PT_CH_ARC"); }
		}

		///<summary>Actual RC Depr. Tax</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_ARC_TAX {
			get { return RC.GetStr("PT_CH_ARC_TAX"); }
		}

		///<summary>Actual RC Total</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_ARC_TOTAL {
			get { return RC.GetStr("PT_CH_ARC_TOTAL"); }
		}

		///<summary>Cost to Btwn $3k and $7.5k</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_BASE {
			// The summary shows this column's header text. It is looked up by key like the other
			// columns.
			get { return RC.GetStr("PT_CH_BASE"); }
		}

		///<summary>BSC</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_BSC {
			get { return RC.GetStr("PT_CH_BSC"); }
		}

		///<summary>Cat</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_CAT {
			get { return RC.GetStr("PT_CH_CAT"); }
		}

		///<summary>Chk #</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_CHKNUM {
			get { return RC.GetStr("PT_CH_CHKNUM"); }
		}

		///<summary>Date Paid</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_DATEPAID {
			get { return RC.GetStr("PT_CH_DATEPAID"); }
		}

		///<summary>Description</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_DESC {
			get { return RC.GetStr("PT_CH_DESC"); }
		}

		///<summary>Estimated Repl. Cost</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_ESTREM {
			get { return RC.GetStr("PT_CH_ESTREM"); }
		}

		///<summary>Est. Repl. Cost Total</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_ESTTOT {
			get { return RC.GetStr("PT_CH_ESTTOT"); }
		}

		///<summary>Grp</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_GRP {
			get { return RC.GetStr("PT_CH_GRP"); }
		}

		///<summary>RC Depreciation</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_NONRECDEP {
			get { return RC.GetStr("PT_CH_NONRECDEP"); }
		}

		///<summary>Notes</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_NOTES {
			get { return RC.GetStr("PT_CH_NOTES"); }
		}

		///<summary>Num</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_NUM {
			get { return RC.GetStr("PT_CH_NUM"); }
		}

		///<summary>O&amp;P</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_ONP {
			// The ampersand is escaped in the XML summary only. The lookup key has no ampersand.
			get { return RC.GetStr("PT_CH_ONP"); }
		}

		///<summary>Paid</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_PAID {
			get { return RC.GetStr("PT_CH_PAID"); }
		}

		///<summary>Participation %</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_PART {
			get { return RC.GetStr("PT_CH_PART"); }
		}

		///<summary>Coverage</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_PAYCOV {
			get { return RC.GetStr("PT_CH_PAYCOV"); }
		}

		///<summary>Pay #</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_PAYNUM {
			get { return RC.GetStr("PT_CH_PAYNUM"); }
		}

		///<summary>Type</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_PAYTYPE {
			get { return RC.GetStr("PT_CH_PAYTYPE"); }
		}

		///<summary>Pend. Chk</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_PENDPAY {
			get { return RC.GetStr("PT_CH_PENDPAY"); }
		}

		///<summary>Qty</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_QUANTITY {
			get { return RC.GetStr("PT_CH_QUANTITY"); }
		}

		///<summary>Recoverable Depreciation</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_RECDEP {
			get { return RC.GetStr("PT_CH_RECDEP"); }
		}

		///<summary>Repl. Cost</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_REPCOST {
			get { return RC.GetStr("PT_CH_REPCOST"); }
		}

		///<summary>Sales Retail</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_SALRETINS {
			get { return RC.GetStr("PT_CH_SALRETINS"); }
		}

		///<summary>Tax</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_TAX {
			get { return RC.GetStr("PT_CH_TAX"); }
		}

		///<summary>Upload</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CH_UPLOAD {
			get { return RC.GetStr("PT_CH_UPLOAD"); }
		}

		///<summary>Hide Groups</summary>
		[global::Core.Sys.NotNull]
		public static string PT_COLLAPSE_ALL {
			get { return RC.GetStr("PT_COLLAPSE_ALL"); }
		}

		///<summary>Hide Columns</summary>
		[global::Core.Sys.NotNull]
		public static string PT_COLLAPSE_ARC_COLUMNS {
			// This key and PT_COLLAPSE_COLUMNS share the same text but have separate keys. The
			// same holds for the expand pair below.
			get { return RC.GetStr("PT_COLLAPSE_ARC_COLUMNS"); }
		}

		///<summary>Hide Columns</summary>
		[global::Core.Sys.NotNull]
		public static string PT_COLLAPSE_COLUMNS {
			get { return RC.GetStr("PT_COLLAPSE_COLUMNS"); }
		}

		///<summary>Ctrl + A</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CTRL_A {
			get { return RC.GetStr("PT_CTRL_A"); }
		}

		///<summary>Ctrl + F</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CTRL_F {
			get { return RC.GetStr("PT_CTRL_F"); }
		}

		///<summary>Ctrl + G</summary>
		[global::Core.Sys.NotNull]
		public static string PT_CTRL_G {
			get { return RC.GetStr("PT_CTRL_G"); }
		}

		///<summary>Invalid date.</summary>
		[global::Core.Sys.NotNull]
		public static string PT_DATE_INVALID {
			get { return RC.GetStr("PT_DATE_INVALID"); }
		}

		///<summary>Yet to Deduct from Approved Repl. Cost: {0}</summary>
		[global::Core.Sys.NotNull]
		public static string PT_DEF_AMT_DUE([global::Core.Sys.NotNull] object arg0) {
			// arg0 fills {0} with the amount still to be deducted from the approved replacement
			// cost.
			return RC.GetStr("PT_DEF_AMT_DUE", arg0);
		}

		///<summary>Approved Repl. Cost</summary>
		[global::Core.Sys.NotNull]
		public static string PT_DEF_APPROVED_REP_COST {
			get { return RC.GetStr("PT_DEF_APPROVED_REP_COST"); }
		}

		///<summary>(Less prior payments)</summary>
		[global::Core.Sys.NotNull]
		public static string PT_DEF_LESS_PRIOR_PMTS {
			get { return RC.GetStr("PT_DEF_LESS_PRIOR_PMTS"); }
		}

		///<summary>Totals</summary>
		[global::Core.Sys.NotNull]
		public static string PT_DEF_TOTALS {
			get { return RC.GetStr("PT_DEF_TOTALS"); }
		}

		///<summary>&lt;&lt;ungrouped&gt;&gt;</summary>
		[global::Core.Sys.NotNull]
		public static string PT_DEF_UNGROUPED {
			// The angle brackets are escaped in the summary only. The text itself has double angle
			// brackets, matching PROJMAN_WORK_TIME.
			get { return RC.GetStr("PT_DEF_UNGROUPED"); }
		}

		///<summary>- {0}</summary>
		[global::Core.Sys.NotNull]
		public static string PT_DIRECT_REPLACEMENT_ABBREV_POST_APPEND([global::Core.Sys.NotNull] object arg0) {
			// The text starts with "- ", so the result is meant to be appended after an existing
			// label. arg0 goes after the dash.
			return RC.GetStr("PT_DIRECT_REPLACEMENT_ABBREV_POST_APPEND", arg0);
		}

		///<summary>A tax override with the same name already exists; please specify a new tax override name.</summary>
		[global::Core.Sys.NotNull]
		public static string PT_DUPLICATE_NAME {
			// This is shown when the tax override name matches one that already exists.
			get { return RC.GetStr("PT_DUPLICATE_NAME"); }
		}

		///<summary>Edit Filter</summary>
		[global::Core.Sys.NotNull]
		public static string PT_EDIT_FILTER {
			get { return RC.GetStr("PT_EDIT_FILTER"); }
		}

		///<summary>The tax override you are editing has an empty name; please enter a tax override name before saving.</summary>
		[global::Core.Sys.NotNull]
		public static string PT_EMPTY_NAME {
			// This is shown when the tax override name is empty.
			get { return RC.GetStr("PT_EMPTY_NAME"); }
		}

		///<summary>Error loading image</summary>
		[global::Core.Sys.NotNull]
		public static string PT_ERROR_LOADING_IMAGE {
			get { return RC.GetStr("PT_ERROR_LOADING_IMAGE"); }
		}

		///<summary>Show Groups</summary>
		[global::Core.Sys.NotNull]
		public static string PT_EXPAND_ALL {
			get { return RC.GetStr("PT_EXPAND_ALL"); }
		}

		///<summary>Show Columns</summary>
		[global::Core.Sys.NotNull]
		public static string PT_EXPAND_ARC_COLUMNS {
			get { return RC.GetStr("PT_EXPAND_ARC_COLUMNS"); }
		}

		///<summary>Show Columns</summary>
		[global::Core.Sys.NotNull]
		public static string PT_EXPAND_COLUMNS {
			get { return RC.GetStr("PT_EXPAND_COLUMNS"); }
		}

		///<summary>Payment Totals to Date for ACV and Deprecation</summary>
		[global::Core.Sys.NotNull]
		public static string PT_GH_ARC {
			get { return RC.GetStr("PT_GH_ARC"); }
		}

		///<summary>Total Depreciation Taken</summary>
		[global::Core.Sys.NotNull]
		public static string PT_GH_DEPRECIATION {
			get { return RC.GetStr("PT_GH_DEPRECIATION"); }
		}

		///<summary>Payment Totals to Date for RC Benefits</summary>
		[global::Core.Sys.NotNull]
		public static string PT_GH_RC_BENEFITS {
			get { return RC.GetStr("PT_GH_RC_BENEFITS"); }
		}

		///<summary>Go to Item</summary>
		[global::Core.Sys.NotNull]
		public static string PT_GO_TO_ITEM {
			get { return RC.GetStr("PT_GO_TO_ITEM"); }
		}

		///<summary> ({0} Error{0:'|s'})</summary>
		[global::Core.Sys.NotNull]
		public static string PT_GT_ERRORS([global::Core.Sys.NotNull] object arg0) {
			// The text starts with a space and uses {0} twice: once plain and once with a custom
			// format. arg0 should be a number for both uses, and it is passed once.
			return RC.GetStr("PT_GT_ERRORS", arg0);
		}

		///<summary>, ({0} Warning{0:'|s'})</summary>
		[global::Core.Sys.NotNull]
		public static string PT_GT_WARNINGS([global::Core.Sys.NotNull] object arg0) {
			// The text starts with ", " so it can follow the errors text. Like the errors text, it
			// uses {0} twice with a custom format, and arg0 is passed once.
			return RC.GetStr("PT_GT_WARNINGS", arg0);
		}

	} // RS
} // Ixrerio.Data.Res
