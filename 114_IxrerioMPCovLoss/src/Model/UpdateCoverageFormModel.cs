/*
 * Builds the data for a dialog in which the user picks a coverage from all coverages except the
 * one whose ID is excluded. The constructor walks the coverage collection with GetFirst/GetNext,
 * skips the excluded ID and fills CoverageItems with translated names. NewCoverage replays the
 * same walk to turn SelectedCoverageIndex back into a coverage ID, so both walks must use the same
 * filter and order. Property setters raise PropertyChanged through OnChange, and
 * OKClicked/CancelClicked only record DialogAccepted for the caller.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.CovLoss.Model
{
    public class UpdateCoverageFormModel: IModel
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Creates a new object of type UpdateCoverageFormModel
        /// </summary>
        public UpdateCoverageFormModel(EstData estData, int covIDToRemove)
        {
            _coverages = new ObservableCollection<string>();
            _estData = estData;
            _covIDToRemove = covIDToRemove;

            // When the limits-to-coverages feature is available, the title and prompt use the
            // limit wording; otherwise they use the coverage wording.
            if (estData.Xm8State.IsAvailable(AvailableEnum.ChangeLimitsToCoverages))
            {
                WindowTitle = RS.UPDATE_LIMIT;
                UpdateCoverageText = RS.UPDATE_LIMIT_ITEMS;
            }
            else
            {
                WindowTitle = RS.UPDATE_COVERAGE;
                UpdateCoverageText = RS.UPDATE_COVERAGE_ITEMS;
            }

            // Get all of the coverages - skip covIDToRemove
            var coverages = _estData.Adm.CoverageLossInfo.Coverages;
            CoverageDoc covDoc;
            // GetFirst returns false for an empty collection, which leaves CoverageItems empty.
            // Otherwise the do-while visits each coverage until GetNext returns false.
            if (coverages.GetFirst(false, out covDoc))
            {
                do
                {
                    if (covDoc.ID != covIDToRemove)
                    {
                        var existingCoverage = covDoc.Name;
                        // Only the display text is kept, so NewCoverage cannot map a name back to
                        // an ID and has to repeat the walk.
                        existingCoverage = estData.Translator.CoverageDescToDisplay(existingCoverage);
                        CoverageItems.Add(existingCoverage);
                    }
                }
                while (coverages.GetNext(false, ref covDoc));
            }

            // Preselects the first listed coverage. With no entries, NewCoverage falls through and
            // returns 0.
            SelectedCoverageIndex = 0;
        }

        /// <summary>
        /// Gets the ID of the selected coverage to use.
        /// </summary>
        /// <value>The new coverage.</value>
        public int NewCoverage
        {
            // index advances only for coverages that were listed, so it lines up with positions in
            // CoverageItems. Example: for IDs 5, 7, 9 with 7 excluded and SelectedCoverageIndex 1,
            // 5 is index 0, 7 is skipped and 9 is returned.
            get
            {
                var coverages = _estData.Adm.CoverageLossInfo.Coverages;
                CoverageDoc covDoc;
                var index = 0;
                if (coverages.GetFirst(false, out covDoc))
                {
                    do
                    {
                        if (covDoc.ID != _covIDToRemove)
                        {
                            if (index == SelectedCoverageIndex)
                            {
                                return covDoc.ID;
                            }
                            index++;
                        }
                    }
                    while (coverages.GetNext(false, ref covDoc));
                }

                // Reached when the selected index is negative or past the last listed coverage, or
                // when there are no coverages.
                return 0;
            }
        }

        internal void OKClicked()
        {
            DialogAccepted = true;
        }

        internal void CancelClicked()
        {
            DialogAccepted = false;
        }

        #region Public Properties
        public string WindowTitle
        {
            get { return _windowTitle; }
            set
            {
                _windowTitle = value;
                OnChange("WindowTitle");
            }
        }

        public string UpdateCoverageText
        {
            get { return _updateCoverageText; }
            set
            {
                _updateCoverageText = value;
                OnChange("UpdateCoverageText");
            }
        }

        public int SelectedCoverageIndex
        {
            get { return _selectedCoverageIndex; }
            set
            {
                _selectedCoverageIndex = value;
                OnChange("SelectedCoverageIndex");
            }
        }

        /// <summary>
        /// Get or sets the coverage items.
        /// </summary>
        public ObservableCollection<string> CoverageItems
        {
            get { return _coverages; }
            set
            {
                _coverages = value;
                OnChange("SelectedCoverageIndex");
            }
        }
        #endregion

        /// <summary>
        /// Sends PropertyChanged with the given property name; does nothing when there are no
        /// subscribers.
        /// </summary>
        private void OnChange(string prop)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(prop));
            }
        }

        #region Private Properties

        private EstData _estData;
        private int _covIDToRemove;
        private string _windowTitle;
        private string _updateCoverageText;
        private ObservableCollection<string> _coverages;
        private int _selectedCoverageIndex;
        #endregion

        /// <summary>
        /// Gets or sets a value indicating whether [dialog accepted].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [dialog accepted]; otherwise, <c>false</c>.
        /// </value>
        public bool DialogAccepted { get; internal set; }
    }
}
