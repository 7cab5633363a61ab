/*
 * Exposes a vendor invoice claim summary row to the view by passing each property straight through
 * to its model. The setters raise no notification themselves; instead the model's
 * OnPropertyChanged is forwarded to OnChange, so the model announces its own changes. Hold and
 * released status share one model flag, which is shown to the view as two properties.
 */
using System.Windows.Input;
using Core.Sys;
using Ixrerio.MP.Proj.Model.VendorInvoice;

namespace Ixrerio.MP.Proj.Presenter.VendorInvoice
{
    public class ClaimSummaryDetailPanelPresenter : Presenter<ClaimSummaryDetailPanelModel>
    {
        #region Constructor and Destructor
        public ClaimSummaryDetailPanelPresenter(ClaimSummaryDetailPanelModel model) : base(model)
        {
            // Forwarding the model's event is the only source of change notifications in this
            // presenter.
            _model.OnPropertyChanged += OnChange;
        }
        #endregion Constructor and Destructor


        #region Commands
        #region CommandGethering
        public ICommand RemoveCommand
        {
            get { return _model.RemoveCommand; }
            set { _model.RemoveCommand = value; }
        }
        #endregion CommandGethering

        
        #endregion Commands

        public override void Initialized()
        {
        }

        #region Bound Properties
        public bool IsCalculationEnabled
        {
            get { return _model.IsCalculationEnabled; }
            set { _model.IsCalculationEnabled = value; }
        }

        public bool IsRemoveLinkVisible
        {
            get { return _model.IsRemoveLinkVisible; }
            set { _model.IsRemoveLinkVisible = value; }
        }

        /// <summary>
        /// Read-only; the ID can only change in the model.
        /// </summary>
        public int ID
        {
            get { return _model.ID; }
        }

        public string Coverage
        {
            get { return _model.Coverage; }
            set { _model.Coverage = value; }
        }

        public string PerilCode
        {
            get { return _model.PerilCode; }
            set { _model.PerilCode = value; }
        }

        public double RC
        {
            get { return _model.RC; }
            set { _model.RC = value; }
        }

        public double Deferred
        {
            get { return _model.Deferred; }
            set { _model.Deferred = value; }
        }

        public double Deductible
        {
            get { return _model.Deductible; }
            set { _model.Deductible = value; }
        }

        public double Salvage
        {
            get { return _model.Salvage; }
            set { _model.Salvage = value; }
        }

        public double ACV
        {
            get { return _model.ACV; }
            set { _model.ACV = value; }
        }

        public bool IsInsured
        {
            get { return _model.IsInsured; }
            set { _model.IsInsured = value; }
        }

        public bool IsLienHolder
        {
            get { return _model.IsLienHolder; }
            set { _model.IsLienHolder = value; }
        }

        public bool IsHold
        {
            // IsHold and IsReleased are opposite views of one model flag; setting either to false
            // is ignored, so only checking one of them changes the flag, e.g. IsHold = true makes
            // IsReleased false.
            get { return !_model.IsReleased; }
            set { if (value) _model.IsReleased = false; }
        }

        public bool IsReleased
        {
            get { return _model.IsReleased; }
            // Setting true releases; false is ignored, and only the IsHold setter can clear the
            // flag.
            set { if (value) _model.IsReleased = true; }
        }

        public bool IsRemoveLinkEnabled
        {
            get { return _model.IsRemoveLinkEnabled; }
            set { _model.IsRemoveLinkEnabled = value; }
        }

        public bool IsVisible
        {
            // Read-only here; the model decides visibility.
            get { return _model.IsVisible; }
        }
        #endregion Bound Properties

    }
}
