/*
 * Builds the list of flood coverage rows for an estimate and lets the user switch between a
 * default subset and every coverage. Initialized creates the toggle command and asynchronously
 * fetches the flood coverage defaults; the callback stores them in the model and builds rows from
 * the model's coverages. Each row gets its defaults entry, its combined coverage when one is
 * found, and a handler so that a change in one row refreshes rows whose policy limit is a percent
 * of it. Those handlers are detached before every rebuild and on cleanup. Read-only state, the row
 * list and the defaults all live in the shared model.
 */
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Windows.Input;

using Core.Sys;
using Core.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.MP.EWD.Presenter
{
    public class FloodCoveragePresenter : Presenter<FloodCoverageModel>, IInspectionPresenter
    {
        /// <summary>
        /// Fixed at construction and passed to every row this presenter creates.
        /// </summary>
        private readonly bool _isInspectionMode;
        /// <summary>
        /// Toggled by OnMoreLessCoverages; it picks both the button text and whether
        /// BuildAllCoverages filters by defaults.
        /// </summary>
        private bool _showingAllCoverages;

        public ICommand MoreLessCoveragesCommand { [NotNull] get; [NotNull] private set; }

        public FloodCoveragePresenter(FloodCoverageModel model, bool isInspectionMode):base(model)
        {
            _isInspectionMode = isInspectionMode;
        }

        /// <summary>
        /// Rows appear only once the asynchronous load in LoadData calls back, so AllCoverages can
        /// be empty right after this returns.
        /// </summary>
        public override void Initialized()
        {
            MoreLessCoveragesCommand = new RelayCommand(OnMoreLessCoverages);
            LoadData();
        }

        private EstData ED
        {
            get { return _model.ED; }
        }

        /// <summary>
        /// Created on first read, so the getter never returns null.
        /// </summary>
        public ObservableCollection<FloodCoverageRow> AllCoverages
        {
            get
            {
                if (_model.AllCoverages == null)
                {
                    _model.AllCoverages = new ObservableCollection<FloodCoverageRow>();
                }
                return _model.AllCoverages;
            }
            set { _model.AllCoverages = value; }
        }

        private FloodCoverageDefaultsDoc DefaultCoverages
        {
            get { return _model.DefaultCoverages; }
            set { _model.DefaultCoverages = value; }
        }
        
        public bool IsReadOnly
        {
            get { return _model.IsReadOnly; }
            // Pushes the new value to each existing row; rows added later take it from the model
            // in AddCoverageRow.
            set
            {
                _model.IsReadOnly = value;
                if (AllCoverages != null)
                {
                    foreach (var floodCoverage in AllCoverages)
                    {
                        floodCoverage.IsReadyOnly = _model.IsReadOnly;
                    }
                }
            }
        }

        public string MoreLessCoveragesText
        {
            get { return _showingAllCoverages ? RS.LESS_COVERAGES : RS.MORE_COVERAGES; }
        }

        private void LoadData()
        {
            ED.Xm8State.CoreTables.GlobalData.GetAsync(GlobalDataType.FloodCoverages, bytes =>
            {
                // DefaultCoverages is replaced even when no bytes arrive or they fail to load, in
                // which case it is left without cloned data and rows are still built.
                var xactDoc = new XactDoc();
                DefaultCoverages = new FloodCoverageDefaultsDoc();
                if (bytes != null && xactDoc.Load(bytes, true))
                {
                    DefaultCoverages.CloneReferenceFrom(xactDoc);
                }
                BuildAllCoverages(false);
            });
        }

        private void BuildAllCoverages(bool showAll)
        {
            // Handlers come off before Clear so discarded rows no longer call
            // RefreshPercentOfPolicyLimits.
            DetachFloodCoverageRowActions();
            AllCoverages.Clear();
            SuppressChanges(true);
            CoverageDoc coverageDoc;
            if (_model.Coverages.GetFirst(false, out coverageDoc))
            {
                do
                {
                    if (showAll || ShowCoverageByDefault(coverageDoc.ID))
                    {
                        if (IsNotCombinedCoverageOrNotAlreadyAdded(coverageDoc))
                        {
                            // Rows are created with suppression on; it stays on until every row is
                            // in the list.
                            AddCoverageRow(coverageDoc, true);
                        }
                    }
                } while (_model.Coverages.GetNext(false, ref coverageDoc));
            }
            // Releases suppression on every row added above, only after the whole list is built.
            SuppressChanges(false);
        }

        private bool ShowCoverageByDefault(int id)
        {
            // A coverage shows by default only if it has a defaults entry with at least one of
            // policy limit, deductible or reserve editable; all three read-only hides it, as does
            // no entry at all.
            FloodCoveragesDoc floodCoverages = DefaultCoverages.FloodCoverages;
            FloodCoverageDoc floodDoc;
            if (floodCoverages.GetByID(id, out floodDoc))
            {
                if (!floodDoc.PolicyLimitReadOnly || !floodDoc.DeductibleReadOnly || !floodDoc.ReserveReadOnly)
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsNotCombinedCoverageOrNotAlreadyAdded(CoverageDoc coverageDoc)
        {
            // Keeps one row per combined coverage: a positive CombinedCoverageRefID is skipped
            // when a row with that CombinedCoverageID already exists, so the first one met in the
            // model's order stands for the group; zero or negative IDs are always kept.
            if (coverageDoc.CombinedCoverageRefID > 0)
            {
                foreach (FloodCoverageRow floodCoverage in AllCoverages)
                {
                    if(floodCoverage.CombinedCoverageID == coverageDoc.CombinedCoverageRefID)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private void AddCoverageRow(CoverageDoc coverageDoc, bool suppressChanges)
        {
            // A null coverage becomes a blank one and a missing defaults entry a blank
            // FloodCoverageDoc; only the combined coverage may be null, when ED has no match.
            if (coverageDoc == null) coverageDoc = new CoverageDoc();
            FloodCoverageDoc floodCoverageDoc;
            if (!DefaultCoverages.FloodCoverages.GetByID(coverageDoc.ID, out floodCoverageDoc))
            {
                floodCoverageDoc = new FloodCoverageDoc();
            }

            CombinedCoverageDoc combinedCoverageDoc;
            if (!ED.Get(coverageDoc.CombinedCoverageRefID, out combinedCoverageDoc))
            {
                combinedCoverageDoc = null;
            }

            var newLine = new FloodCoverageRow(coverageDoc, floodCoverageDoc, combinedCoverageDoc, ED, _isInspectionMode, _model.IsReadOnly, suppressChanges);
            newLine.UpdatePercentOfPolicyLimits += RefreshPercentOfPolicyLimits;
            AllCoverages.Add(newLine);
        }

        private void SuppressChanges(bool suppressChanges)
        {
            foreach (FloodCoverageRow coverage in AllCoverages)
            {
                if (coverage != null)
                {
                    coverage.SuppressChanges = suppressChanges;
                }
            }
        }

        private void OnMoreLessCoverages()
        {
            if (_showingAllCoverages)
            {
                _showingAllCoverages = false;
            }
            else
            {
                _showingAllCoverages = true;
            }

            // The text notification goes out before the list is rebuilt for the new mode.
            OnChange(() => MoreLessCoveragesText);
            BuildAllCoverages(_showingAllCoverages);
        }

        private void RefreshPercentOfPolicyLimits(int id)
        {
            // Called with the ID of a row that changed; for example, an id of 5 refreshes each row
            // whose PolicyLimitPercentOfRefID is 5.
            foreach (FloodCoverageRow coverage in AllCoverages)
            {
                if (coverage.Coverage.PolicyLimitPercentOfRefID == id)
                {
                    coverage.RefreshPolicyLimit();
                }
            }
        }

        public void CleanUpPresenter()
        {
            DetachFloodCoverageRowActions();
        }

        public void DetachFloodCoverageRowActions()
        {
            foreach (FloodCoverageRow coverage in AllCoverages)
            {
                coverage.UpdatePercentOfPolicyLimits -= RefreshPercentOfPolicyLimits;
            }
        }

        public bool SaveData()
        {
            // Reports success without writing anything.
            return true;
        }

        public bool ReloadData()
        {
            // Refreshes the model from ED, then raises change notifications with an empty property
            // name on each row and on the presenter; rows are not rebuilt.
            _model.Refresh(ED);
            if (AllCoverages != null)
            {
                foreach (FloodCoverageRow coverage in AllCoverages)
                {
                    coverage.OnChange(string.Empty);
                }
            }
            OnChange(string.Empty);
            return true;
        }
    }
}
