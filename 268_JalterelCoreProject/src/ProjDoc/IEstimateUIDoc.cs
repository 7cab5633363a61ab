namespace Jalterel.Core.Project.ProjDoc
{
	/// <summary>
	/// Saved UI state of the estimate. IsStatusBarOn and IsTotalBarOn are write-only. PTState and
	/// PTStateDoc are separate members of the same type.
	/// </summary>
	public interface IEstimateUIDoc
	{
        /// <summary>
        /// Retrieve a reference to the state of the summary list. 
        /// </summary>
        ISummaryListStateDoc SummaryListStateDoc { get; }
        /// <summary>
        /// Retrieve a reference to the state of the window panel for the category and selection review. 
        /// </summary>
        ICatSelReviewStateDoc CatSelReviewStateDoc { get; }
        /// <summary>
        /// Retrieve a reference to the state of the panels inside the inventory grid. 
        /// </summary>
        IViewDoc InventoryGridStateDoc { get; }
        /// <summary>
        /// Retrieve a reference to the state of the panels inside the contents search results grid. 
        /// </summary>    
        IViewDoc ContentsSearchResultsGridStateDoc { get; }
        /// <summary>
        /// Retrieve a reference to the state of the panels inside the summary matrix. 
        /// </summary>    
        ISummaryMatrixStateDoc SummaryMatrixStateDoc { get; }
        /// <summary>
        /// Retrieve a reference to the state of the panels inside the PaperTraking.
        /// </summary>
        IPTStateDoc PTState { get; }
        /// <summary>
        /// Retrieve a reference to the state of the tabs selected after using Quick Entry.
        /// </summary>
        IQuickEntryTabStateDoc QuickEntryTabStateDoc { get; }
        /// <summary>
        /// Retrieve a panel that can house a reference to another application. 
        /// </summary>    
        IPTStateDoc PTStateDoc { get; }

        /// <summary>
        /// Retrieve whether the window containing the summary information is being shown or updated.
        /// </summary>
        bool IsStatusBarOn { set; }
        /// <summary>
        /// Retrieve whether the window containing the total amount information is being shown or updated. 
        /// </summary>
        bool IsTotalBarOn { set; }
        /// <summary>
        /// Retrieve the value of the State's window information. 
        /// </summary>
        WindowInfo WriterWinInfo { get; set; }
        /// <summary>
        /// Retrieve the grouping of the state. 
        /// </summary>
        int CurrentGrouping { get; }
        /// <summary>
        /// Retrieve the label for the current grouping.
        /// </summary>
        string MarkedGroupingMembers { get; }
        /// <summary>
        /// Retrieve the window information of the digital images window. 
        /// </summary>
        WindowInfo DigitalImagesWinInfo { get; set; }
        /// <summary>
        /// Retrieve the window area of where the Questionaire window is being displayed.
        /// </summary>
        WindowInfo QRReivewWinInfo { get; set; }
    }
}
