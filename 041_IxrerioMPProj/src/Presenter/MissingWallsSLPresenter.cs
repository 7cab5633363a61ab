/*
 * Runs the list dialog of missing walls in one subroom: a SmartListPresenter over the model
 * supplies the Add, Edit, Delete and Cancel buttons, and this presenter wires them up. Add and
 * Edit each build a MissingWallModel and a MissingWallPresenter and hand that presenter to the
 * ShowAddEdit handlers, which show the dialog. When such a dialog closes with a true Result, the
 * model is flagged as changed, the group's variables are recomputed and the list is refreshed.
 * Delete goes straight to the model, and Cancel closes this window.
 */
#region

using System;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.Proj.Model;

#endregion

namespace Ixrerio.MP.Proj.Presenter
{
    /// <summary>
    ///     Presenter for the missing wallsl ine items
    /// </summary>
    public class MissingWallsSLPresenter : PresenterDialog<MissingWallsSLModel>
    {
        #region Events

        /// <summary>
        /// Receives the child add or edit presenter that is to be shown.
        /// </summary>
        public event Action<MissingWallPresenter> ShowAddEdit;

        #endregion Events

        #region Properties and associated members

        /// <summary>
        ///     Property for the SmartListPresenter
        /// </summary>
        [NotNull]
        public SmartListPresenter SmartListPresenter { get; private set; }

        public string Title
        {
            [NotNull]
            get { return _model.Title; }
        }

        /// <summary>
        /// Set true here whenever an add or edit dialog is confirmed.
        /// </summary>
        public bool MissingWallsChanged
        {
            get { return _model.MissingWallsChanged; }
        }

        #endregion

        #region Constructors and Destructor

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="model"> Missing Wall model </param>
        public MissingWallsSLPresenter([NotNull] MissingWallsSLModel model) : base(model)
        {
            SmartListPresenter = new SmartListPresenter(_model, false);
            SmartListPresenter.CancelButtonClick += (o, e) => CloseWindow();

            // Whenever the Add button is clicked we will open the dialog for a new missing wall
            SmartListPresenter.AddButtonClick += AddButtonClick;

            // Whenever the Edit button is clicked, we will work on the currently selected missing wall
            SmartListPresenter.EditButtonClick += EditButtonClicked;

            SmartListPresenter.DeleteButtonClick += _model.DeleteButtonClicked;
        }

        #endregion

        public override void Initialized()
        {
        }

        private void AddButtonClick([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Does nothing unless the estimate, dimension and subroom are all present.
            if (_model._estData != null && _model._dim != null && _model._subroom != null)
            {
                DimMissingWallDoc newMW = new DimMissingWallDoc();
                // Passes -1 where Edit passes the selected row's ID.
                var newMissingWallModel = new MissingWallModel(_model._estData, _model._grpID, _model._dim,
                    _model._subroom, _model._dontSetDefaultLength, newMW, -1);

                var newMissingWall = new MissingWallPresenter(newMissingWallModel);
                newMissingWall.WindowClosedEvent += (m) =>
                {
                    if (m == null || !m.Result)
                    {
                        return;
                    }

                    // The new wall is added to the subroom only here, after OK, so a cancelled
                    // dialog leaves the list untouched.
                    _model._subroom.MissingWalls.Add(null, newMW);

                    _model.MissingWallsChanged = true;
                    // Recomputes after the list changes, then refreshes so the rows show the new
                    // values.
                    _model._estData.RecomputeVariables(_model._grpID);
                    _model.Refresh();
                };
                ShowAddEdit.RunAction(newMissingWall);
            }
        }

        private void EditButtonClicked([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Without a selected row the click does nothing.
            MissingWallsSLRow selectedRow = _model.GetSelectedRow();
            if (selectedRow != null)
            {
                DimMissingWallDoc currentMW = _model._subroom.MissingWalls[selectedRow.ID];
                if (_model._estData != null && _model._dim != null && _model._subroom != null && currentMW != null)
                {
                    var editMissingWallModel = new MissingWallModel(_model._estData, _model._grpID,
                        _model._dim, _model._subroom, _model._dontSetDefaultLength, currentMW, selectedRow.ID);

                    var editMissingWall = new MissingWallPresenter(editMissingWallModel);
                    editMissingWall.WindowClosedEvent += (m) =>
                    {
                        if (m == null || !m.Result)
                        {
                            return;
                        }

                        // Nothing is added here, because the dialog was built on the wall already
                        // in the subroom.
                        _model.MissingWallsChanged = true;
                        _model._estData.RecomputeVariables(_model._grpID);
                        _model.Refresh();
                    };
                    ShowAddEdit.RunAction(editMissingWall);
                }
            }
        }
    }
}
