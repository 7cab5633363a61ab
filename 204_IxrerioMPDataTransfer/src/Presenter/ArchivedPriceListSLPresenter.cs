using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;

using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.DataTransfer.Model;

namespace Ixrerio.MP.DataTransfer.Presenter
{
    /// <summary>
    /// ArchivedPriceListSLPresenter
    ///
    /// Presenter class for an explorer window that handles an archived price list smart list.
    /// </summary>
    public class ArchivedPriceListSLPresenter : Presenter<ArchivedPriceListSLModel>, IDataSelectionProvider
    {
        #region Public Members

        /// <summary>
        /// The child presenter. This is the receiver for all smart list updates.
        /// </summary>
        [NotNull]
        public SmartListPresenter SLPresenter;

        [NotNull]
        internal IXm8State Xm8State
        {
            get { return _model.Xm8State; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="model">
        /// The associated instance of the model this presenter will use
        /// to acquire data from and update to.
        /// </param>
        public ArchivedPriceListSLPresenter([NotNull] ArchivedPriceListSLModel model)
            : base(model)
        {
            // Create the child presenters...
            SLPresenter = new SmartListPresenter(model, false);

            // A grid settings restore reloads the list data, so rows match the restored columns.
            SLPresenter.RestoreGridViewSettings += SLRefreshButtonClick;

            // Columns must be set up before selection keys are applied.
            InitializeSmartList();

            SLPresenter.SetSelectKeys();
        }

        /// <summary>
        /// IPresenter implementation.
        /// </summary>
        public override void Initialized()
        {
        }

        // Set up controls on the SmartList side of this window
        private void InitializeSmartList()
        {
            // true means archive mode, so only the Name and Profile columns are added.
            SetupSmartListColumns(true);

            SLPresenter.NoneItemText = RS.PROJ_UI_NO_ARCHIVED_PRICELIST;

            ResetSLData();
        }


        /// <summary>
        /// Clean up any resources in use by the class.
        /// </summary>
        public void Cleanup()
        {
            // The handler is detached before cleanup so the child presenter no longer refers back
            // to this one. After this call SLPresenter is null and the presenter must not be used.
            SLPresenter.RestoreGridViewSettings -= SLRefreshButtonClick;
            SLPresenter.CleanUpMemory();
            SLPresenter = null;
        }

        /// <summary>
        /// Calculate the smart list data.
        /// </summary>
        private void ResetSLData()
        {
            // Rows are cleared first, so a refresh replaces the list rather than appending to it.
            SLPresenter.ListData.Clear();
            var list = GetArchivedPricelistItems();
            // A null list means an error occurred. The list is then left empty and the "none" text
            // is shown.
            if (list != null)
            {
                foreach (var item in list)
                {
                    var row = ArchivedPriceListSLRow.CreateEmptyInstance();
                    FillDataRowFromItem(row, item, Xm8State);

                    SLPresenter.ListData.Add(row);
                }
            }
        }

        /// <returns>Null if error</returns>
        [CanBeNull]
        private List<ArchivedPriceListSelectionItem> GetArchivedPricelistItems()
        {
            // Only archived price lists for the price list profiles obtained here are returned.
            // The null argument passes no further filter.
            return Xm8State.Xm8Tables.ArchivedPriceList.GetSelectionItems(Xm8State.GetPriceListProfiles(false), null);
        }

        /// <summary>
        /// Sets up the SLPresenter's ColumnsList and SelectedKeys property.
        /// </summary>
        private void SetupSmartListColumns(bool archive)
        {
            SLPresenter.ColumnsList.Add(new SmartListColumn("Name", RS.PL_UI_NAME, typeof(string), true, true, true, true, true, true));
            SLPresenter.ColumnsList.Add(new SmartListColumn("Profile", RS.PROJ_UI_ARCHIVED_PRICELIST_PROFILE, typeof(string), true, true, true, true, true, true));
            if (!archive) {
                SLPresenter.ColumnsList.Add(new SmartListColumn("Desc", RS.PL_UI_DESCRIPTION, typeof(string), true, true, true, true, true, true));
                SLPresenter.ColumnsList.Add(new SmartListColumn("Type", RS.PL_UI_TYPE, typeof(string), true, true, true, true, true, true));
                SLPresenter.ColumnsList.Add(new SmartListColumn("DateCreated", RS.PL_UI_CREATED, typeof(DateTime), true, true, true, true, true, true));
                SLPresenter.ColumnsList.Add(new SmartListColumn("DateModified", RS.PL_UI_MODIFIED, typeof(DateTime), true, true, true, true, true, true));
                SLPresenter.ColumnsList.Add(new SmartListColumn("Flags", RS.PL_UI_EXT_FLAGS, typeof(int), true, true, true, true, true, true));
            }
        }

        private static void FillDataRowFromItem([NotNull] ArchivedPriceListSLRow row, [NotNull] ArchivedPriceListSelectionItem item, [NotNull] IXm8State xm8State) {
            row.Name = item.Name;
            row.Profile = GetProfileDisplay(item.ProfileCode, xm8State);
        }

        /// <returns>Never null</returns>
        [NotNull]
        private static string GetProfileDisplay([CanBeNull] string profileCode, [NotNull] IXm8State xm8State) {
            // An unknown profile shows as blank text instead of null.
            return ProfileUtils.GetProfileName(profileCode, xm8State.CoreTables) ?? String.Empty;
        }

        void SLRefreshButtonClick(object sender, EventArgs e)
        {
            ResetSLData();
        }

        public IEnumerable<object> GetSelectedItems()
        {
            List<object> results = new List<object>();
            // The selection delegate may be unset, in which case the result is an empty array.
            if (_model.GetSelectedRows != null)
            {
                results.AddRange(_model.GetSelectedRows());
            }

            return results.ToArray();
        }

        #endregion
    }
}
