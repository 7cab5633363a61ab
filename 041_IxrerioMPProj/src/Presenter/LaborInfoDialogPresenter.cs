/*
 * Backs the Labor Details dialog by exposing the model's wage, burden and overhead amounts for
 * binding and deriving their retail total. Each setter writes straight to the model, then raises
 * change notices for itself and for RetailLaborAmount, so the shown total follows any edit. The
 * only command closes the window.
 */
#region

using Core.Sys;
using Ixrerio.MP.Proj.Model;

#endregion

namespace Ixrerio.MP.Proj.Presenter
{
    /// <summary>
    ///     Presenter for the Labor Details dialog
    /// </summary>
    public class LaborInfoDialogPresenter : PresenterDialog<LaborInfoDialogModel>
    {
        #region Properties and associated members

        /// <summary>
        ///     Property for the CloseCommand
        /// </summary>
        [NotNull]
        public RelayCommandBase CloseCommand { get; private set; }

        public double WorkersWageAmount
        {
            get { return _model.WorkersWageAmount; }
            set
            {
                _model.WorkersWageAmount = value;
                OnChange(() => WorkersWageAmount);
                // The retail total depends on this value, so its binding must be told to re-read
                // it as well.
                OnChange(() => RetailLaborAmount);
            }
        }

        public double LaborBurdenAmount
        {
            get { return _model.LaborBurdenAmount; }
            set
            {
                _model.LaborBurdenAmount = value;
                OnChange(() => LaborBurdenAmount);
                OnChange(() => RetailLaborAmount);
            }
        }

        public double LaborOverheadAmount
        {
            get { return _model.LaborOverheadAmount; }
            set
            {
                _model.LaborOverheadAmount = value;
                OnChange(() => LaborOverheadAmount);
                OnChange(() => RetailLaborAmount);
            }
        }

        public double RetailLaborAmount
        {
            // Sum of the three parts, computed on each read and never stored; for example wage 20
            // + burden 5 + overhead 3 gives 28.
            get { return WorkersWageAmount + LaborBurdenAmount + LaborOverheadAmount; }
            // Assignments from the view are discarded.
            set { }
        }

        public bool IsReadOnly
        {
            get { return _model.IsReadOnly; }
        }

        #endregion

        #region Constructors and Destructor

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="model"> This Presenter's Model </param>
        public LaborInfoDialogPresenter([NotNull] LaborInfoDialogModel model) : base(model)
        {
            InitializeCommands();
        }

        #endregion

        private void InitializeCommands()
        {
            // Built in the constructor, so CloseCommand exists before any view binds to it.
            CloseCommand = new RelayCommand(CloseWindow);
        }

        public override void Initialized()
        {
        }
    }
}
