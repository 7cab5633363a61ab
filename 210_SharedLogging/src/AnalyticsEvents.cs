/*
 * Defines closed sets of analytics labels: each class wraps one fixed string in Value behind a
 * private constructor, so the only instances are the ones its static properties create.
 * AnalyticsEventType names an event's category and the other classes supply its detail.
 * QueueLogger pairs AnalyticsEventType.Queue with a Queue value, and SettingsLogger pairs
 * AnalyticsEventType.Setting with a Setting value. Every static property is expression-bodied, so
 * each read builds a fresh object and two reads are never the same reference. Newtonsoft.Json is
 * imported only for the attributes on NavigationPage.
 */
using Newtonsoft.Json;

namespace Shared.Logging
{
	/// <summary>
	/// Category half of an event. Every value ends with a colon and a space, unlike the detail
	/// classes below, so a new category should keep that trailing ": ". All members are internal,
	/// so code outside this assembly can't name a category directly.
	/// </summary>
	public class AnalyticsEventType : IAnalyticsString
	{
		/// <summary>
		/// There is no setter, so an instance's text never changes once a static property hands it
		/// out.
		/// </summary>
		public string Value { get; }

		/// <summary>
		/// Private by default, so the only categories are the static properties below. Adding one
		/// means adding a property here, not constructing one from outside.
		/// </summary>
		AnalyticsEventType(string value)
		{
			Value = value;
		}

		/// <summary>
		/// Expression-bodied, so every read runs the constructor again. No equality is overridden
		/// in this class, so AnalyticsEventType.Queue == AnalyticsEventType.Queue is false because
		/// there are two objects, while both Value strings, "Queue: ", are equal; compare by Value.
		/// </summary>
		internal static AnalyticsEventType ApplicationState => new AnalyticsEventType("App state: ");

		internal static AnalyticsEventType Feature => new AnalyticsEventType("Feature: ");

		internal static AnalyticsEventType Networking => new AnalyticsEventType("Networking: ");

		internal static AnalyticsEventType Setting => new AnalyticsEventType("Setting: ");

		/// <summary>
		/// Its text is "Page: " rather than the property's name, so search output by the text, not
		/// by "Navigation".
		/// </summary>
		internal static AnalyticsEventType Navigation => new AnalyticsEventType("Page: ");

		internal static AnalyticsEventType Queue => new AnalyticsEventType("Queue: ");

		internal static AnalyticsEventType Info => new AnalyticsEventType("Info: ");
	}

	/// <summary>
	/// Lifecycle states of the app, all public so callers in other assemblies can pass them. It
	/// shares its name with the AnalyticsEventType.ApplicationState property, but the two are
	/// different types and not interchangeable.
	/// </summary>
	public class ApplicationState : IAnalyticsString
	{
		public string Value { get; }

		ApplicationState(string state)
		{
			Value = state;
		}

		public static ApplicationState EnterBackground => new ApplicationState("Enter Background");

		public static ApplicationState EnterForeground => new ApplicationState("Enter Foreground");

		public static ApplicationState MemoryWarning => new ApplicationState("Memory Warning");

		public static ApplicationState Terminate => new ApplicationState("Terminate");
	}

	/// <summary>
	/// Two estimation modes, both public. Its ListView text, "List View", differs from
	/// Feature.ListView's "List View Applied", so equal property names across these classes don't
	/// mean equal text.
	/// </summary>
	public class EstimationMode : IAnalyticsString
	{
		public string Value { get; }

		EstimationMode(string mode)
		{
			Value = mode;
		}

		public static EstimationMode ListView => new EstimationMode("List View");

		public static EstimationMode Sketch => new EstimationMode("Sketch");
	}

	/// <summary>
	/// Detail values for feature-use events. Every member is internal, so only code in this
	/// assembly can name one. Property names and texts often differ: ProjectInfoDisplayed yields
	/// "Displayed Project Info" and AddLineItem yields "Added Line Item". Casing also varies
	/// between title case and sentence case, and nothing here normalises it; each text is used
	/// exactly as written.
	/// </summary>
	public class Feature : IAnalyticsString
	{
		public string Value { get; }

		Feature(string feature)
		{
			Value = feature;
		}

		internal static Feature MapLoaded => new Feature("Map Loaded");

		internal static Feature StreetViewMetadata => new Feature("Street View Metadata");

		internal static Feature StreetViewImage => new Feature("Street View Image");

		internal static Feature CustomAlbumAdded => new Feature("Custom Album Added");

