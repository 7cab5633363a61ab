/*
 * Wraps the tag pane preferences presenter in a dialog that shares its model. OK and Cancel both
 * record DialogAccepted on that model before closing. Making the dialog read-only disables the OK
 * command and the embedded pane together.
 */
using Core.Sys;
using TagPaneModel = Ixrerio.MP.Proj.Model.Preferences.TagPaneModel;

namespace Ixrerio.MP.EWD.Presenter
{
    public class TagPaneDialogPresenter : PresenterDialog<TagPaneModel>
    {
        public TagPaneDialogPresenter(TagPaneModel model) : base(model)
        {
            // The inner presenter gets the same model instance, so edits in the pane land in the
            // model this dialog reports on.
            TagPanePresenter = new Ixrerio.MP.Proj.Presenter.Preferences.TagPanePresenter(model);
            OkCommand = new RelayCommand(OnOkCommand);
            CancelCommand = new RelayCommand(OnCancelCommand);
        }

        public Ixrerio.MP.Proj.Presenter.Preferences.TagPanePresenter TagPanePresenter { get; private set; }

        public RelayCommand OkCommand { get; private set; }

        public RelayCommand CancelCommand { get; private set; }

        private void OnOkCommand()
        {
            Close(dialogAccepted: true);
        }

        private void OnCancelCommand()
        {
            Close(dialogAccepted: false);
        }

        private void Close(bool dialogAccepted)
        {
            // The flag is set before the window closes, so the caller reads the final choice.
            _model.DialogAccepted = dialogAccepted;
            CloseWindow();
        }

        public bool Enabled
        {
            get { return TagPanePresenter.Enabled; }
        }

        internal bool IsReadOnly
        {
            set
            {
                // OK and the pane are always switched together; a write-only setter.
                OkCommand.IsEnabled = !value;
                TagPanePresenter.Enabled = !value;
            }
        }

        public override void Initialized() {}
    }
}
