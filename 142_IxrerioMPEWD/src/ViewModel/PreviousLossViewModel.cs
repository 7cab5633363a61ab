/*
 * Drives the previous-loss screen: it lists the claim numbers for one loss type, ISO or Ixrerio,
 * and builds the pages for the selected claim. The constructor fills the claim list, and selecting
 * the first claim during that pass builds its pages. Changing SelectedClaim clears and rebuilds
 * the pages. The info page is made current, which triggers its data load, while the other pages
 * load only when they become current.
 */
using System.Collections.ObjectModel;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Core.Sys;
using Core.Interface.ITables;
using Core.Sys.MVVM;
using Sketch.Interface;

namespace Ixrerio.MP.EWD.ViewModel {
    public class PreviousLossViewModel : ViewModelBase<ViewModelBaseEventArgs> {
        private EstData _estData;

        private readonly ObservableCollection<string> _claimCollection;
        private IPreviousLossXm8ViewModel _currentPreviousLossViewModel;
        /// <summary>
        /// Fixed at construction; decides which loss list in EstData is read for both claims and
        /// pages.
        /// </summary>
        private PreviousLossType _lossType;
        private readonly ObservableCollection<IPreviousLossXm8ViewModel> _previousLossPageCollection;
        private string _selectedClaim;

        public PreviousLossViewModel(EstData estData, PreviousLossType lossType) {
            _estData = estData;
            _lossType = lossType;

            _claimCollection = new ObservableCollection<string>();
            _previousLossPageCollection = new ObservableCollection<IPreviousLossXm8ViewModel>();
            // Also selects the first claim, so pages exist as soon as the object is built.
            PopulateClaims();
        }

        public ObservableCollection<string> ClaimCollection { get { return _claimCollection; } }
        public ObservableCollection<IPreviousLossXm8ViewModel> PreviousLossPageCollection { get { return _previousLossPageCollection; } }
        public string SelectedClaim { 
            get { return _selectedClaim; } 
            set {
                // Setting the same claim again does nothing, so pages are rebuilt only when the
                // claim number changes.
                if (_selectedClaim != value) {
                    _selectedClaim = value;
                    PopulatePreviousLossPages();
                }
            }
        }

        /// <summary>
        /// Clears the claim list and refills it from the list matching the loss type; any other
        /// type leaves it empty. Because SelectedClaim ignores an unchanged value, refilling with
        /// the same first claim keeps the existing pages.
        /// </summary>
        public void PopulateClaims() {
            ClaimCollection.Clear();
            switch (_lossType) {
                case PreviousLossType.Iso:
                    PopulateClaimsForIsoLosses();
                    break;
                case PreviousLossType.Ixrerio:
                    PopulateClaimsForXm8Losses();
                    break;
            }
        }

        private void PopulateClaimsForIsoLosses() {
            PrevLossISODoc lossDoc;
            if (_estData.PreviousLossesISO.GetFirst(out lossDoc)) {
                int count = 0;
                while (lossDoc != null) {
                    // The first claim is selected before it is added to ClaimCollection, so its
                    // pages are built while the list still lacks it.
                    if (count == 0) {
                        SelectedClaim = lossDoc.ClaimNumber;
                    }

                    ClaimCollection.Add(lossDoc.ClaimNumber);
                    _estData.PreviousLossesISO.GetNext(ref lossDoc);
                    count++;
                }
            }
        }

        private void PopulateClaimsForXm8Losses() {
            PrevLossXm8Doc lossDoc;
            if (_estData.PreviousLossesIxrerio.GetFirst(out lossDoc)) {
                int count = 0;
                while (lossDoc != null) {
                    if (count == 0) {
                        SelectedClaim = lossDoc.ClaimNumber;
                    }

                    ClaimCollection.Add(lossDoc.ClaimNumber);
                    _estData.PreviousLossesIxrerio.GetNext(ref lossDoc);
                    count++;
                }
            }
        }

        /// <summary>
        /// A loss type other than Iso or Ixrerio leaves the page list empty.
        /// </summary>
        private void PopulatePreviousLossPages() {
            PreviousLossPageCollection.Clear();
            switch (_lossType) {
                case PreviousLossType.Iso:
                    PopulatePreviousLossIsoPages();
                    break;
                case PreviousLossType.Ixrerio:
                    PopulatePreviousLossXm8Pages();
                    break;
            }
        }
        private void PopulatePreviousLossXm8Pages() {
            PrevLossXm8Doc previousLoss;
            // Looks the loss up by the selected claim number; a claim that is not found leaves the
            // page list empty.
            if (_estData.PreviousLossesIxrerio.Get(SelectedClaim, out previousLoss)) {
                PreviousLossXm8InfoViewModel infoViewModel = new PreviousLossXm8InfoViewModel(previousLoss);
                PreviousLossPageCollection.Add(infoViewModel);
                // Making the info page current runs its InitializeDataFromPreviousLoss.
                CurrentPreviousLossViewModel = infoViewModel;

                // A sketch page is offered only when the loss carries a sketch element.
                if (previousLoss.SketchElement != null) {
                    PreviousLossPageCollection.Add(new PreviousLossXm8SketchViewModel(previousLoss, _estData));
                }
            }
        }
        private void PopulatePreviousLossIsoPages() {
            PrevLossISODoc previousLoss;
            // The estimate's translator is shared by both ISO pages to produce address type
            // display text.
            Ixrerio.Interface.ITables.Translator translator = _estData.Xm8State.Translator;
            if (_estData.PreviousLossesISO.Get(SelectedClaim, out previousLoss)) {
                PreviousLossIsoInfoViewModel infoViewModel = new PreviousLossIsoInfoViewModel(previousLoss, translator);
                PreviousLossPageCollection.Add(infoViewModel);
                CurrentPreviousLossViewModel = infoViewModel;

                if (previousLoss.Insureds != null) {
                    PreviousLossPageCollection.Add(new PreviousLossIsoInsuredViewModel(previousLoss, translator));
                }
            }
        }

        public IPreviousLossXm8ViewModel CurrentPreviousLossViewModel {
            get { return _currentPreviousLossViewModel; }
            set {
                // Null and the same instance are ignored. A page is therefore initialized when it
                // first becomes current, and again only if another page has been current in
                // between.
                if (value != null && _currentPreviousLossViewModel != value) {
                    _currentPreviousLossViewModel = value;
                    _currentPreviousLossViewModel.InitializeDataFromPreviousLoss();
                    OnChange("CurrentPreviousLossViewModel");
                }
            }
        }
    }
}
