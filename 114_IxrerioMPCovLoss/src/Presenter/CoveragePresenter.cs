using System;
using System.Collections.Generic;
using Core.MP.Model;
using Ixrerio.Data;
using Ixrerio.MP.CovLoss.Model;
using Core.MP.ViewModel;

namespace Ixrerio.MP.CovLoss.Presenter
{
    /// <summary>
    /// Presenter for the dialog where one coverage's name, type and options are entered; almost
    /// every property passes straight through to the model.
    /// </summary>
    public class CoveragePresenter : Core.Sys.PresenterDialog<CoverageModel>
    {
        #region public members
        /// <summary>
        /// Handlers are attached to the model directly, so the model must be set before anyone
        /// subscribes.
        /// </summary>
        public event CoverageModel.WarningMessageDelegate WarningMessage
        {
            add { _model.WarningMessage += value; }
            remove { _model.WarningMessage -= value; }
        }
        public event CoverageModel.GetFieldNameHandler GetFieldName
        {
            add { _model.GetFieldName += value; }
            remove { _model.GetFieldName -= value; }
        }
        #endregion
        #region constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="model"></param>
        public CoveragePresenter(CoverageModel model)
            : base(model)
        {
            // The model's property changes are forwarded to the view; CleanUpMemory unhooks both
            // events again.
            _model.PropertyChanged += ModelPropertyChanged;
            _model.CloseWindow += CloseWindow;
        }
        public override void CleanUpMemory()
        {
            if (_model != null)
            {
                _model.PropertyChanged -= ModelPropertyChanged;
                _model.CloseWindow -= CloseWindow;
            }
            base.CleanUpMemory();
        }
        #endregion

        #region public methods
        public Core.MP.Model.Result DialogResult
        {
            get { return _model.DialogResult; }
        }

        public CovBaseType NewCoverageType
        {
            // Worked out from the selected description every time it is read, so it always follows
            // SelectedCoverage.
            get { return Coverage.GetTypeFromDescription(SelectedCoverage); }
        }
        /// <summary>
        /// Gets or sets whether the coverage type can be edited
        /// </summary>
        public bool IsCovTypeEnabled
        {
            get { return _model.IsCovTypeEnabled; }
            set { _model.IsCovTypeEnabled = value; }
        }
        /// <summary>
        /// Gets or sets whether the coverage name can be edited
        /// </summary>
        public bool IsCoverageEnabled
        {
            get { return _model.IsCoverageEnabled; }
            set { _model.IsCoverageEnabled = value; }
        }
        /// <summary>
        /// Gets and set the selected coverage string name
        /// </summary>
        public string SelectedCoverage
        {
            get { return _model.SelectedCoverage; }
            set { _model.SelectedCoverage = value; }
        }
        /// <summary>
        /// Gets the list of names of coverages... Dwelling, Other Structure, etc
        /// </summary>
        public List<string> CovTypes
        {
            get { return _model.CovTypes; }
        }
        /// <summary>
        /// Gets the ButtonListModel
        /// </summary>
        public ButtonListModel ButtonList
        {
            get { return _model.ButtonList; }
        }
        /// <summary>
        /// Gets or sets the title of the form
        /// </summary>
        public string Title
        {
            get { return _model.Title; }
            set { _model.Title = value; }
        }
        /// <summary>
        /// Gets or sets the coverage name field
        /// </summary>
        public string CoverageName
        {
            get { return _model.CoverageName; }
            set { _model.CoverageName = value; }
        }

        public bool IsEstimateOnly
        {
            get { return _model.IsEstimateOnly; }
            set { _model.IsEstimateOnly = value; }
        }

        public bool IsEstimateOnlyVisible
        {
            get { return _model.IsEstimateOnlyVisible; }
            set { _model.IsEstimateOnlyVisible = value; }
        }

        public bool SetRoofingFactorDefault
        {
            get { return _model.SetRoofingFactorDefault; }
            set { _model.SetRoofingFactorDefault = value; }
        }

        public bool SetRoofingFactorDefaultVisibility
        {
            get { return _model.SetRoofingFactorDefaultVisibility; }
            set { _model.SetRoofingFactorDefaultVisibility = value; }
        }
        #endregion

        #region default presenter methods
        /// <summary>
        /// Initialize
        /// </summary>
        public override void Initialized()
        {

        }
        #endregion

        /// <summary>
        /// Called when the user hits ok
        /// </summary>
        public void OkPressed()
        {
            // Ok is handed to the model, which decides whether to close through its CloseWindow
            // event; cancel closes at once.
            _model.OnOk();
        }
        /// <summary>
        /// Method called when the cancel button is pressed
        /// </summary>
        public void CancelPressed()
        {
            CloseWindow();
        }

        /// <summary>
        /// This method is a callback from the model to close the window
        /// </summary>
        void CloseWindow(object sender, EventArgs eventArgs)
        {
            CloseWindow();    
        }

        /// <summary>
        /// Forwards model property changes to the view
        /// </summary>
        /// <param name="propertyName"></param>
        void ModelPropertyChanged(string propertyName)
        {
            OnChange(propertyName);
        }
    }
}