		internal static Feature CustomAlbumDeleted => new Feature("Custom Album Deleted");

		internal static Feature PhotoAdded => new Feature("Photo Added");

		internal static Feature PhotoDeleted => new Feature("Photo Deleted");

		internal static Feature VideoAdded => new Feature("Video Added");

		internal static Feature VideoDeleted => new Feature("Video Deleted");

		/// <summary>
		/// The text adds a word the property name lacks: PhotoAnnotated reads "Photo Annotation
		/// Added".
		/// </summary>
		internal static Feature PhotoAnnotated => new Feature("Photo Annotation Added");

		internal static Feature CameraOpened => new Feature("Camera Opened");

		internal static Feature ProjectCreated => new Feature("Project Created");

		internal static Feature ProjectOpened => new Feature("Project Opened");

		internal static Feature DownloadProject => new Feature("Download Project");

		internal static Feature UploadProject => new Feature("Upload Project");

		internal static Feature DeleteProject => new Feature("Delete Project");

		internal static Feature Refresh => new Feature("Refresh");

		internal static Feature ProfileSync => new Feature("Profile Synced");

		internal static Feature CompleteAndSend => new Feature("Complete And Send");

		internal static Feature AddressFromLocation => new Feature("Address From Location");

		internal static Feature ReportCreated => new Feature("Report Created");

		internal static Feature ReportLanguage => new Feature("Report Language");

		/// <summary>
		/// The text begins with "Report" even though the property name doesn't: "Report Resequence
		/// Line Items".
		/// </summary>
		internal static Feature ResequenceLineItem => new Feature("Report Resequence Line Items");

		internal static Feature RequestPricelist => new Feature("Request Price List");

		internal static Feature AddLineItem => new Feature("Added Line Item");

		internal static Feature RemoveLineItem => new Feature("Removed Line Item");

		internal static Feature CreateCustomItemSelected => new Feature("Create Custom Item Selected");

		internal static Feature SuggestedItemsCategorySelected => new Feature("Suggested Items Category Selected");

		internal static Feature MaterialVendorPriceEdited => new Feature("Material Vendor Price Edited");

		internal static Feature ProjectSearch => new Feature("Project Search");

		internal static Feature RelatedSearch => new Feature("Related Search");

		internal static Feature ReferenceSearch => new Feature("Reference Search");

		internal static Feature RejectAssignment => new Feature("Reject Assignment");

		internal static Feature BreakLock => new Feature("Break Lock");

		internal static Feature ApplyMacro => new Feature("Apply Macro");

		internal static Feature AddToMacro => new Feature("Add to Macro");

		internal static Feature FieldAssignment => new Feature("Field Assignment");

		internal static Feature Assignment => new Feature("Assignment");

		internal static Feature ListFilter => new Feature("List Filter Applied");

		internal static Feature ListSort => new Feature("List Sort Applied");

		internal static Feature ListView => new Feature("List View Applied");

		internal static Feature CloudPrint => new Feature("Cloud Print Used");

		internal static Feature OutsideVendorSelectedProject => new Feature("Outside Vendor Selected Project");

		internal static Feature NewSketch => new Feature("New Sketch");

		internal static Feature SketchView => new Feature("Sketch View");

		internal static Feature DimensionedRoomCreated => new Feature("Dimensioned Room Created");

		internal static Feature DimensionedRoofCreated => new Feature("Dimensioned Roof Created");

		internal static Feature DimensionedStairCreated => new Feature("Dimensioned Stair Created");

		internal static Feature Sketch2DToolSelected => new Feature("Sketch 2D Tool Selected");

		internal static Feature Sketch3DToolSelected => new Feature("Sketch 3D Tool Selected");

		internal static Feature SketchCarpetCutToolSelected => new Feature("Sketch Carpet Cut Tool Selected");

		internal static Feature SketchAnnotationToolSelected => new Feature("Sketch Annotation Tool Selected");

		internal static Feature SketchHomeSymbolSelected => new Feature("Sketch Home Symbol Selected");

		internal static Feature SketchRoadSymbolSelected => new Feature("Sketch Road Symbol Selected");

		/// <summary>
		/// The three SketchCam properties write "SketchCam" as one word in their text, while
		/// NavigationPage.SketchCam writes "Sketch Cam" with a space.
		/// </summary>
		internal static Feature SketchCamLaunched => new Feature("SketchCam Launched");

		internal static Feature SketchCamFinished => new Feature("SketchCam Finished");

		internal static Feature SketchCamCalibrated => new Feature("SketchCam Calibrated");

