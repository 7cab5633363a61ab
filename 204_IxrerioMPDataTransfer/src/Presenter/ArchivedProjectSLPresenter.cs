using System;
using System.Collections.Generic;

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
    /// ArchivedProjectSLPresenter
    ///
    /// Presenter class for an explorer window that handles an archived project smart list.
    /// </summary>
    public class ArchivedProjectSLPresenter : Presenter<ArchivedProjectSLModel>, IDataSelectionProvider
    {
        #region Public Members

        /// <summary>
        /// The child presenter. This is the receiver for all smart list updates.
        /// </summary>
        [NotNull] public SmartListPresenter SLPresenter { get; set; }

        [NotNull] private IXm8State Xm8State
        {
            get { return _model.Xm8State; }
        }

        /// <summary>
        /// The presenter for archive and restore server
        /// </summary>
        [NotNull] private ArchiveRestoreServerPresenter ServerPresenter { get; set; }


        /// <summary>
        /// Returns true if the project filter TextBox and label should be visible.
        /// </summary>
        public bool FilterGridVisible
        {
            get { return Xm8State.CompanyType != CompanyTypeEnum.Web; }
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="model">
        /// The associated instance of the model this presenter will use
        /// to acquire data from and update to.
        /// </param>
        public ArchivedProjectSLPresenter([NotNull] ArchivedProjectSLModel model)
            : base(model)
        {
            // Create the child presenters...
            SLPresenter = new SmartListPresenter(model, false);

            // A stored selection key is made up of profile then GUID. A key whose
            // archived project no longer exists is dropped so it is not reselected.
            if (((List<object[]>)SLPresenter.SelectedKeys).Count > 0)
            {
                object[] keys = ((List<object[]>)SLPresenter.SelectedKeys)[0];
                string profile = keys[0].ToString();
                string guid = keys[1].ToString();
                if (!Xm8State.Xm8Tables.ArchivedEstimate.Exists(guid, profile))
                {
                    ((List<object[]>)SLPresenter.SelectedKeys).Clear();
                }
            }

            // The server presenter is created before the list loads, because Web companies read
            // the project name filter from it.
            ServerPresenter = new ArchiveRestoreServerPresenter(_model.ServerModel);
            InitializeSmartList();
            InitForm();
        }

        private void InitForm() {
            GetArchivedProjectTable(ContinuedInitForm);
        }

        private void ContinuedInitForm([CanBeNull] List<ArchivedEstimateSelectionItem> items) {
            // A null list leaves the grid empty.
            if(items == null) return;
            foreach (var item in items) {
                // The modified time is converted to its database text form, matching the string
                // type of the Modified column.
                var row = new ArchivedProjectSLRow(item.Name, XWDateTime.ToDb(item.Modified), item.ProfileCode);
                SLPresenter.ListData.Add(row);
            }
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
            // Name	Modified	Profile
            SLPresenter.ColumnsList.Add(new SmartListColumn("Name", RS.PROJ_UI_ARCHIVED_PROJECT_NAME, typeof(string), false, false, false, true, true, false));
            SLPresenter.ColumnsList.Add(new SmartListColumn("Modified", RS.PROJ_UI_ARCHIVED_PROJECT_MODIFIED, typeof(string), false, false, false, true, true, false));
            SLPresenter.ColumnsList.Add(new SmartListColumn("Profile", RS.PROJ_UI_ARCHIVED_PROJECT_PROFILE, typeof(string), false, false, false, true, true, false));

            SLPresenter.NoneItemText = RS.PROJ_UI_NO_ARCHIVED_PROJECT;
        }


        /// <summary>
        /// Get all archived projects from the database.
        /// </summary>
        private void GetArchivedProjectTable([CanBeNull] Action<List<ArchivedEstimateSelectionItem>> continuedInitForm)
        {
            // This stays null. For Web companies the name filter is applied through PartialName
            // instead.
            string projectName = null;
            if (Xm8State.CompanyType == CompanyTypeEnum.Web) {
                // The filter is set on the shared table object, so it affects later selection
                // queries on that table as well.
                Xm8State.Xm8Tables.ArchivedEstimate.PartialName = ServerPresenter.ProjectName;
            }

            if (continuedInitForm != null)
            {
                continuedInitForm(Xm8State.Xm8Tables.ArchivedEstimate.GetSelectionItems(null, projectName));
            }
        }

        /// <summary>
        /// Get all selected archived projects as an enumerable
        /// </summary>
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
