/*
 * Serves as the base for claim manager screen models: it holds the claim's EstData, records its
 * read-only status once at construction, and defines the save flow. Save snapshots the estimate,
 * lets the subclass write its changes through SaveData, then compares the result with the
 * snapshot. It stamps the claim's modification date only if something differed.
 */
using System;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.ClaimManager.Model
{
    public abstract class ClaimManagerModel : IModel
    {
        [NotNull]
        public abstract string Template { get; }

        protected ClaimManagerModel([NotNull] EstData estData)
        {
            EstData = estData;
            // Read once here; later changes to the claim status are not reflected unless
            // IsReadOnly is set again.
            IsReadOnly = estData.IsReadOnlyStatus();
        }

        #region Public Properties

        [NotNull]
        public EstData EstData { get; private set; }

        public bool FirstTime { get; set; }

        public string Header { get; set; }

        public bool IsHeaderVisible { get; set; }

        public bool IsFooterVisible { get; set; }

        public bool IsPrintControlPanelVisible { get; set; }

        public bool IsPrintButtonVisible { get; set; }

        public bool IsExportButtonVisible { get; set; }

        public bool IsExportDropDownButtonVisible { get; set; }

        public bool IsReadOnly { get; set; }

        public bool HasTemplate { get; set; }

        public bool IsIncludeNFIPHeaderSelectionVisible { get; set; }

        public bool IsIncludeFormNumberSelectionVisible { get; set; }

        #endregion Public Properties


        #region Internal Properties

        internal bool Printing { get; set; }

        #endregion Internal Properties


        #region Internal Methods

        internal bool Save()
        {
            // The copy must be taken before SaveData runs, otherwise the comparison would see the
            // saved state and report no change. The cast requires EstData to be convertible to
            // EstimateDoc.
            var origDoc = new EstimateDoc((EstimateDoc)EstData);

            SaveData();

            return WasClaimModified(origDoc);
        }

        #endregion Internal Methods


        #region Protected Methods

        protected bool WasClaimModified([NotNull] EstimateDoc origDoc)
        {
            var modified = !origDoc.Equals(EstData);
            if (modified)
            {
                // Set only after the comparison, so the new timestamp does not affect the result
                // returned.
                EstData.ClaimInfo.DateClaimModified = new XWDateTime(true);
            }
            return modified;
        }

        /// <summary>
        /// The subclass will override this method to save data to ClaimDoc using a flash model as needed.
        /// </summary>
        protected virtual void SaveData()
        {
        }

        #endregion Protected Methods


        #region Internal Virtual Methods

        internal virtual void IsValidAsync(Action<bool> onComplete)
        {
            // Default validation completes synchronously with true; subclasses can override it.
            onComplete(true);
        }

        #endregion Internal Virtual Methods
    }
}