		internal static Feature TypeOfLossSelected => new Feature("Type of Loss Selected");

		internal static Feature CallPhone => new Feature("Call Phone");

		internal static Feature GetDirections => new Feature("Get Directions");

		internal static Feature ReferenceSearchItemViewDetails => new Feature("Reference Search Item View Details");

		internal static Feature ReferenceSearchContentsAction => new Feature("Reference Search Contents Action");

		internal static Feature ReferenceSearchStructuralAction => new Feature("Reference Search Structural Action");

		internal static Feature ReferenceSearchParentTopicSelected => new Feature("Reference Search Parent Topic Selected");

		internal static Feature ReferenceSearchHeaderSelected => new Feature("Reference Search Header Selected");

		/// <summary>
		/// The text drops "Search": it is "Reference Hot Spot".
		/// </summary>
		internal static Feature ReferenceSearchHotSpot => new Feature("Reference Hot Spot");

		internal static Feature ContactDeleted => new Feature("Contact Deleted");

		internal static Feature LaborMinimumAdded => new Feature("Labor Minimum Added");

		internal static Feature VoiceSearch => new Feature("Voice Search");

		internal static Feature ContentsFilter => new Feature("Contents Filter");

		internal static Feature TipsSkipped => new Feature("Tips Skipped");

		internal static Feature ProjectInfoDisplayed => new Feature("Displayed Project Info");

		/// <summary>
		/// The texts from here through CustomFilterChipAdded are in sentence case, unlike most
		/// entries above.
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

		internal static Feature EstimateModeToggle => new Feature("Toggled Estimatation Mode");

		internal static Feature EstimateModeDefault => new Feature("Default Estimatation Mode");

		internal static Feature AddressAdded => new Feature("Address Added");

		internal static Feature AddressUpdated => new Feature("Address Updated");

		internal static Feature PrivacyPolicyOpened => new Feature("Privacy policy opened");

		internal static Feature LicenseAgreementOpened => new Feature("License agreement opened");

		internal static Feature LoginLearnMoreOpened => new Feature("Login learn more opened");
	}

	/// <summary>
	/// Informational values, all public. The last three describe the account state found at login
	/// and are worded as full sentences, so their text is much longer than the other labels.
	/// </summary>
	public class Info : IAnalyticsString
	{
		public string Value { get; }

		Info(string info)
		{
			Value = info;
		}

		/// <summary>
		/// The photo group and the video group each start with a missing value, followed by Found
		/// and NotFound variants whose texts end in "Found Locally" and "Not Found Locally".
		/// </summary>
		public static Info PhotosMissingFromEstimate => new Info("Photos Missing From Estimate");

		public static Info MissingPhotosFound => new Info("Photos Missing From XSS - Found Locally");

		public static Info MissingPhotosNotFound => new Info("Photos Missing From XSS - Not Found Locally");

		public static Info VideosMissingFromEstimate => new Info("Videos Missing From Estimate");

		public static Info MissingVideosFound => new Info("Videos Missing From S3 - Found Locally");

		public static Info MissingVideosNotFound => new Info("Videos Missing From S3 - Not Found Locally");

		public static Info NoInstances => new Info("User had no instances when logging in");

		public static Info NoMobileLicense => new Info("User had no mobile license when logging in");

		public static Info ExpiredAccount => new Info("User's account was expired when logging in");
	}

	/// <summary>
	/// How a line item was entered; all four values are public. Selection's text is "Multiple
	/// Selection", which adds a word the property name lacks.
	/// </summary>
	public class LineItemInputMethod : IAnalyticsString
	{
		public string Value { get; }

		LineItemInputMethod(string inputType)
		{
			Value = inputType;
		}

		public static LineItemInputMethod Swipe => new LineItemInputMethod("Swipe");

		public static LineItemInputMethod Selection => new LineItemInputMethod("Multiple Selection");

		public static LineItemInputMethod AddButton => new LineItemInputMethod("Add Button");

		public static LineItemInputMethod Paste => new LineItemInputMethod("Paste");
	}

	/// <summary>
	/// Login help tips. LearnMoreTipKey, "Tip", is an internal constant that only this assembly can
	/// refer to by name, while the tip values themselves are public.
	/// </summary>
	public class LoginLearnMoreTip : IAnalyticsString
	{
		internal const string LearnMoreTipKey = "Tip";

		public string Value { get; }

		LoginLearnMoreTip(string tip)
		{
			Value = tip;
		}

		public static LoginLearnMoreTip MobileLicense => new LoginLearnMoreTip("Mobile License");

