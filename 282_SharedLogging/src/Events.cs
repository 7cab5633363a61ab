/*
 * Defines the string values the loggers pass to AnalyticsEvent. AnalyticsEventType gives the
 * category, and the other classes give the specific event or a parameter value within it. Each
 * class wraps one string in a read-only Value and has a private constructor, so only its own
 * static properties can build instances. Each class implements IAnalyticsString through that
 * Value. Every static property builds a fresh object on each read, so values hold no shared state
 * and two reads are never the same reference. Internal members can be reached only from inside
 * this assembly, so outside code gets to them through the public logger methods.
 */
using System;

namespace Shared.Logging
{
	/// <summary>
	/// Category that every logger below passes as the first AnalyticsEvent argument. Each Value
	/// ends in a colon and a space, which the value classes do not. Navigation's text is "Page: "
	/// rather than its own name. All members are internal, so code outside the assembly cannot
	/// choose a category and must call a logger method instead.
	/// </summary>
	public class AnalyticsEventType : IAnalyticsString
	{
		public string Value { get; }

		/// <summary>
		/// Private, so the static properties are the only way to get an instance; adding a category
		/// means adding a property here.
		/// </summary>
		private AnalyticsEventType(string value)
		{
			Value = value;
		}

		/// <summary>
		/// Each read allocates a new instance with the same text, and no equality override is
		/// declared here, so compare instances by Value, not by reference.
		/// </summary>
		internal static AnalyticsEventType ApplicationState { get { return new AnalyticsEventType("App state: "); } }
		internal static AnalyticsEventType Feature { get { return new AnalyticsEventType("Feature: "); } }
		internal static AnalyticsEventType Networking { get { return new AnalyticsEventType("Networking: "); } }
		internal static AnalyticsEventType Setting { get { return new AnalyticsEventType("Setting: "); } }
		internal static AnalyticsEventType Navigation { get { return new AnalyticsEventType("Page: "); } }
		internal static AnalyticsEventType Queue { get { return new AnalyticsEventType("Queue: "); } }
		internal static AnalyticsEventType Info { get { return new AnalyticsEventType("Info: "); } }
	}

    /// <summary>
    /// Lifecycle values whose properties are public, so code outside this assembly can obtain them,
    /// even though AnalyticsEventType.ApplicationState, a category with the same name, is internal.
    /// </summary>
    public class ApplicationState : IAnalyticsString
	{
		public string Value { get; }

		private ApplicationState(string state)
		{
			Value = state;
		}

		public static ApplicationState EnterBackground { get { return new ApplicationState("Enter Background"); } }
		public static ApplicationState EnterForeground { get { return new ApplicationState("Enter Foreground"); } }
		public static ApplicationState MemoryWarning { get { return new ApplicationState("Memory Warning"); } }
		public static ApplicationState Terminate { get { return new ApplicationState("Terminate"); } }
		public static ApplicationState Instance { get { return new ApplicationState("Instance"); } }
	}

	/// <summary>
	/// Must be public because the public ProjectLogger methods ChangedEstimationMode and
	/// UserSetEstimationModeAsDefault take it as a parameter; both log its Value under the
	/// Estimation Mode key.
	/// </summary>
	public class EstimationMode : IAnalyticsString
	{
		public string Value { get; }

		private EstimationMode(string mode)
		{
			Value = mode;
		}

		/// <summary>
		/// Its text differs from Feature.ListView ("List View Applied"); the two are separate
		/// types, so the same property name does not clash.
		/// </summary>
		public static EstimationMode ListView { get { return new EstimationMode("List View"); } }
		public static EstimationMode Sketch { get { return new EstimationMode("Sketch"); } }
	}

	/// <summary>
	/// Specific feature events, passed as the second AnalyticsEvent argument; the loggers here pair
	/// them with AnalyticsEventType.Feature. Every member is internal, so only code in this
	/// assembly can name one.
	/// </summary>
	public class Feature : IAnalyticsString
	{
		public string Value { get; }

