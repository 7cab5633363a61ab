/*
 * Presents the update-coverage dialog, built from the estimate data and a coverage ID. It passes
 * title, text, coverage list and selected index through to UpdateCoverageFormModel and forwards
 * the model's PropertyChanged to OnChange. OK and Cancel let the model act first; then CloseView
 * reports the model's DialogAccepted through EventCloseView and closes the window.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.MP.CovLoss.Model;

namespace Ixrerio.MP.CovLoss.Presenter
{
    public class UpdateCoverageFormPresenter : PresenterDialog<UpdateCoverageFormModel>
    {
        public delegate void DelegateCloseView(bool dialogResult);

        public DelegateCloseView EventCloseView { get; set; }

        #region Constructors

        public UpdateCoverageFormPresenter(EstData estData, int covID)
            : base(new UpdateCoverageFormModel(estData, covID))
        {
        }

        public override void Initialized()
        {
            _model.PropertyChanged += ModelPropertyChanged;
        }

        public override void CleanUpMemory()
        {
            _model.PropertyChanged -= ModelPropertyChanged;

            base.CleanUpMemory();
        }

        #endregion

        #region Support methods

        private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnChange(e.PropertyName);
        }

        #endregion

        #region Properties

        public string WindowTitle
        {
            get { return _model.WindowTitle; }
            set { _model.WindowTitle = value; }
        }

        public string UpdateCoverageText
        {
            get { return _model.UpdateCoverageText; }
            set { _model.UpdateCoverageText = value; }
        }

        public int SelectedCoverageIndex
        {
            get { return _model.SelectedCoverageIndex; }
            set { _model.SelectedCoverageIndex = value; }
        }

        public ObservableCollection<string> CoverageItems
        {
            get { return _model.CoverageItems; }
            set { _model.CoverageItems = value; }
        }

        public int NewCoverage
        {
            get { return _model.NewCoverage; }
        }

        #endregion

        /// <summary>
        /// The model handles the click before CloseView reads DialogAccepted, so the reported
        /// result reflects this click.
        /// </summary>
        public void OKClicked()
        {
            _model.OKClicked();
            CloseView();
        }

        public void CancelClicked()
        {
            _model.CancelClicked();
            CloseView();
        }

        public void CloseView()
        {
            // Copied to a local so the null check and the call use the same delegate; the window
            // closes whether or not a handler is set.
            DelegateCloseView eventCloseView = EventCloseView;
            if (eventCloseView != null)
                eventCloseView(_model.DialogAccepted);

            CloseWindow();
        }
    }
}