		public static LoginLearnMoreTip OnlineInstance => new LoginLearnMoreTip("Online Instance");
	}

	/// <summary>
	/// Screen names, all public. This is the only class in this file whose Value has a private
	/// setter and Json.NET attributes, so it alone is set up for Json.NET to serialize and rebuild.
	/// </summary>
	public class NavigationPage : IAnalyticsString
	{
		/// <summary>
		/// [JsonProperty] makes Json.NET include Value when writing and lets it assign the private
		/// setter when reading.
		/// </summary>
		[JsonProperty]
		public string Value { get; private set; }

		/// <summary>
		/// [JsonConstructor] tells Json.NET to create instances through this private constructor
		/// during deserialization, rather than requiring a public one.
		/// </summary>
		[JsonConstructor]
		NavigationPage(string page)
		{
			Value = page;
		}

		public static NavigationPage RegionSelection => new NavigationPage("Region Selection");

		public static NavigationPage LicenseAgreement => new NavigationPage("License Agreenment");

		public static NavigationPage Login => new NavigationPage("Login");

		public static NavigationPage GlobalSync => new NavigationPage("Global Sync");

		public static NavigationPage ProfileSync => new NavigationPage("Profile Sync");

		/// <summary>
		/// Its text, "Local Project List", differs from ProjectList.LocalList's "Local List", while
		/// AssignmentList and CloudList use the same text in both classes.
		/// </summary>
		public static NavigationPage LocalProjectList => new NavigationPage("Local Project List");

		public static NavigationPage AssignmentList => new NavigationPage("Assignment List");

		public static NavigationPage CloudList => new NavigationPage("Cloud List");

		public static NavigationPage OutsideVendorList => new NavigationPage("Outside Vendor List");

		public static NavigationPage Maps => new NavigationPage("Maps");

		public static NavigationPage Settings => new NavigationPage("Settings");

		public static NavigationPage RequiredInfo => new NavigationPage("Required Info");

		public static NavigationPage Dates => new NavigationPage("Dates");

		public static NavigationPage Personnel => new NavigationPage("Personnel");

		public static NavigationPage Address => new NavigationPage("Address");

		public static NavigationPage ContactEdit => new NavigationPage("Contact Edit");

		public static NavigationPage ContactList => new NavigationPage("Contact List");

		public static NavigationPage Notes => new NavigationPage("Notes");

		public static NavigationPage Loss => new NavigationPage("Loss");

		public static NavigationPage Coverages => new NavigationPage("Coverages");

		public static NavigationPage CoverageDetail => new NavigationPage("Coverage Detail");

		public static NavigationPage Sublimits => new NavigationPage("Sublimits");

		public static NavigationPage SublimitDetail => new NavigationPage("Sublimit Detail");

		public static NavigationPage Pricing => new NavigationPage("Pricing");

		public static NavigationPage PriceList => new NavigationPage("Price List");

		public static NavigationPage Photos => new NavigationPage("Photos");

		public static NavigationPage AreasRooms => new NavigationPage("Areas/Rooms");

		public static NavigationPage AllPhotos => new NavigationPage("All Photos");

		public static NavigationPage UnassignedPhotos => new NavigationPage("Unassigned Photos");

		public static NavigationPage AlbumPhotos => new NavigationPage("Album Photos");

		public static NavigationPage PhotoDetail => new NavigationPage("Photo Detail");

		public static NavigationPage Camera => new NavigationPage("Camera");

		public static NavigationPage PhotoAnnotation => new NavigationPage("Photo Annotation");

		public static NavigationPage LaborMinimums => new NavigationPage("Labor Minimums");

		public static NavigationPage Addons => new NavigationPage("Addons");

		public static NavigationPage ReportText => new NavigationPage("Report Text");

		/// <summary>
		/// The text is spelled out in full rather than abbreviated like the property name.
		/// </summary>
		public static NavigationPage GTA => new NavigationPage("Grand Total Adjustement");

		public static NavigationPage FormsList => new NavigationPage("Forms List");

		public static NavigationPage FormsDetailList => new NavigationPage("Forms Detail List");

		public static NavigationPage FormsDetails => new NavigationPage("Forms Details");

		public static NavigationPage Sketch => new NavigationPage("Sketch");

		public static NavigationPage SketchProperties => new NavigationPage("Sketch Properties");

		public static NavigationPage GenerateRoom => new NavigationPage("Generate Room");

		public static NavigationPage GenerateRoof => new NavigationPage("Generate Roof");

