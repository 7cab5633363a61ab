/*
 * Copies the summary matrix view state, such as current views, docking and popup layout settings,
 * into an existing destination doc. The nested smart lists and grouping filter docs are written
 * into the destination's own instances through their CopyTo extensions. Every other property is
 * assigned directly.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class SummaryMatrixStateDocExtensions
    {
        public static void CopyTo(this ISummaryMatrixStateDoc source, ISummaryMatrixStateDoc dest)
        {
            dest.Version = source.Version;
            dest.CurrentViewEnum = source.CurrentViewEnum;
            dest.CurrentLineItemView = source.CurrentLineItemView;

            source.SmartListsDoc.CopyTo(dest.SmartListsDoc);

            source.GroupingFilterDoc.CopyTo(dest.GroupingFilterDoc);

            dest.ItemDocking = source.ItemDocking;
            dest.ContentItemDocking = source.ContentItemDocking;
            dest.IsContentDockingView = source.IsContentDockingView;
            dest.BSCDocking = source.BSCDocking;
            dest.SPTDocking = source.SPTDocking;
            dest.MarkupDocking = source.MarkupDocking;
            dest.LabSumDocking = source.LabSumDocking;
            dest.EditGroupingPopupWidth = source.EditGroupingPopupWidth;
            dest.EditGroupingPopupHeight = source.EditGroupingPopupHeight;
            dest.EditGroupingPopupState = source.EditGroupingPopupState;
            dest.IsSearchPadHidden = source.IsSearchPadHidden;
        }
    }
}
