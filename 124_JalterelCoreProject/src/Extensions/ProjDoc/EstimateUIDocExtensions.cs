/*
 * Extension methods that move an estimate's user-interface state between IEstimateUIDoc instances
 * and reset a few of its display settings. CopyTo carries window layouts, filters, search options,
 * sketch pane flags, report choices and grid states from a source doc onto a destination doc. It
 * hands the nested state docs to their own CopyTo extensions. SetDefaults writes a starting
 * writer-window layout and turns the status and total bars on.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{

    public static class EstimateUIDocExtensions
    {

        /// <summary>
        /// Overwrites dest with the settings listed here; it never reads dest's old values. Most
        /// properties are assigned directly. The three WindowInfo properties get new WindowInfo
        /// objects built from the source's, and the property-grid category dictionary is rebuilt.
        /// The nested state docs are filled through their own CopyTo methods.
        /// </summary>
        public static void CopyTo(this IEstimateUIDoc source, IEstimateUIDoc dest)
        {
            dest.DistributeClaimFilterItems = source.DistributeClaimFilterItems;
            dest.DistributeClaimFilterAmount = source.DistributeClaimFilterAmount;
            dest.LastActiveWin = source.LastActiveWin;
            dest.LastActiveClaimWin = source.LastActiveClaimWin;
            dest.LastActiveLineItemWin = source.LastActiveLineItemWin;
            dest.LastActiveContentsWin = source.LastActiveContentsWin;
            dest.SelectedItemID = source.SelectedItemID;
            dest.LastReportClass = source.LastReportClass;
            dest.LastReportType = source.LastReportType;
            dest.LastReportTab = source.LastReportTab;
            // A new WindowInfo is constructed from the source's, so dest does not end up holding
            // the same WindowInfo object as source.
            dest.WriterWinInfo = new WindowInfo(source.WriterWinInfo);
            dest.FilterSumOnGrouping = source.FilterSumOnGrouping;
            dest.ShowExcluded = source.ShowExcluded;
            dest.IsStatusBarOn = source.IsStatusBarOn;
            dest.IsTotalBarOn = source.IsTotalBarOn;
            dest.CurrentGrouping = source.CurrentGrouping;
            dest.MarkedGroupingMembers = source.MarkedGroupingMembers;
            dest.PowerGridState = source.PowerGridState;
            dest.EstItemsState = source.EstItemsState;
            dest.ShowCustomItemsPrompt = source.ShowCustomItemsPrompt;
            dest.SketchDockInfo = source.SketchDockInfo;
            dest.SketchAerialDockInfo = source.SketchAerialDockInfo;
            dest.RefSearchAutoAdd = source.RefSearchAutoAdd;
            dest.SearchesIncludePriceList = source.SearchesIncludePriceList;
            dest.SearchesIncludeTAMItems = source.SearchesIncludeTAMItems;
            dest.SearchesIncludeTAMMat = source.SearchesIncludeTAMMat;
            dest.SearchesIncludeTAMLab = source.SearchesIncludeTAMLab;
            dest.SearchesIncludeTAMEqu = source.SearchesIncludeTAMEqu;
            dest.SearchesIncludeNexTag = source.SearchesIncludeNexTag;
            dest.SearchesIncludeAmazon = source.SearchesIncludeAmazon;
            dest.SearchesIncludeEbay = source.SearchesIncludeEbay;
            dest.SearchesIncludeGoogle = source.SearchesIncludeGoogle;
            dest.SearchesIncludeZaldeRixItems = source.SearchesIncludeZaldeRixItems;
            dest.SpellCheckSearches = source.SpellCheckSearches;
            dest.SketchSpeech = source.SketchSpeech;
            dest.SketchToolbarState = source.SketchToolbarState;
            dest.SketchSearchPaneInvisible = source.SketchSearchPaneInvisible;
            dest.SketchSearchPaneUnpinned = source.SketchSearchPaneUnpinned;
            dest.SketchSearchPaneDeselected = source.SketchSearchPaneDeselected;
            dest.SketchPhotoPaneInvisible = source.SketchPhotoPaneInvisible;
            dest.SketchPhotoPaneUnpinned = source.SketchPhotoPaneUnpinned;
            dest.SketchPhotoPaneSelected = source.SketchPhotoPaneSelected;
            dest.SketchSymbolPaneInvisible = source.SketchSymbolPaneInvisible;
            dest.SketchSymbolPaneUnpinned = source.SketchSymbolPaneUnpinned;
            dest.SketchSymbolPaneSelected = source.SketchSymbolPaneSelected;
            dest.SketchItemsPaneInvisible = source.SketchItemsPaneInvisible;
            dest.SketchItemsPaneUnpinned = source.SketchItemsPaneUnpinned;
            dest.DigitalImagesWinInfo = new WindowInfo(source.DigitalImagesWinInfo);
            dest.DigitalImagesShowAnnotations = source.DigitalImagesShowAnnotations;
            dest.DigitalImagesExportWithAnnotations = source.DigitalImagesExportWithAnnotations;
            dest.DigitalImagesThumbSize = source.DigitalImagesThumbSize;
            dest.DigitalDisplayName = source.DigitalDisplayName;

            // The Dictionary constructor copies the source entries into a separate dictionary, so
            // adding or removing categories on dest leaves source's dictionary unchanged. A null
            // source dictionary makes the constructor throw ArgumentNullException.
            dest.SketchPropertyGridCategoryState = new Dictionary<int, bool>(source.SketchPropertyGridCategoryState);
            // These nested docs are not replaced. Source writes into dest's existing instances, so
            // each of dest's sub-docs must already exist or the call fails.
            source.SummaryListStateDoc.CopyTo(dest.SummaryListStateDoc);
            source.CatSelReviewStateDoc.CopyTo(dest.CatSelReviewStateDoc);
            source.InventoryGridStateDoc.CopyTo(dest.InventoryGridStateDoc);
            source.ContentsSearchResultsGridStateDoc.CopyTo(dest.ContentsSearchResultsGridStateDoc);
            source.SummaryMatrixStateDoc.CopyTo(dest.SummaryMatrixStateDoc);
            source.PTState.CopyTo(dest.PTState);
            source.QuickEntryTabStateDoc.CopyTo(dest.QuickEntryTabStateDoc);

            dest.LINLabelFilter = source.LINLabelFilter;
            dest.GlobalChangesLastUsed = source.GlobalChangesLastUsed;
            dest.QRReivewWinInfo = new WindowInfo(source.QRReivewWinInfo);
            dest.SketchDockingState = source.SketchDockingState;
            dest.EstimateItemsDockingState = source.EstimateItemsDockingState;
            dest.PricingViewDockingState = source.PricingViewDockingState;
            dest.InterviewViewDockingState = source.InterviewViewDockingState;
            dest.ComponentsDockingState = source.ComponentsDockingState;
            dest.SelectedTabIndx = source.SelectedTabIndx;
            dest.CurrentValuationFilter = source.CurrentValuationFilter;
            // PTStateDoc is copied in addition to PTState above, through the same
            // write-into-existing-doc pattern.
            source.PTStateDoc.CopyTo(dest.PTStateDoc);
        }
        
        /// <summary>
        /// Sets only the writer window and the two bars. Every other property keeps whatever value
        /// the doc already had.
        /// </summary>
        public static void SetDefaults(this IEstimateUIDoc source)
        {

            // The writer window starts from the values 0, 0, 1024, 768 with the Maximized state.
            WindowInfo winInfo = new WindowInfo(0, 0, 1024, 768, WindowInfoState.Maximized);
            source.WriterWinInfo = winInfo;
            
            source.IsTotalBarOn = true;
            source.IsStatusBarOn = true;
        }

    }
}