		private Feature(string feature)
		{
			Value = feature;
		}

		internal static Feature MapLoaded { get { return new Feature("Map Loaded"); } }
		internal static Feature StreetViewMetadata { get { return new Feature("Street View Metadata"); } }
		internal static Feature StreetViewImage { get { return new Feature("Street View Image"); } }

		internal static Feature CustomAlbumAdded { get { return new Feature("Custom Album Added"); } }
		internal static Feature CustomAlbumDeleted { get { return new Feature("Custom Album Deleted"); } }
		internal static Feature PhotoAdded { get { return new Feature("Photo Added"); } }
		internal static Feature PhotosAddedFromLibrary { get { return new Feature("Photos Added From Library"); } }
		internal static Feature PhotoDeleted { get { return new Feature("Photo Deleted"); } }
		internal static Feature VideoAdded { get { return new Feature("Video Added"); } }
		internal static Feature VideoDeleted { get { return new Feature("Video Deleted"); } }
		/// <summary>
		/// Several names differ from their text, as PhotoAnnotated's "Photo Annotation Added" or
		/// ProjectInfoDisplayed's "Displayed Project Info". When matching logged data back to a
		/// property, search by the text.
		/// </summary>
		internal static Feature PhotoAnnotated { get { return new Feature("Photo Annotation Added"); } }
		internal static Feature CameraOpened { get { return new Feature("Camera Opened"); } }
		internal static Feature ProjectCreated { get { return new Feature("Project Created"); } }
		internal static Feature ProjectOpened { get { return new Feature("Project Opened"); } }
		/// <summary>
		/// DownloadProject, UploadProject and DeleteProject serve as interval events: ProjectLogger
		/// logs a start and later an end with the same Feature, reading a new instance for each
		/// call.
		/// </summary>
		internal static Feature DownloadProject { get { return new Feature("Download Project"); } }
		internal static Feature UploadProject { get { return new Feature("Upload Project"); } }
		internal static Feature DeleteProject { get { return new Feature("Delete Project"); } }
		internal static Feature Refresh { get { return new Feature("Refresh"); } }

		internal static Feature ProfileSync { get { return new Feature("Profile Synced"); } }
		internal static Feature CompleteAndSend { get { return new Feature("Complete And Send"); } }
		internal static Feature AddressFromLocation { get { return new Feature("Address From Location"); } }

		internal static Feature ReportCreated { get { return new Feature("Report Created"); } }
		internal static Feature ReportLanguage { get { return new Feature("Report Language"); } }
		internal static Feature ResequenceLineItem { get { return new Feature("Report Resequence Line Items"); } }

		internal static Feature RequestPricelist { get { return new Feature("Request Price List"); } }

		internal static Feature AddLineItem { get { return new Feature("Added Line Item"); } }
		internal static Feature RemoveLineItem { get { return new Feature("Removed Line Item"); } }
		internal static Feature CreateCustomItemSelected { get { return new Feature("Create Custom Item Selected"); } }
		internal static Feature SuggestedItemsCategorySelected { get { return new Feature("Suggested Items Category Selected"); } }
		internal static Feature MaterialVendorPriceEdited { get { return new Feature("Material Vendor Price Edited"); } }

		internal static Feature ProjectSearch { get { return new Feature("Project Search"); } }
		internal static Feature RelatedSearch { get { return new Feature("Related Search"); } }
		internal static Feature ReferenceSearch { get { return new Feature("Reference Search"); } }

		/// <summary>
		/// RejectAssignment and BreakLock are also started and ended by ProjectLogger; the end goes
		/// through LogCompletion with a Complete flag.
		/// </summary>
		internal static Feature RejectAssignment { get { return new Feature("Reject Assignment"); } }
		internal static Feature BreakLock { get { return new Feature("Break Lock"); } }

