/*
 * Names each screen of the app as a fixed analytics string; each property read returns a new
 * instance wrapping the text. Value and the private constructor are marked for Json.NET, so
 * instances can be written to JSON and read back even though no outside code can construct one or
 * set Value. Compare Value rather than references, since no two reads share an object.
 */
using Newtonsoft.Json;

namespace Shared.Logging
{
    public class NavigationPage : IAnalyticsString
    {
        /// <summary>
        /// The private setter together with [JsonProperty] lets Json.NET assign Value during
        /// deserialization, while the property stays read-only to other code.
        /// </summary>
        [JsonProperty]
        public string Value { get; private set; }

        /// <summary>
        /// Json.NET matches constructor parameters to JSON property names. The name page does not
        /// match Value, so it receives null here, and Value is then filled through the setter
        /// above.
        /// </summary>
        [JsonConstructor]
        private NavigationPage(string page)
        {
            this.Value = page;
        }

        public static NavigationPage RegionSelection
        {
            get { return new NavigationPage("Region Selection"); }
        }

        public static NavigationPage LicenseAgreement
        {
            get { return new NavigationPage("License Agreenment"); }
        }

        public static NavigationPage Login
        {
            get { return new NavigationPage("Login"); }
        }

        public static NavigationPage GlobalSync
        {
            get { return new NavigationPage("Global Sync"); }
        }

        public static NavigationPage ProfileSync
        {
            get { return new NavigationPage("Profile Sync"); }
        }

        /// <summary>
        /// The Value here is "Local Project List", while ProjectList.LocalList is "Local List", so
        /// this page and that list do not share text.
        /// </summary>
        public static NavigationPage LocalProjectList
        {
            get { return new NavigationPage("Local Project List"); }
        }

        /// <summary>
        /// "Assignment List" and "Cloud List" use the same text as the matching ProjectList values.
        /// The types still differ, so any comparison across them must use Value.
        /// </summary>
        public static NavigationPage AssignmentList
        {
            get { return new NavigationPage("Assignment List"); }
        }

        public static NavigationPage CloudList
        {
            get { return new NavigationPage("Cloud List"); }
        }

        public static NavigationPage OutsideVendorList
        {
            get { return new NavigationPage("Outside Vendor List"); }
        }

        public static NavigationPage Maps
        {
            get { return new NavigationPage("Maps"); }
        }

        public static NavigationPage Settings
        {
            get { return new NavigationPage("Settings"); }
        }

        public static NavigationPage RequiredInfo
        {
            get { return new NavigationPage("Required Info"); }
        }

        public static NavigationPage Dates
        {
            get { return new NavigationPage("Dates"); }
        }

        public static NavigationPage Personnel
        {
            get { return new NavigationPage("Personnel"); }
        }

        public static NavigationPage Address
        {
            get { return new NavigationPage("Address"); }
        }

        public static NavigationPage ContactEdit
        {
            get { return new NavigationPage("Contact Edit"); }
        }

        public static NavigationPage ContactList
        {
            get { return new NavigationPage("Contact List"); }
        }

        public static NavigationPage Notes
        {
            get { return new NavigationPage("Notes"); }
        }

        public static NavigationPage Loss
        {
            get { return new NavigationPage("Loss"); }
        }

        public static NavigationPage Coverages
        {
            get { return new NavigationPage("Coverages"); }
        }

        /// <summary>
        /// Coverages and Sublimits use the plural, while their detail pages use the singular. A
        /// prefix search on the singular word therefore finds both pages.
        /// </summary>
        public static NavigationPage CoverageDetail
        {
            get { return new NavigationPage("Coverage Detail"); }
        }

        public static NavigationPage Sublimits
        {
            get { return new NavigationPage("Sublimits"); }
        }

        public static NavigationPage SublimitDetail
        {
            get { return new NavigationPage("Sublimit Detail"); }
        }

        public static NavigationPage Pricing
        {
            get { return new NavigationPage("Pricing"); }
        }