		public static NavigationPage GenerateStairs => new NavigationPage("Generate Stairs");

		public static NavigationPage SketchCam => new NavigationPage("Sketch Cam");

		public static NavigationPage ItemsInventory => new NavigationPage("Items Inventory");

		public static NavigationPage ItemOverview => new NavigationPage("Item Overview");

		public static NavigationPage ItemsDetails => new NavigationPage("Items Details");

		public static NavigationPage ItemNotes => new NavigationPage("Item Notes");

		public static NavigationPage ItemPricing => new NavigationPage("Item Pricing");

		public static NavigationPage Depreciation => new NavigationPage("Depreciation");

		public static NavigationPage PLSearch => new NavigationPage("PL Search");

		public static NavigationPage ContentsSearch => new NavigationPage("Contents Search");

		public static NavigationPage RefSearch => new NavigationPage("Ref Search");

		public static NavigationPage Macros => new NavigationPage("Macros");

		public static NavigationPage MacroDetail => new NavigationPage("Macro Detail");

		public static NavigationPage GoogleCloudPrint => new NavigationPage("Google Cloud Print");

		public static NavigationPage AdminInfo => new NavigationPage("Admin Info");

		public static NavigationPage BaseServiceCharges => new NavigationPage("Base Service Charges");

		public static NavigationPage ConstructionDesignManagement => new NavigationPage("Construction Design Management");

		public static NavigationPage GenerateWalls => new NavigationPage("Generate Walls");

		public static NavigationPage GenerateWallsLevelEdit => new NavigationPage("Generate Walls Level Edit");

		public static NavigationPage SortProjects => new NavigationPage("Sort Projects");

		public static NavigationPage FilterProjects => new NavigationPage("Filter Projects");

		public static NavigationPage Tips => new NavigationPage("Tips");

		public static NavigationPage PhotoEdit => new NavigationPage("Photo Edit");

		public static NavigationPage VideoEdit => new NavigationPage("Video Edit");

		public static NavigationPage HelpPage => new NavigationPage("Help");

		public static NavigationPage LoginHelpPage => new NavigationPage("Need Help Getting Started");

		public static NavigationPage MyAccount => new NavigationPage("My Account");

		public static NavigationPage ListViewInventory => new NavigationPage("List View Inventory");

		public static NavigationPage EstimateSelection => new NavigationPage("Estimate Selection");

		public static NavigationPage Attributes => new NavigationPage("Attributes");

		public static NavigationPage VideosAlbum => new NavigationPage("Videos Album");
	}

	/// <summary>
	/// Network operations, all public. UploadProject's text matches Feature.UploadProject's "Upload
	/// Project", but the two are different types.
	/// </summary>
	public class NetworkCall : IAnalyticsString
	{
		public string Value { get; }

		NetworkCall(string networkCall)
		{
			Value = networkCall;
		}

		public static NetworkCall Login => new NetworkCall("Login");

		public static NetworkCall UploadProject => new NetworkCall("Upload Project");

		public static NetworkCall SyncProject => new NetworkCall("Sync Project");

		public static NetworkCall DownloadPriceList => new NetworkCall("Download Price List");
	}

	/// <summary>
	/// The class has no access modifier, so at namespace level it is internal, and its single value
	/// Error is internal too; code outside this assembly cannot name this type.
	/// </summary>
	class NetworkError : IAnalyticsString
	{
		public string Value { get; }

		NetworkError(string networkError)
		{
			Value = networkError;
		}

		internal static NetworkError Error => new NetworkError("Error");
	}

	/// <summary>
	/// Outcomes of a network call, all public. NetworkingStatusKey, "Status", is internal, so only
	/// this assembly can use it by name.
	/// </summary>
	public class NetworkStatus : IAnalyticsString
	{
		internal const string NetworkingStatusKey = "Status";

		public string Value { get; }

		NetworkStatus(string status)
		{
			Value = status;
		}

		public static NetworkStatus Completed => new NetworkStatus("Completed");

		public static NetworkStatus Failed => new NetworkStatus("Failed");

		public static NetworkStatus Timeout => new NetworkStatus("Timeout");

		public static NetworkStatus NotAuthorized => new NetworkStatus("Not Authorized");

		public static NetworkStatus Canceled => new NetworkStatus("Canceled");

		public static NetworkStatus GatewayTimeout => new NetworkStatus("Gateway Timeout");
	}

	/// <summary>
	/// Which project list is in view, all public.
	/// </summary>
	public class ProjectList : IAnalyticsString
	{
		public string Value { get; }

