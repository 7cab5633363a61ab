namespace Core.Sys.Windows.Performance
{
    public static class Data
    {
        /// <summary>
        /// This is the argument text that turns on performance logging, so keep it in step with
        /// whatever passes it.
        /// </summary>
        public const string LogPerformanceArg = "performance";

        /// <summary>
        /// The numbers are set by hand, so each test keeps its value when members are added or
        /// reordered. New tests take the next free number rather than reusing one.
        /// </summary>
        public enum TestType
        {
            /// <summary>
            /// Zero is the default value, so a test type that was never assigned reads as Unknown
            /// rather than as a real test.
            /// </summary>
            Unknown = 0,

            // General Tests
            StartupLogin = 1,
            StartupControlCenter = 2,

            CreateNewProject = 3,
            OpenProject = 4,
            CompleteProject = 5,

            // Panel Tests
            NavToClaimInfo = 6,
            NavToDocuments = 7,
            NavToTools = 8,
            NavToInsuredInfo = 9,
            NavToCoverageLoss = 10,
            NavToParameters = 11,
            NavToSketch = 12,
            NavToSketchTools = 13,
            NavToSketchOptions = 14,
            NavToAerialSketch = 15,
            NavToSketchAnnotation = 16,
            NavToEstimate = 17,
            NavToEstimateItems = 18,
            NavToZaldeRix = 19,
            NavToPhotos = 20,
            NavToReports = 21,
            NavToReportManagement = 22,
            NavToForms = 23,
            NavToRequired = 24,
            NavToVendorExchange = 25,
            NavToUnderwritingChecklist = 26,
            NavToPaymentTracker = 27,
            NavToCopyFromProject = 28,

            // Async Tests
            DownloadPricelist = 29,
            DownloadEstimate = 30,
            UploadEstimate = 31,

            SaveAndExit = 32,

            GenerateFinalDraft = 33,

            // Photo Tests
            UploadPhotos = 34,

            // Macro Tests
            RunSketchMacro = 35,
            RunEstimateItemsMacro = 36,

            // Estimate Import/Export
            ImportEstimate = 37,
            /// <summary>
            /// This is the highest value, 38, and the next test added should take 39.
            /// </summary>
            ExportEstimate = 38,
            // Named by 041, which no version of the enum held; added at the end, no number moved.
            AddProject = 39,
            // Named by 136 (Ixrerio.UI.EW: the required-items slide-out), which no version of the enum held; added at the end, no number moved.
            RequiredWizardSlideOut = 40,
        }
    }
}
