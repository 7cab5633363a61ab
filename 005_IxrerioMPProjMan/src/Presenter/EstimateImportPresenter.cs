/*
 * Shows a confirm-or-cancel dialog over an import flag held by EstimateImportModel. The OK and
 * Cancel commands both close the window and record the choice in DialogResult. Cancel also clears
 * the model's DoImport, while OK leaves whatever value the binding set.
 */
using System.Windows.Input;
using Core.Sys;
using Ixrerio.MP.ProjMan.Model;

namespace Ixrerio.MP.ProjMan.Presenter
{
    public class EstimateImportPresenter : PresenterDialog<EstimateImportModel>
    {
        #region Fields

        #endregion

        #region Constructors and Destructor

        public EstimateImportPresenter([NotNull] EstimateImportModel model) : base(model)
        {
            OkButtonCommand = new RelayCommand(OkButtonClicked);
            CancelButtonCommand = new RelayCommand(CancelButtonClicked);
        }

        #endregion

        #region Properties

        public ICommand OkButtonCommand { [NotNull] get; [NotNull] set; }
        public ICommand CancelButtonCommand { [NotNull] get; [NotNull] set; }

        public override void Initialized()
        {
            // No additional actions needed
        }

        public bool DoImport
        {
            get { return _model.DoImport; }
            set
            {
                _model.DoImport = value;
                OnChange("DoImport");
            }
        }

        #endregion

        #region Methods

        private void CancelButtonClicked()
        {
            // Cancel goes through the DoImport property rather than the model so the change
            // notification fires and a bound checkbox also shows false.
            DialogResult = false;
            DoImport = false;
            CloseWindow();
        }

        private void OkButtonClicked()
        {
            // DoImport is not touched here, so the model keeps the value the user chose before
            // confirming.
            DialogResult = true;
            CloseWindow();
        }

        #endregion
    }
}
