/*
 * Backs the Material Details dialog by exposing the model's contractor-supplied and
 * non-contractor-supplied amounts, and its total, for binding. Each amount setter writes to the
 * model, then raises change notices for itself and for TotalMaterialAmount, which is read from the
 * model rather than summed here. The Close command goes through a handler that closes the window.
 */
#region

using Core.Sys;
using Ixrerio.MP.Proj.Model;

#endregion

namespace Ixrerio.MP.Proj.Presenter
{
    /// <summary>
    ///     Presenter for the Material Details dialog
    /// </summary>
    public class MaterialInfoDialogPresenter : PresenterDialog<MaterialInfoDialogModel>
    {
        #region Constructors and Destructor

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="model"> This Presenter's Model </param>
        public MaterialInfoDialogPresenter([NotNull] MaterialInfoDialogModel model) : base(model)
        {
            InitializeCommands();
        }

        #endregion

        #region Properties and associated members

        /// <summary>
        ///     Property for the CloseCommand
        /// </summary>
        [NotNull]
        public RelayCommandBase CloseCommand { get; private set; }

        public bool IsReadOnly
        {
            get { return _model.IsReadOnly; }
        }

        public double ContractorSuppliedAmount
        {
            get { return _model.ContractorSuppliedAmount; }
            set
            {
                _model.ContractorSuppliedAmount = value;
                OnChange(() => ContractorSuppliedAmount);
                // The total comes from the model, so the view must re-read it after either part
                // changes.
                OnChange(() => TotalMaterialAmount);
            }
        }

        public double NonContractorSuppliedAmount
        {
            get { return _model.NonContractorSuppliedAmount; }
            set
            {
                _model.NonContractorSuppliedAmount = value;
                OnChange(() => NonContractorSuppliedAmount);
                OnChange(() => TotalMaterialAmount);
            }
        }

        public double TotalMaterialAmount
        {
            get { return _model.TotalMaterialAmount; }
            // Assignments from the view are discarded; the value is always the model's.
            set { }
        }

        #endregion

        private void InitializeCommands()
        {
            // Built in the constructor, so CloseCommand exists before any view binds to it.
            CloseCommand = new RelayCommand(CloseCommandHandler);
        }

        /// <summary>
        ///     Handler for when the Close button is clicked
        /// </summary>
        private void CloseCommandHandler()
        {
            CloseWindow();
        }

        public override void Initialized()
        {
        }
    }
}