		internal static Feature ApplyMacro { get { return new Feature("Apply Macro"); } }
		internal static Feature AddToMacro { get { return new Feature("Add to Macro"); } }

		/// <summary>
		/// One value per outcome pair: CreatedFieldAssignment and AcceptedAssignment log these with
		/// a true or false parameter rather than using separate values for yes and no.
		/// </summary>
		internal static Feature FieldAssignment { get { return new Feature("Field Assignment"); } }
		internal static Feature Assignment { get { return new Feature("Assignment"); } }
		/// <summary>
		/// ListFilter is shared by four ProjectLogger filter methods, so only their parameter keys
		/// tell the filter kinds apart within this one value.
		/// </summary>
		internal static Feature ListFilter { get { return new Feature("List Filter Applied"); } }
		internal static Feature ListSort { get { return new Feature("List Sort Applied"); } }
		internal static Feature ListView { get { return new Feature("List View Applied"); } }
		internal static Feature CloudPrint { get { return new Feature("Cloud Print Used"); } }
		internal static Feature OutsideVendorSelectedProject { get { return new Feature("Outside Vendor Selected Project"); } }

		internal static Feature NewSketch { get { return new Feature("New Sketch"); } }
		internal static Feature SketchView { get { return new Feature("Sketch View"); } }
		internal static Feature DimensionedRoomCreated { get { return new Feature("Dimensioned Room Created"); } }
		internal static Feature DimensionedRoofCreated { get { return new Feature("Dimensioned Roof Created"); } }
		internal static Feature DimensionedStairCreated { get { return new Feature("Dimensioned Stair Created"); } }
		internal static Feature Sketch2DToolSelected { get { return new Feature("Sketch 2D Tool Selected"); } }
		internal static Feature Sketch3DToolSelected { get { return new Feature("Sketch 3D Tool Selected"); } }
		internal static Feature SketchInteriorSensing { get { return new Feature("Sketch Interior Sensing"); } }
		internal static Feature SketchCarpetCutToolSelected { get { return new Feature("Sketch Carpet Cut Tool Selected"); } }
		internal static Feature SketchAnnotationToolSelected { get { return new Feature("Sketch Annotation Tool Selected"); } }
		internal static Feature SketchHomeSymbolSelected { get { return new Feature("Sketch Home Symbol Selected"); } }
		internal static Feature SketchRoadSymbolSelected { get { return new Feature("Sketch Road Symbol Selected"); } }
		internal static Feature SketchCamLaunched { get { return new Feature("SketchCam Launched"); } }
		internal static Feature SketchCamFinished { get { return new Feature("SketchCam Finished"); } }
		internal static Feature SketchCamCalibrated { get { return new Feature("SketchCam Calibrated"); } }

		internal static Feature TypeOfLossSelected { get { return new Feature("Type of Loss Selected"); } }
		internal static Feature CallPhone { get { return new Feature("Call Phone"); } }
		internal static Feature GetDirections { get { return new Feature("Get Directions"); } }
		internal static Feature ReferenceSearchItemViewDetails { get { return new Feature("Reference Search Item View Details"); } }
		internal static Feature ReferenceSearchContentsAction { get { return new Feature("Reference Search Contents Action"); } }
		internal static Feature ReferenceSearchStructuralAction { get { return new Feature("Reference Search Structural Action"); } }
		internal static Feature ReferenceSearchParentTopicSelected { get { return new Feature("Reference Search Parent Topic Selected"); } }
		internal static Feature ReferenceSearchHeaderSelected { get { return new Feature("Reference Search Header Selected"); } }
		internal static Feature ReferenceSearchHotSpot { get { return new Feature("Reference Hot Spot"); } }

		internal static Feature ContactDeleted { get { return new Feature("Contact Deleted"); } }

		internal static Feature LaborMinimumAdded { get { return new Feature("Labor Minimum Added"); } }

		internal static Feature VoiceSearch { get { return new Feature("Voice Search"); } }
		internal static Feature ContentsFilter { get { return new Feature("Contents Filter"); } }

