/*
 * Presents a license text with a read-agreement checkbox. On closing, the view passes whether the
 * dialog was accepted; this is stored in the model and then forwarded to OnAccept.
 */
using Core.MP.Model;
using Core.Sys;
using Core.Data.Res;
using System;

namespace Core.MP.Presenter
{
    public class AerialSketchLicensePresenter : PresenterDialog<OkCancelModel>
    {
        private bool _readAgreementChecked;

        public AerialSketchLicensePresenter()
            : base(new OkCancelModel())
        {
            LicenseText = RS.AERIAL_SKETCH_LICENSE;
            CancelText = RS.CANCEL;
        }

        public string LicenseText { get; private set; }
        public string CancelText { get; private set; }

        public bool IsReadAgreementChecked
        {
            get { return _readAgreementChecked; }
            set
            {
                _readAgreementChecked = value;
                OnChange("IsReadAgreementChecked");
            }
        }

        public Action<bool> OnAccept;

        public override void Initialized()
        {
        }

        public void FormClosing(bool acceptDialog)
        {
            _model.DialogAccepted = acceptDialog;
            SysAction.RunAction(OnAccept, acceptDialog);
        }

        public void SetCancelText(bool showAccept)
        {
            // Starts as RS.CANCEL from the constructor; when no accept option is shown, the button
            // reads RS.CLOSE instead and the bound view is notified.
            CancelText = showAccept ? RS.CANCEL : RS.CLOSE;
            OnChange("CancelText");
        }
    }
}
