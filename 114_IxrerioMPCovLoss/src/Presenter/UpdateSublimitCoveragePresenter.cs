/*
 * Runs a dialog that asks the user to choose a coverage name, using a model built from the
 * estimate and the two IDs. The constructor copies the model's coverage names into the bound list.
 * Initialized preselects the model's default, if it has one. NewSubCoverage passes the current
 * selection to the model and returns the two IDs the model produces.
 */
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Windows.Input;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Ixrerio.MP.CovLoss.Model;

namespace Ixrerio.MP.CovLoss.Presenter
{
    public class UpdateSublimitCoveragePresenter : PresenterDialog<UpdateSublimitCoverageModel>
    {
        #region Public properties

        [NotNull]
        public ICommand OKCommand { get; set; }

        [NotNull]
        public ICommand CancelCommand { get; set; }

        [NotNull]
        public string Instructions { get; set; }

        [NotNull]
        public ObservableCollection<string> CoverageItems { get; private set; }

        [CanBeNull]
        public string SelectedValue
        {
            get { return _selectedValue; }
            set
            {
                _selectedValue = value;

                // Sends a change notice so a bound view also shows selections made in code, such
                // as the default set in Initialized.
                OnChange( () => SelectedValue );
            }
        }

        private string _selectedValue;

        #endregion

        public UpdateSublimitCoveragePresenter( [NotNull] EstData estData, int covID, int subCovIDToRemove )
            : base( new UpdateSublimitCoverageModel( estData, covID, subCovIDToRemove ) )
        {
            Instructions = RS.UPDATE_SUBLIMIT_COVERAGE_MESSAGE;
            OKCommand = new RelayCommand( this.OnOkCommand );
            CancelCommand = new RelayCommand( this.OnCancelCommand );
            // Copies the names into a new collection, so later changes to the model's list do not
            // show up here.
            CoverageItems = new ObservableCollection<string>( _model.Coverages );
        }

        private void OnCancelCommand()
        {
            // Setting the result before closing lets the opener read false and skip acting on the
            // selection.
            DialogResult = false;
            CloseWindow();
        }

        private void OnOkCommand()
        {
            DialogResult = true;
            CloseWindow();
        }

        public override void Initialized()
        {
            // With no default, the selection stays null until the user picks a coverage.
            if ( !string.IsNullOrEmpty( _model.DefaultSelectedCoverage ) )
            {
                SelectedValue = _model.DefaultSelectedCoverage;
            }
        }

        public void NewSubCoverage( out int newCovID, out int newSubCovID )
        {
            // SelectedValue can still be null here if nothing was chosen.
            _model.NewSubCoverage( SelectedValue, out newCovID, out newSubCovID );
        }
    }
}
