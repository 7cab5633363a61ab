/*
 * Carries the outcome of a save to LineItemSaved subscribers: the ids produced, the EditMode the
 * save ran in, and optionally the summary ids that existed before it.
 */
namespace Ixrerio.Busi.EDPL {
    using System.Collections.Generic;
    using System;

    public class LineItemSavedEventArgs : EventArgs {

        public List<int> SavedIds { get; private set; }
        public List<int> OldSummaryIds { get; set; }
        public EditMode ModeSavedIn { get; private set; }

        /// <summary>
        /// False for both a null and an empty list, so callers may pass either when no summary was
        /// involved.
        /// </summary>
        public bool WasSummaryMode { get { return OldSummaryIds != null && OldSummaryIds.Count > 0; } }

        public LineItemSavedEventArgs(List<int> savedIds, EditMode modeSavedIn, List<int> oldSummaryIds = null) {
            SavedIds = savedIds;
            ModeSavedIn = modeSavedIn;
            OldSummaryIds = oldSummaryIds;
        }
    }
}