		ProjectList(string list)
		{
			Value = list;
		}

		public static ProjectList AssignmentList => new ProjectList("Assignment List");

		public static ProjectList CloudList => new ProjectList("Cloud List");

		public static ProjectList LocalList => new ProjectList("Local List");
	}

	/// <summary>
	/// Queue operation names. QueueLogger reaches this type as Logging.Queue and pairs each value
	/// with AnalyticsEventType.Queue, a property with the same name but a different type.
	/// </summary>
	public class Queue : IAnalyticsString
	{
		public string Value { get; }

		Queue(string queue)
		{
			Value = queue;
		}

		/// <summary>
		/// QueueLogger's StartedProcessing and FinishedProcessing both use ProcessItem. Each of the
		/// other three values is used by one QueueLogger method.
		/// </summary>
		public static Queue ProcessItem => new Queue("Process Item");

		public static Queue EnqueueItem => new Queue("Enqueue Item");

		public static Queue InsertItemToDatabase => new Queue("Insert Item To Database");

		public static Queue DeleteItemFromDatabase => new Queue("Delete Item From Database");
	}

	/// <summary>
	/// Kinds of queued work. QueueLogger records a QueueItem's Value under the "Queue Item Type: "
	/// key. InsertedToDatabase and DeletedFromDatabase take a plain string for that same key
	/// instead.
	/// </summary>
	public class QueueItem : IAnalyticsString
	{
		public string Value { get; }

		QueueItem(string queueTask)
		{
			Value = queueTask;
		}

		public static QueueItem SuperItemsDownload => new QueueItem("Super Items Download");
	}

	/// <summary>
	/// Regions, all public, with Unknown as a value of its own. SettingsLogger.RegionChanged
	/// records the chosen region's Value.
	/// </summary>
	public class Region : IAnalyticsString
	{
		public string Value { get; }

		Region(string region)
		{
			Value = region;
		}

		public static Region NorthAmerica => new Region("North America");

		public static Region Europe => new Region("Europe");

		public static Region Australia => new Region("Australia");

		public static Region Unknown => new Region("Unknown");
	}

	/// <summary>
	/// Two ways of reordering line items, both public.
	/// </summary>
	public class ResequenceMode : IAnalyticsString
	{
		public string Value { get; }

		ResequenceMode(string mode)
		{
			Value = mode;
		}

		public static ResequenceMode FEMASort => new ResequenceMode("FEMA Line Item Sort");

		public static ResequenceMode Resequence => new ResequenceMode("Resequence Line Items");
	}

	/// <summary>
	/// Setting names. The first eleven are public and fit SettingsLogger.SettingChanged, which
	/// records an on/off flag with them. The last six are internal and are the ones
	/// SettingsLogger's own methods name, so outside code can't raise those directly.
	/// </summary>
	public class Setting : IAnalyticsString
	{
		public string Value { get; }

		Setting(string setting)
		{
			Value = setting;
		}

		public static Setting Voice => new Setting("Voice");

		/// <summary>
		/// The text is "Lucene Upgrade", longer than the property name.
		/// </summary>
		public static Setting Lucene => new Setting("Lucene Upgrade");

		public static Setting GpsPricelist => new Setting("Gps Pricelist");

		public static Setting DateStamps => new Setting("Image Date Stamps");

		public static Setting Sketch3D => new Setting("Sketch 3D");

		public static Setting WifiOnly => new Setting("Wifi Only");

		public static Setting PricelistItemCodes => new Setting("Pricelist Item Codes");

		public static Setting CertificatePinning => new Setting("Certificate Pinning");

		public static Setting FingerPrintAuthentication => new Setting("Finger Print Authentication");

		public static Setting QuantityOverPrice => new Setting("Quantity Over Price");

		public static Setting ShowCatSel => new Setting("Show CatSel");

		/// <summary>
		/// From here the members are internal, and exactly one SettingsLogger method names each
		/// one. LogIn, LogOut, ToggleEasterEgg and OpenHelp are sent under
		/// AnalyticsEventType.Feature rather than Setting.
		/// </summary>
		internal static Setting ChangeLanguage => new Setting("Change Language");

		internal static Setting ChangeRegion => new Setting("Change Region");

		internal static Setting LogIn => new Setting("Log In");

		internal static Setting LogOut => new Setting("Log Out");

		internal static Setting ToggleEasterEgg => new Setting("Toggle Easter Egg");

		internal static Setting OpenHelp => new Setting("Open Help File");
	}
}