        public static NavigationPage PriceList
        {
            get { return new NavigationPage("Price List"); }
        }

        /// <summary>
        /// Four values contain "Photos" and four more start with "Photo", so a substring search on
        /// "Photo" finds all eight photo pages. Camera does not match.
        /// </summary>
        public static NavigationPage Photos
        {
            get { return new NavigationPage("Photos"); }
        }

        /// <summary>
        /// "Areas/Rooms" is the only value that contains a slash.
        /// </summary>
        public static NavigationPage AreasRooms
        {
            get { return new NavigationPage("Areas/Rooms"); }
        }

        public static NavigationPage AllPhotos
        {
            get { return new NavigationPage("All Photos"); }
        }

        public static NavigationPage UnassignedPhotos
        {
            get { return new NavigationPage("Unassigned Photos"); }
        }

        public static NavigationPage AlbumPhotos
        {
            get { return new NavigationPage("Album Photos"); }
        }

        public static NavigationPage PhotoDetail
        {
            get { return new NavigationPage("Photo Detail"); }
        }

        public static NavigationPage Camera
        {
            get { return new NavigationPage("Camera"); }
        }

        public static NavigationPage PhotoAnnotation
        {
            get { return new NavigationPage("Photo Annotation"); }
        }

        public static NavigationPage LaborMinimums
        {
            get { return new NavigationPage("Labor Minimums"); }
        }

        public static NavigationPage Addons
        {
            get { return new NavigationPage("Addons"); }
        }

        public static NavigationPage ReportText
        {
            get { return new NavigationPage("Report Text"); }
        }

        /// <summary>
        /// The Value spells out a phrase rather than repeating the property name.
        /// </summary>
        public static NavigationPage GTA
        {
            get { return new NavigationPage("Grand Total Adjustement"); }
        }

        public static NavigationPage FormsList
        {
            get { return new NavigationPage("Forms List"); }
        }

        public static NavigationPage FormsDetailList
        {
            get { return new NavigationPage("Forms Detail List"); }
        }

        public static NavigationPage FormsDetails
        {
            get { return new NavigationPage("Forms Details"); }
        }

        /// <summary>
        /// "Sketch", "Sketch Properties" and "Sketch Cam" share the "Sketch" prefix.
        /// </summary>
        public static NavigationPage Sketch
        {
            get { return new NavigationPage("Sketch"); }
        }

        public static NavigationPage SketchProperties
        {
            get { return new NavigationPage("Sketch Properties"); }
        }

        /// <summary>
        /// Six values begin with "Generate": Room, Roof, Stairs, Folder, Walls and Walls Level
        /// Edit.
        /// </summary>
        public static NavigationPage GenerateRoom
        {
            get { return new NavigationPage("Generate Room"); }
        }

        public static NavigationPage GenerateRoof
        {
            get { return new NavigationPage("Generate Roof"); }
        }

        public static NavigationPage GenerateStairs
        {
            get { return new NavigationPage("Generate Stairs"); }
        }

        public static NavigationPage GenerateFolder
        {
            get { return new NavigationPage("Generate Folder"); }
        }

        public static NavigationPage SketchCam
        {
            get { return new NavigationPage("Sketch Cam"); }
        }

        /// <summary>
        /// "Items Inventory" and "Items Details" use "Items", while "Item Overview", "Item Notes"
        /// and "Item Pricing" use "Item". Telling them apart needs the exact text, but the prefix
        /// "Item" matches all five.
        /// </summary>
        public static NavigationPage ItemsInventory
        {
            get { return new NavigationPage("Items Inventory"); }
        }

        public static NavigationPage ItemOverview
        {
            get { return new NavigationPage("Item Overview"); }
        }

        public static NavigationPage ItemsDetails
        {
            get { return new NavigationPage("Items Details"); }
        }

        public static NavigationPage ItemNotes
        {
            get { return new NavigationPage("Item Notes"); }
        }

