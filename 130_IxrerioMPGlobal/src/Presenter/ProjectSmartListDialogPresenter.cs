/*
 * Wraps the smart list dialog model in a dialog presenter whose title is the application's display
 * name. When the model raises CloseWindow, the presenter detaches its handler, closes the window
 * and cleans up the model. After that, callers read the outcome through DialogResult and the
 * selected-project accessors, which read straight from the model.
 */
using System;
using Core.Sys;
using Ixrerio.MP.Global.ViewModel;
using Core.Data;
using Core.MP.Model;
using System.Collections.ObjectModel;
using System.Linq;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.MP.Global.Presenter {
    public class ProjectSmartListDialogPresenter: PresenterDialog<ProjectSmartListDialogModel> {
        internal String Title { get; set; }

        public ProjectSmartListDialogPresenter(ProjectSmartListDialogModel model)
            : base(model) {
            _model = model;
            _model.CloseWindow += OnCloseWindow;
            Title = ApplicationData.GetApplicationForDisplay();
        }

        /// <summary>
        /// On window close ...
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnCloseWindow(object sender, EventArgs args) {
            // The handler is removed first so a second CloseWindow from the model does not run
            // cleanup again.
            _model.CloseWindow -= OnCloseWindow;
            CleanUp();
        }

        public void CleanUp() {
            CloseWindow();
            _model.CleanUp();
        }

        public override void Initialized() {
        }

        /// <summary>
        ///     view model exposure.
        /// </summary>
        public ProjectSmartListViewModel ProjectSmartListViewModel {
            get {
                return _model;
            }
        }

        /// <summary>
        ///     the dialog result
        /// </summary>
        public Result DialogResult {
            get {
                return _model.DialogResult;
            }
        }

        /// <summary>
        /// Returns the model's own live selection collection, not a copy.
        /// </summary>
        public ObservableCollection<IPagedSmartListRow> GetSelectedProjects() {
            return _model.SelectedRows;
        }

        public string SelectedProjCode() {
            var list = GetSelectedProjects();
            if (list != null && list.Count > 0) {
                // Only the first selected row is used, read as a ProjectSLRow. Its Name is the
                // project code, and an empty string means nothing is selected.
                return ((ProjectSLRow)list.First()).Name;
            }
            return string.Empty;
        }

        public void GetSelectedProjInfo(out string projCode, out string profile, out string user) {
            _model.GetSelectedProjInfo(out projCode, out profile, out user);
        }
    }
}
