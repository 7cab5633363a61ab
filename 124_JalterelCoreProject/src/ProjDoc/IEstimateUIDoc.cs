namespace Jalterel.Core.Project.ProjDoc
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using global::Jalterel.Core.Pricelist;
    using Jalterel.Core.Collections;

    /// <summary>
    /// Per-estimate UI state saved with the project, so windows, panes and searches reopen as they
    /// were left.
    /// </summary>
    public interface IEstimateUIDoc
    {
        bool DistributeClaimFilterItems { get; set; }
        double DistributeClaimFilterAmount { get; set; }
        /// <summary>
        /// The window IDs here depend on how the UI numbers its windows, so changing that numbering
        /// breaks reopening older projects.
        /// </summary>
        int LastActiveWin { get; set; }
        int LastActiveClaimWin { get; set; }
        int LastActiveLineItemWin { get; set; }
        int LastActiveContentsWin { get; set; }
        int SelectedItemID { get; set; }
        string LastReportClass { get; set; }
        string LastReportType { get; set; }
        int LastReportTab { get; set; }
        /// <summary>
        /// Retain user editable view of estimate in LineItems win.
        /// </summary>
        WindowInfo WriterWinInfo { get; set; }
        bool FilterSumOnGrouping { get; set; }
        bool ShowExcluded { get; set; }
        bool IsStatusBarOn { get; set; }
        bool IsTotalBarOn { get; set; }
        int CurrentGrouping { get; set; }
        /// <summary>
        /// Stored as a string rather than a list, so its format is set by whoever reads and writes
        /// it.
        /// </summary>
        string MarkedGroupingMembers { get; set; }
        int PowerGridState { get; set; }
        /// <summary>
        /// Serialized grid state as a string.
        /// </summary>
        string EstItemsState { get; set; }
        bool ShowCustomItemsPrompt { get; set; }
        /// <summary>
        /// Sketch dock layouts kept as strings.
        /// </summary>
        string SketchDockInfo { get; set; }
        string SketchAerialDockInfo { get; set; }
        /// <summary>
        /// Retain user editable information about the reference search dock - whether to 
        /// automatically add a selected item to an estimate
        /// </summary>
        bool RefSearchAutoAdd { get; set; }
        /// <summary>
        /// Which sources are included in item searches; each flag is saved separately.
        /// </summary>
        bool SearchesIncludePriceList { get; set; }
        bool SearchesIncludeTAMItems { get; set; }
        bool SearchesIncludeTAMMat { get; set; }
        bool SearchesIncludeTAMLab { get; set; }
        bool SearchesIncludeTAMEqu { get; set; }
        bool SearchesIncludeNexTag { get; set; }
        bool SearchesIncludeAmazon { get; set; }
        bool SearchesIncludeEbay { get; set; }
        bool SearchesIncludeGoogle { get; set; }
        bool SearchesIncludeZaldeRixItems { get; set; }
        bool SpellCheckSearches { get; set; }

        /// <summary>
        /// Used in the sketch-- determines whether speech is used or not
        /// </summary>
        bool SketchSpeech { get; set; }

        /// <summary>
        /// Toolbar state saved as an int.
        /// </summary>
        int SketchToolbarState { get; set; }

        /// <summary>
        /// Pane flags come in three kinds, invisible, unpinned and selected, while the search pane
        /// uses a deselected flag instead.
        /// </summary>
        bool SketchSearchPaneInvisible { get; set; }
        bool SketchSearchPaneUnpinned { get; set; }
        bool SketchSearchPaneDeselected { get; set; }
        bool SketchPhotoPaneInvisible { get; set; }
        bool SketchPhotoPaneUnpinned { get; set; }
        bool SketchPhotoPaneSelected { get; set; }
        bool SketchSymbolPaneInvisible { get; set; }
        bool SketchSymbolPaneUnpinned { get; set; }
        bool SketchSymbolPaneSelected { get; set; }
        bool SketchItemsPaneInvisible { get; set; }
        bool SketchItemsPaneUnpinned { get; set; }
        /// <summary>
        /// Window placement and display options for the digital images view.
        /// </summary>
        WindowInfo DigitalImagesWinInfo { get; set; }
        bool DigitalImagesShowAnnotations { get; set; }
        bool DigitalImagesExportWithAnnotations { get; set; }
        double DigitalImagesThumbSize { get; set; }

        /// <summary>
        /// Set by the estimate writer based on the name set in the estimate settings window
        /// </summary>
        string DigitalDisplayName { get; set; }

        /// <summary>
        /// Store the state of the category states of the propert grid
        /// </summary>
        Dictionary<int, bool> SketchPropertyGridCategoryState { get; set; }

        /// <summary>
        /// Read-only child state documents, each owned by this document.
        /// </summary>
        ISummaryListStateDoc SummaryListStateDoc { get; }

        ICatSelReviewStateDoc CatSelReviewStateDoc { get; }

        IViewDoc InventoryGridStateDoc { get; }

        IViewDoc ContentsSearchResultsGridStateDoc { get; }
        
        ISummaryMatrixStateDoc SummaryMatrixStateDoc { get; }

        /// <summary>
        /// PTState and PTStateDoc have the same type, so changes to either should be checked
        /// against both.
        /// </summary>
        IPTStateDoc PTState { get; }

        IQuickEntryTabStateDoc QuickEntryTabStateDoc { get; }

        /// <summary>
        /// Label filter used for the line-item view.
        /// </summary>
        LabelFilters LINLabelFilter { get; set; }
        
        /// <summary>
        /// Index of the global change used last.
        /// </summary>
        int GlobalChangesLastUsed { get; set; }

        /// <summary>
        /// Window placement for the quality-review window; the name is kept as it stands.
        /// </summary>
        WindowInfo QRReivewWinInfo { get; set; }

        /// <summary>
        /// Holds the xml for the state of the components of the application
        /// </summary>
        byte[] SketchDockingState { get; set; }
        /// <summary>
        /// Docking layouts kept as raw bytes, written and read by the docking code.
        /// </summary>
        byte[] EstimateItemsDockingState { get; set; }
        byte[] PricingViewDockingState { get; set; }
        byte[] InterviewViewDockingState { get; set; }
        byte[] ComponentsDockingState { get; set; }

        /// <summary>
        /// Index of the selected tab.
        /// </summary>
        int SelectedTabIndx { get; set; }

        /// <summary>
        /// Name of the valuation filter in use.
        /// </summary>
        string CurrentValuationFilter { get; set; }

        IPTStateDoc PTStateDoc { get; }
    }
}
