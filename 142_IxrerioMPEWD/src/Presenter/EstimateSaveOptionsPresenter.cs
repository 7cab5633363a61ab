/*
 * Backs a save-options dialog whose two checkboxes write straight through to the model. Each
 * change also raises a change for EnableOK, which is true when at least one box is checked. The OK
 * command sets a true dialog result and closes the window.
 */
namespace Ixrerio.MP.EWD.Presenter
{
    using Core.Sys;
    using Ixrerio.MP.EWD.Model;
    using System.Windows.Input;

    /// <summary>
    /// Presenter for the Estimate save options dialog.
    /// </summary>
    public class EstimateSaveOptionsPresenter : PresenterDialog<EstimateSaveOptionsModel>
    {
        public bool UpdateDateTimeChecked
        {
            get
            {
                return _model.UpdateDateTimeChecked;
            }
            set
            {
                _model.UpdateDateTimeChecked = value;
                OnChange("UpdateDateTimeChecked");
                // EnableOK has no field of its own, so every setter that affects it must announce
                // it.
                OnChange("EnableOK");
            }
        }

        public bool SaveWithoutSendChecked
        {
            get
            {
                return _model.SaveWithoutSendChecked;
            }
            set
            {
                _model.SaveWithoutSendChecked = value;
                OnChange("SaveWithoutSendChecked");
                OnChange("EnableOK");
            }
        }

        public bool EnableOK
        {
            get
            {
                return SaveWithoutSendChecked || UpdateDateTimeChecked;
            }
        }

        public ICommand OKClick { get; private set; }

        public EstimateSaveOptionsPresenter(EstimateSaveOptionsModel model) : base(model)
        {
            OKClick = new RelayCommand(OKClick_Handler);
        }

        public override void Initialized()
        {
        }

        public void OKClick_Handler()
        {
            // Set before closing so the caller reads true once the dialog returns.
            DialogResult = true;
            CloseWindow();
        }
    }
}