		internal static Feature TipsSkipped { get { return new Feature("Tips Skipped"); } }

		internal static Feature ProjectInfoDisplayed { get { return new Feature("Displayed Project Info"); } }

		/// <summary>
		/// From here the properties use the expression-bodied form, which behaves like the get
		/// blocks above and builds a new instance on every read. Several of these texts are lower
		/// case after the first word, so match the exact string.
		/// </summary>
		internal static Feature PhotoDetailDrawerOpened => new Feature("Photo detail drawer opened");
		internal static Feature ShowAnnotationToggled => new Feature("Show annotation toggled");
		internal static Feature PhotosMovedToAlbum => new Feature("Photos moved to album");
		internal static Feature VoiceNoteAdded => new Feature("Voice note added");
		internal static Feature VoiceNoteStartedRecording => new Feature("Voice note started recording");
		internal static Feature VoiceNoteStoppedRecording => new Feature("Voice note stopped recording");
		internal static Feature VoiceNotePlayed => new Feature("Voice note played");
		internal static Feature VoiceNoteEdited => new Feature("Voice note edited");
		internal static Feature TextNoteAdded => new Feature("Text note added");
		internal static Feature TextNoteEdited => new Feature("Text note edited");
		internal static Feature VoiceNoteDeleted => new Feature("Voice note deleted");
		internal static Feature TextNoteDeleted => new Feature("Text note deleted");
		internal static Feature CustomFilterChipAdded => new Feature("Custom filter chip added");
		/// <summary>
		/// Logged with an EstimationMode value as a parameter; the two features share that
		/// parameter key and differ only in this value.
		/// </summary>
		internal static Feature EstimateModeToggle => new Feature("Toggled Estimatation Mode");
		internal static Feature EstimateModeDefault => new Feature("Default Estimatation Mode");
		internal static Feature AddressAdded => new Feature("Address Added");
		internal static Feature AddressUpdated => new Feature("Address Updated");
		internal static Feature PrivacyPolicyOpened => new Feature("Privacy policy opened");
		internal static Feature LicenseAgreementOpened => new Feature("License agreement opened");
		internal static Feature LoginLearnMoreOpened => new Feature("Login learn more opened");

		/// <summary>
		/// ProjectLogger.ImportedValbenixData logs this together with a ValbenixImportDestination
		/// and a photo count.
		/// </summary>
		internal static Feature ImportedValbenixData => new Feature("Imported Valbenix data");

		internal static Feature RecommendedItemsBottomSheetOpened => new Feature("Opened Recommended Items Bottom Sheet");
		internal static Feature RecommendedItemsBottomSheetClosed => new Feature("Closed Recommended Items Bottom Sheet");

        /// <summary>
        /// Both texts carry an "Object Recognition:" prefix inside the value itself, separate from
        /// any AnalyticsEventType prefix.
        /// </summary>
        internal static Feature ObjectRecognitionItemDeatilsOpened => new Feature("Object Recognition: Opened item details from bottom sheet");
        internal static Feature ObjectRecognitionNotYourItemOpened => new Feature("Object Recognition: Opened 'Not Your Item' from bottom sheet");
    }

    /// <summary>
    /// Where imported Valbenix data goes, recorded by ImportedValbenixData.
    /// </summary>
    public class ValbenixImportDestination : IAnalyticsString
	{
		public string Value { get; }

		private ValbenixImportDestination(string inputType)
		{
			Value = inputType;
		}

		/// <summary>
		/// Public so that callers outside this assembly can pass a destination to the public
		/// ProjectLogger.ImportedValbenixData; each read builds a new instance.
		/// </summary>
		public static ValbenixImportDestination ExistingEstimate => new ValbenixImportDestination("Existing Estimate");
		public static ValbenixImportDestination NewEstimate => new ValbenixImportDestination("New Estimate");
	}
}
