/*
 * Presents the add/edit dialog for one group code, passing Title, Name, the grouping-type list and
 * the selected index straight through to the model. OK hands a callback to the model's validation.
 * On failure the callback shows the message and refocuses the name field through optional view
 * hooks. On success it marks the dialog accepted and closes it, and Cancel marks it not accepted
 * and closes it.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Core.Sys;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.MP.Proj.Presenter
{
    public class GroupCodeViewPresenter : PresenterDialog<GroupCodeViewModel>
    {
        [NotNull] public ICommand OKCommand { get; private set; }
        [NotNull] public ICommand CancelCommand { get; private set; }

        [NotNull] public string Title { get { return _model.Title; } set { _model.Title = value; } }
        [NotNull] public string Name  { get { return _model.Name; }  set { _model.Name = value; } }
        [NotNull] public ObservableCollection<string> GroupingTypes { get { return _model.GroupingTypes; } }
        public int SelectedIndex { get { return _model.SelectedIndex; }  set { _model.SelectedIndex = value; } }

        /// <summary>
        /// Both hooks are set by the view and may stay null, so each one is checked before it is
        /// called.
        /// </summary>
        [CanBeNull] public Action<string> ShowWarningMessage;
        [CanBeNull] public Action NameFocus;

        public GroupCodeViewPresenter([NotNull] GroupCodeViewModel model)
            : base(model)
        {
            OKCommand = new RelayCommand(OkClicked);
            CancelCommand = new RelayCommand(CancelClicked);
        }

        public override void Initialized()
        {

        }

        public void OkClicked()
        {
            // The result arrives in a callback, so the window closes only when Validate invokes it
            // with success.
            _model.Validate((success, message) =>
            {
                if (!success)
                {
                    var showMessage = ShowWarningMessage;
                    if (showMessage != null)
                    {
                        // A failed validation leaves the dialog open with DialogAccepted
                        // unchanged.
                        showMessage(message);
                    }
                    var nameFocus = NameFocus;
                    if (nameFocus != null)
                    {
                        nameFocus();
                    }
                }
                else
                {
                    _model.DialogAccepted = true;
                    CloseWindow();
                }
            });
        }

        public void CancelClicked()
        {
            _model.DialogAccepted = false;
            CloseWindow();
        }
    }
}
