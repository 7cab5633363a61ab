/*
 * Backs an OK/Cancel dialog for editing a sketch object: OK marks the model as accepted and
 * closes, and Cancel just closes, so callers read Accepted afterwards to learn the choice.
 */
using Core.Sys;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.MP.Global.Presenter
{
    public class EditSketchObjectPresenter : PresenterDialog<EditSketchObjectModel>
    {
        public RelayCommandBase OkCommand { get; private set; }
        public RelayCommandBase CancelCommand { get; private set; }
        
        public EditSketchObjectPresenter(EditSketchObjectModel model) : base(model)
        {
            OkCommand = new RelayCommand(OnOkClicked);
            CancelCommand = new RelayCommand(OnCancelClicked);
        }

        public override void Initialized()
        {
        }

        private void OnOkClicked()
        {
            _model.Accepted = true;
            CloseWindow();
        }

        private void OnCancelClicked()
        {
            CloseWindow();
        }
    }
}
