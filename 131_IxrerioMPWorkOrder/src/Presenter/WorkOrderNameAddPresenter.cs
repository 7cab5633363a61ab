/*
 * Asks for a new work order name in a dialog. OK shows a warning and keeps the dialog open when
 * the trimmed name is blank, or when WorkOrdersDoc reports the name as taken. Otherwise OK sets
 * DialogResult to true and closes; Cancel sets it to false and closes.
 */
using System;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.MP.WorkOrder.Model;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.WorkOrder.Presenter
{
    public class WorkOrderNameAddPresenter : PresenterDialog<WorkOrderNameAddModel>
    {
        public RelayCommandBase CancelCommand { get; private set; }
        
        public RelayCommandBase OkCommand { get; private set; }

        public WorkOrderNameAddPresenter(WorkOrderNameAddModel model) : base(model)
        {
            OkCommand = new RelayCommand(OnOkClicked);
            CancelCommand = new RelayCommand(OnCancelClicked);
        }

        public override void Initialized()    { }

        private void OnOkClicked()
        {
            // A name of only spaces, such as "  ", trims to length 0 and is rejected. The
            // availability check below is passed the untrimmed text.
            if (WorkOrderText.Trim().Length == 0)
            {
                SendWarning(RS.WO_UI_NAME_CANNOT_BE_BLANK);
                return;
            }

            if (!_model.WorkOrdersDoc.IsNameAvailable(WorkOrderText))
            {
                SendWarning(RS.WO_UI_NAME_IS_USED(WorkOrderText));
                return;
            }

            // The result is stored before CloseWindow so that whoever reads the model after the
            // close sees the accepted state.
            _model.DialogResult = true;
            CloseWindow();
        }

        private void OnCancelClicked()
        {
            _model.DialogResult = false;
            CloseWindow();
        }

        public string WorkOrderText
        {
            get { return _model.WorkOrderText; }
            set
            {
                _model.WorkOrderText = value;
                OnChange("WorkOrderText");
            }
        }
    }
}
