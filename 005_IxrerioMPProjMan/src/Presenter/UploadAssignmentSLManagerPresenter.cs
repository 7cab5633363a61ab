/*
 * Dialog presenter that shows the model's assignment rows in a smart list and exposes the
 * assignment and profile of the row chosen when OK is pressed.
 */
using System;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.MP.ProjMan.Model;

namespace Ixrerio.MP.ProjMan.Presenter
{
    public class UploadAssignmentSLManagerPresenter : PresenterDialog<UploadAssignmentSLManagerModel>
    {
        private string _selectedAssignment;
        private string _selectedProfile;
        private SmartListPresenter _smartListPresenter;

        public UploadAssignmentSLManagerPresenter([NotNull] UploadAssignmentSLManagerModel model)
            : base(model)
        {
        }

        public override void Initialized()
        {
        }

        public string SelectedAssignment
        {
            get { return _selectedAssignment; }
            set { _selectedAssignment = value; }
        }

        public string SelectedProfile
        {
            get { return _selectedProfile; }
            set { _selectedProfile = value; }
        }

        /// <summary>
        /// Wires the list's OK and Cancel buttons to this dialog, so closing the list closes the
        /// dialog with a result.
        /// </summary>
        [NotNull]
        public SmartListPresenter CreateUploadAssignmentSLPresenter()
        {
            var uploadAssignmentSLModel = new UploadAssignmentSLModel(_model.AssignmentRows);
            _smartListPresenter = new SmartListPresenter(uploadAssignmentSLModel, false);
            _smartListPresenter.OkButtonClick += UploadAssignmentPresenterOkButtonClick;
            _smartListPresenter.CancelButtonClick += uploadAssignmentPresenterCancelButtonClick;

            return _smartListPresenter;
        }

        /// <summary>
        /// With no current row, OK still closes with a true result and leaves SelectedAssignment
        /// and SelectedProfile at their earlier values.
        /// </summary>
        private void UploadAssignmentPresenterOkButtonClick(object sender, EventArgs e)
        {
            var item = _smartListPresenter.CurrentItem as AssignmentRow;
            if (item != null)
            {
                SelectedAssignment = item.Assignment;
                SelectedProfile = item.Profile;
            }

            DialogResult = true;
            CloseWindow();
        }

        /// <summary>
        /// Cancel leaves the selected values unchanged and closes with a false result.
        /// </summary>
        private void uploadAssignmentPresenterCancelButtonClick(object sender, EventArgs e)
        {
            DialogResult = false;
            CloseWindow();
        }
    }
}