        public static NavigationPage ItemPricing
        {
            get { return new NavigationPage("Item Pricing"); }
        }

        public static NavigationPage Depreciation
        {
            get { return new NavigationPage("Depreciation"); }
        }

        /// <summary>
        /// The three search pages all end in "Search".
        /// </summary>
        public static NavigationPage PLSearch
        {
            get { return new NavigationPage("PL Search"); }
        }

        public static NavigationPage ContentsSearch
        {
            get { return new NavigationPage("Contents Search"); }
        }

        public static NavigationPage RefSearch
        {
            get { return new NavigationPage("Ref Search"); }
        }

        public static NavigationPage Macros
        {
            get { return new NavigationPage("Macros"); }
        }

        public static NavigationPage MacroDetail
        {
            get { return new NavigationPage("Macro Detail"); }
        }

        public static NavigationPage GoogleCloudPrint
        {
            get { return new NavigationPage("Google Cloud Print"); }
        }

        public static NavigationPage AdminInfo
        {
            get { return new NavigationPage("Admin Info"); }
        }

        public static NavigationPage BaseServiceCharges
        {
            get { return new NavigationPage("Base Service Charges"); }
        }

        public static NavigationPage ConstructionDesignManagement
        {
            get { return new NavigationPage("Construction Design Management"); }
        }

        public static NavigationPage GenerateWalls
        {
            get { return new NavigationPage("Generate Walls"); }
        }
        /// <summary>
        /// This Value begins with the full "Generate Walls" text, so a prefix match on "Generate
        /// Walls" also catches this page.
        /// </summary>
        public static NavigationPage GenerateWallsLevelEdit
        {
            get { return new NavigationPage("Generate Walls Level Edit"); }
        }

        public static NavigationPage SortProjects
        {
            get { return new NavigationPage("Sort Projects"); }
        }

        public static NavigationPage FilterProjects
        {
            get { return new NavigationPage("Filter Projects"); }
        }

        public static NavigationPage Tips
        {
            get { return new NavigationPage("Tips"); }
        }

        public static NavigationPage PhotoEdit
        {
            get { return new NavigationPage("Photo Edit"); }
        }

        public static NavigationPage VideoEdit
        {
            get { return new NavigationPage("Video Edit"); }
        }

        /// <summary>
        /// The Value is just "Help". LoginHelpPage's text also contains "Help", so a substring
        /// search returns both pages.
        /// </summary>
        public static NavigationPage HelpPage
        {
            get { return new NavigationPage("Help"); }
        }

        public static NavigationPage LoginHelpPage
        {
            // This Value does not contain the word "Login".
            get { return new NavigationPage("Need Help Getting Started"); }
        }

        public static NavigationPage MyAccount
        {
            get { return new NavigationPage("My Account"); }
        }

        /// <summary>
        /// "List View Inventory" and "Items Inventory" both contain "Inventory".
        /// </summary>
        public static NavigationPage ListViewInventory
        {
            get { return new NavigationPage("List View Inventory"); }
        }

        public static NavigationPage EstimateSelection
        {
            get { return new NavigationPage("Estimate Selection"); }
        }

        public static NavigationPage Attributes
        {
            get { return new NavigationPage("Attributes"); }
        }

        public static NavigationPage VideosAlbum
        {
            get { return new NavigationPage("Videos Album"); }
        }

        public static NavigationPage PhotoLibrary
        {
            get { return new NavigationPage("Photo Library"); }
        }

        public static NavigationPage Notifications
        {
            get { return new NavigationPage("Notifications"); }
        }

        public static NavigationPage TypeOfEstimate
        {
            // The other multiword names separate their words with a space or a slash in Value.
            // This one keeps the words run together, exactly as in the property name.
            get { return new NavigationPage("TypeOfEstimate"); }
        }

        public static NavigationPage ObjectRecognition
        {
            // The text is the same as LineItemSource.ObjectRecognition, though the two are
            // different types.
            get { return new NavigationPage("Object Recognition"); }
        }
    }
}
