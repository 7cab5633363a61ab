/*
 * Lets a dialog presenter edit the sublimits and additional coverages attached to one main
 * coverage of an estimate, and save or apply them as named sublimit macros. Load methods copy
 * coverage documents into the working lists SubLimitList and AddlCoverageList and build one row
 * presenter per document. Row add, update and remove calls keep those lists and the two row
 * collections in step. Macros are listed from the macro table, filtered by profile code, coverage
 * and policy kind, and running one replaces the current sublimits after up to two yes/no
 * confirmations. ValidateData checks the working lists in a fixed order before derived classes
 * save.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Windows.Input;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.CovLoss.Model;

namespace Ixrerio.MP.CovLoss.Presenter
{
    public abstract class CovOptionsControlPresenterBase : PresenterDialog<CovOptionsControlModel>
    {
        /// <summary>
        /// Builds and matches the macro type key "profile:coverage:kind" and the code prefix for
        /// macros, using values read once from the model at construction.
        /// </summary>
        private class SublimitMacroType
        {
            #region constant and readonly data
            private const char Seperator     = ':';
            private const string Commercial  = "C";
            private const string HomeOwner   = "H";
            private readonly string _profileCode;
            private readonly string _coverage;
            private readonly string _estimateType;
            private readonly bool _isCommercial;
            #endregion
            #region constructors
            /// <summary>
            /// Reads the estimate's profile code, the coverage type name of the model's coverage
            /// and whether the policy is commercial; the kind letter is "C" for commercial and "H"
            /// otherwise.
            /// </summary>
            public SublimitMacroType([NotNull] CovOptionsControlModel model)
            {
                _profileCode = model.EstimateData.Info.ProfileCode;
                _coverage = model.EstimateData.GetCoverageTypeFromID(model.CoverageID).ToString();
                _isCommercial = model.EstimateData.Adm.CoverageLossInfo.IsCommercialTypePolicy;
                _estimateType = _isCommercial ? Commercial : HomeOwner;
            }
            #endregion
            #region public properties
            /// <summary>
            /// Joins the three parts with ':', so profile "P1", coverage "Building" and a homeowner
            /// policy give "P1:Building:H"; ShouldUseMacroItem later splits this same shape.
            /// </summary>
            public string Type
            {
                get { return _profileCode + Seperator + _coverage + Seperator + _estimateType; }
            }
            #endregion
            #region public methods
            /// <summary>
            /// Uses only the first letter of the coverage name, so the same example with name
            /// "Roof" gives "P1BH:Roof"; an empty coverage string would throw here.
            /// </summary>
            public string CreateName(string name)
            {
                return _profileCode + _coverage[0] + _estimateType + Seperator + name;
            }
            /// <summary>
            /// Accepts an item only when its Type has at least three ':'-separated parts and the
            /// first three equal this estimate's profile code, coverage name and kind letter; parts
            /// after the third are ignored, and null items or empty types are rejected.
            /// </summary>
            public bool ShouldUseMacroItem(MacroSelectionItem item)
            {
                if (item == null || string.IsNullOrEmpty(item.Type)) { return false; }

                var parts = item.Type.Split(new[]{Seperator});
                if (parts.Length < 3) { return false; }

                var isCorrectEstimateType = _isCommercial ? (parts[2] == Commercial) : (parts[2] == HomeOwner);
                if (parts[0] == _profileCode && parts[1] == _coverage && isCorrectEstimateType) { return true; }
                return false;
            }
            #endregion
        }
        /// <summary>
        /// Request a screen point for a new sublimit, starting at the indexed
        /// item.  Initial delegate should launch a dialog prompting the user
        /// to correct a item point overflow if any.
        /// 
        /// (self, cov, item, whenDone) 
        /// delegate action of EstData, id of coverage which uses the items, 
        /// sample item id to use, delegate done(x, y) point to item
        /// </summary>
        public Action<EstData, int, int, Action<int,int>> ChooseNewSublimitForItems;
        /// <summary>
        /// Called by the smart list command with the lazily built smart list presenter so the view
        /// can show it.
        /// </summary>
        public Action<MacroSmartlistPresenter> ControlShowMacroSL;
        /// <summary>
        /// Receives the text passed to ShowMessage; when nothing is attached, messages are dropped.
        /// </summary>
        public Action<string> EventShowMessage;
        /// <summary>
        /// Run after a macro's sublimits have been loaded into the lists.
        /// </summary>
        public Action AfterMacroRun;
        /// <summary>
        /// Run after OnAddClicked appends a new row, before NotifyUIExchange.
        /// </summary>
        public Action AfterItemAdded;
        // Macro smart list
        private MacroSmartlistModel _macroSmartlistModel;
        /// <summary>
        /// Built on first use of the smart list command and kept until its window closes, so
        /// repeated commands reuse one window's state.
        /// </summary>
        private MacroSmartlistPresenter _macroSmartlistPresenter;
        // Macro Names
        private readonly SublimitMacroType _sublimitMacroType;
        /// <summary>
        /// Filtered copy of the profile lists for this coverage's sublimit list type; RunMacro adds
        /// any macro sublimit feature not yet present in it.
        /// </summary>
        private readonly IProfileLists _sublimitListTable;
        private readonly ProfileListType _profileListType;
        private string _selectedMacro;
        /// <summary>
        /// Holds the selection before the last change so a declined replace-all warning can restore
        /// it.
        /// </summary>
        private string _undoSelectedMacro = "";
        /// <summary>
        /// This is a list of the names of sublimit macros
        /// for the user to select
        /// </summary>
        private BatchObservableCollection<string> _sublimitMacros;
        private string _macroName;
        private string _macroCode;
        
        /// <summary>
        /// The base constructor stores the model first, which EstimateData and CoverageID read here
        /// to pick the sublimit list type and filter the profile lists.
        /// </summary>
        protected CovOptionsControlPresenterBase([NotNull] CovOptionsControlModel model)
            : base(model)
        {
            MacroSmartlistCommand = new RelayCommand(OnMacroSmartlistCommand);
            _sublimitMacroType = new SublimitMacroType(model);
            _profileListType = EstimateData.GetSubLimitProfileListType(CoverageID);
            _sublimitListTable = EstimateData.Xm8Tables.Core.ProfileLists.ConstructFilteredCopy(_profileListType);
        }
        public override void Initialized() {}
        #region public abstract methods
        public abstract void LoadData();
        public abstract void OnRemoveClicked(CovOptionItemPresenter covOptionItemPresenter);
        public abstract void SaveData([NotNull] Action<bool> onComplete);
        public abstract void NotifyUIExchange();
        #endregion
        #region public properties
        [NotNull] public List<SubLimitDoc> SubLimitList { get { return _model.SubLimitList; } set { _model.SubLimitList = value; } }
        [NotNull] public List<CoverageDoc> AddlCoverageList { get { return _model.AddlCoverageList; } set { _model.AddlCoverageList = value; } }
        public int CoverageID { get { return _model.CoverageID; } set { _model.CoverageID = value; } }
        [NotNull] public EstData EstimateData { get { return _model.EstimateData; } }
        public bool AdditionalCoveragesAreAvailable { get { return _model.AdditionalCoveragesAreAvailable; } set { _model.AdditionalCoveragesAreAvailable = value; } }
        /// <summary>
        /// Sublimit next available ID, one past the largest ID in use.
        /// </summary>
        public int NextAvailSubLimitID
        {
            get
            {
                var nextAvail = 0;
                foreach (var sublimit in SubLimitList)
                {
                    var id = sublimit.ID;
                    if (id > nextAvail) { nextAvail = id; }
                }
                return nextAvail + 1;
            }
        }
        /// <summary>
        /// AddlCoverages nextAvailableID includes secret store of maximum ever, no gaps will result if some IDs get used outside container Add methods.
        /// </summary>
        public int NextAvailAddlCovID
        {
            get
            {
                var nextAvail = EstimateData.Adm.CoverageLossInfo.Coverages.NextAvailableID - 1;
                foreach (var additionalCoverage in AddlCoverageList)
                {
                    var id = additionalCoverage.ID;
                    if (id > nextAvail) { nextAvail = id; }
                }
                return nextAvail + 1;
            }
        }
        [NotNull] public ObservableCollection<CovOptionItemPresenter> AddlOptionsItems { get { return _model.AddlOptionsItems; } set   {_model.AddlOptionsItems = value;   OnChange(() => AddlOptionsItems); } }
        [NotNull] public ObservableCollection<CovOptionItemPresenter> SublimitOptionsItems { get { return _model.SublimitOptionsItems; } set { _model.SublimitOptionsItems = value; OnChange(() => SublimitOptionsItems); } }
        /// <summary>
        /// A changed value first saves the old one for undo, then starts the replace flow in
        /// OnMacroSelected before raising the change notice; setting the same value does nothing.
        /// </summary>
        [NotNull]
        public string SelectedMacro
        {
            get { return _selectedMacro; }
            set
            {
                if (_selectedMacro != value)
                {
                    _undoSelectedMacro = _selectedMacro;
                    _selectedMacro = value;
                    OnMacroSelected(value);
                    OnChange(() => SelectedMacro);
                }
            }
        }
        [NotNull]
        public BatchObservableCollection<string> SublimitMacros
        {
            get { return _sublimitMacros; }
            set { _sublimitMacros = value; OnChange(() => SublimitMacros); }
        }
        /// <summary>
        /// MacroSelectionItems set in LoadMacrosAsync
        /// </summary>
        [NotNull]
        private List<MacroSelectionItem> SublimitMacroItems { get; set; }
        /// <summary>
        /// Macro deal flag to affect method behaviors.
        /// </summary>
        public bool IsMacroMode { get; set; }
        /// <summary>
        /// Flag used to determine if in add or edit mode
        /// </summary>
        public bool IsAddEditMode { get; set;}
        /// <summary>
        /// IsMacrosEnabled control element on the view.
        /// </summary>
        public bool IsMacrosEnabled
        {
            // False when there is no estimate or the estimate is read-only.
            get { return EstimateData != null && !EstimateData.IsReadOnlyStatus(); }
        }
        /// <summary>
        /// macro name
        /// </summary>
        [CanBeNull]
        public string OriginalMacroName
        {
            set
            {
                MacroName = value;
                OriginalMacroCode = MacroCode;
            }
        }
        /// <summary>
        /// macro code.
        /// </summary>
        [CanBeNull]
        public string MacroCode
        {
            get { return _macroCode; }
            set { _macroCode = GetMacroCodeFromName(value); }
        }
        [CanBeNull]
        protected string OriginalMacroCode { get; set; }
        /// <summary>
        /// Macro name provided by the user to save.
        /// </summary>
        [CanBeNull]
        public string MacroName
        {
            get { return _macroName; }
            // Null is ignored and leaves the old name; a name over 60 characters is cut to its
            // first 59, and the result also drives MacroCode.
            set
            {
                const int maxLength = 60;
                if (value == null) { return; }

                var name = value;
                if (name.Length > maxLength)
                {
                    name = name.Substring(0, maxLength - 1);
                }
                _macroName = name;
                MacroCode = _macroName;
            }
        }
        #endregion
        #region public methods
        /// <summary>
        /// Show a info message about duplicates, maximum sublimits or whatever.
        /// According to preference will one of dialog message, MessageBox.
        /// </summary>
        /// <param name="msg">Message to pop.</param>
        public void ShowMessage([NotNull] string msg)
        {
            if (EventShowMessage!=null) EventShowMessage(msg);
        }
        /// <summary>
        /// command to open the MacroSmartList
        /// </summary>
        [NotNull]
        public ICommand MacroSmartlistCommand { get; set; }
        #endregion
        #region utility methods

        /// <summary>
        /// Does nothing outside macro mode or when no view handler is attached; the handler is read
        /// into a local once before the null check and call.
        /// </summary>
        private void OnMacroSmartlistCommand()
        {
            if (IsMacroMode)
            {
                var controlShowMacroSL = ControlShowMacroSL;

                if (controlShowMacroSL != null)
                {
                    // Seeds the smart list model with the current SublimitMacroItems; the smart
                    // list's RunMacro sets SelectedMacro, so a choice there goes through the same
                    // confirmations as the combo box.
                    if (_macroSmartlistPresenter == null)
                    {
                        _macroSmartlistModel = new MacroSmartlistModel(this.EstimateData);
                        _macroSmartlistModel.Init(SublimitMacroItems);

                        _macroSmartlistPresenter = new MacroSmartlistPresenter(this, _macroSmartlistModel, this.EstimateData, this.CoverageID);
                        _macroSmartlistPresenter.RunMacro += macro => { SelectedMacro = macro; };
                        _macroSmartlistPresenter.WindowClosedEvent += MacroSmartlistPresenterOnWindowClosedEvent;
                    }

                    controlShowMacroSL(_macroSmartlistPresenter);
                }
            }
        }

        /// <summary>
        /// Dropping both references makes the next command build a fresh model from the macro items
        /// current at that time.
        /// </summary>
        private void MacroSmartlistPresenterOnWindowClosedEvent([NotNull] MacroSmartlistModel model)
        {
            _macroSmartlistModel = null;
            _macroSmartlistPresenter = null;
        }

        /// <summary>
        /// Takes the macro's display name; an empty or null selection is ignored.
        /// </summary>
        private void OnMacroSelected([CanBeNull] string macro)
        {
            if (string.IsNullOrEmpty(macro))
            {
                return;
            }
            // Only the first entry is checked: existing sublimits count as present when that entry
            // has a non-empty feature.
            var mainCoveragesHasSublimits = SubLimitList != null && SubLimitList.Count >= 1 && SubLimitList[0].Feature.Length != 0;
            if (!mainCoveragesHasSublimits)
            {
                CheckPaymentTracker(macro);
                return;
            }

            // On Yes the flow continues; on No the previous selection is restored directly into
            // the field and a change notice is raised, which skips the setter's logic.
            AskYesNoQuestion(RS.SUBLIMIT_MACRO_REPLACE_ALL_WARNING, result =>
            {
                if (result)
                {
                    CheckPaymentTracker(macro);
                }
                else
                {
                    _selectedMacro = _undoSelectedMacro;
                    OnChange(() => SelectedMacro);
                }
            });
        }

        /// <summary>
        /// When the estimate has at least one payment, the user must agree to delete all payments
        /// before the macro runs; declining returns without running it.
        /// </summary>
        private void CheckPaymentTracker([CanBeNull] string macro)
        {
            PTPaymentDoc paymentDoc;
            if (EstimateData.PaymentTracker.Payments.GetFirst(out paymentDoc))
            {
                AskYesNoQuestion(RS.SUBLIMIT_DEL_PT_WARNING, yesNoAnswer =>
                {
                    if (!yesNoAnswer)
                    {
                        return;
                    }

                    EstimateData.PaymentTracker.Payments.RemoveAll();
                    RunMacro(macro);
                });
            }
            else
            {
                RunMacro(macro);
            }
        }

        /// <summary>
        /// Loads the macro by the code derived from its display name, fetching its bytes
        /// asynchronously; missing bytes or a failed load end the run with no change.
        /// </summary>
        private void RunMacro([CanBeNull] string macro)
        {
            if (string.IsNullOrEmpty(macro)) { return; }

            var macroName = GetMacroCodeFromName(macro);
            EstimateData.Xm8Tables.Macro.GetAsync(macroName, bytes =>
            {
                if (bytes == null) { return; }

                var macroDoc = new MacroSublimitDoc();
                if (!macroDoc.Load(bytes, true)) { return; }
                // Before the sublimits are replaced, any item using one of the current sublimit
                // IDs on this coverage is reassigned to sub-coverage 0 of the same coverage.
                foreach (CovOptionItemPresenter itemPresenter in SublimitOptionsItems)
                {
                    if (EstimateData.SubCoverageInUseByItems(CoverageID, itemPresenter.ID))
                    {
                        EstimateData.ReassignCoverageAndSubCoverage(CoverageID, CoverageID, itemPresenter.ID, 0);
                    }
                }
                var subLimits = macroDoc.Coverage.SubLimits;
                var sublimitsEnumerator = subLimits.GetEnumerator();
                // Walks the macro's sublimits one at a time: each step calls completer.Continue
                // only after the async exists check, and the add when needed, has finished, so
                // table updates never overlap.
                AsyncTask.Begin().While(sublimitsEnumerator.MoveNext, completer =>
                    {
                        SubLimitDoc subDoc = sublimitsEnumerator.Current as SubLimitDoc;
                        if (subDoc != null)
                        {
                            _sublimitListTable.ItemExistsAsync(subDoc.Feature, _profileListType, exists =>
                            {
                                if (!exists)
                                {
                                    _sublimitListTable.AddItemAsync(subDoc.Feature, ProfileListTypes.EnumToString(_profileListType), _sublimitListTable.Type, wasAdded => completer.Continue());
                                }
                                else
                                {
                                    completer.Continue();
                                }
                            });
                        }
                        else
                        {
                            completer.Continue();
                        }
                    }).Next(completer =>
                    {
                        LoadSublimits(macroDoc.Coverage);
                        SysAction.RunAction(AfterMacroRun);
                    }).Start();
            });
        }

        [CanBeNull]
        private string GetMacroCodeFromName([CanBeNull] string name)
        {
            const int maxLength = 30;
            if (string.IsNullOrEmpty(name)) { return name; }

            name = _sublimitMacroType.CreateName(name);

            name = name.Replace(" ", "");
            if (name.Length > maxLength)
            {
                name = name.Substring(0, maxLength - 1);
            }
            return name.ToUpper();
        }
        #endregion
        #region least concerned with yet.
        /// <summary>
        /// Updates SublimitMacros and SublimitMacroItems
        /// </summary>
        public void LoadMacrosAsync([CanBeNull] Action onComplete)
        {
            EstimateData.Xm8Tables.Macro.GetSelectionItemsAsync(LabelFilters.Sublimit, items =>
            {
                var sublimitMacroItems = new List<MacroSelectionItem>();
                foreach (var item in items)
                {
                    if (_sublimitMacroType.ShouldUseMacroItem(item))
                    {
                        sublimitMacroItems.Add(item);
                    }
                }

                // An existing list is cleared and refilled in place rather than replaced.
                if (SublimitMacroItems == null) { SublimitMacroItems = new List<MacroSelectionItem>(sublimitMacroItems); }
                else
                {
                    SublimitMacroItems.Clear();
                    SublimitMacroItems.AddRange(sublimitMacroItems);
                }

                // An existing collection has notifications suppressed while it is cleared and
                // refilled, and they are turned back on after the last name is added.
                if (SublimitMacros == null) { SublimitMacros = new BatchObservableCollection<string>(); }
                else
                {
                    SublimitMacros.SuppressNotifications();
                    SublimitMacros.Clear();
                }

                foreach (var item in sublimitMacroItems)
                {
                    SublimitMacros.Add(item.Desc);
                }
                SublimitMacros.StopSuppressingNotifications();
                OnChange(SelectedMacro);
                // onComplete runs after the lists are updated; a null callback is passed to
                // RunAction as given.
                SysAction.RunAction(onComplete);
            });
        }
        /// <summary>
        /// Actual sublimits are stored in _model.EstimateData.
        /// EstDoc comparison vs Estimate data is very deep, do not compare.
        /// </summary>
        protected void LoadSublimits([CanBeNull] CoverageDoc covDoc)
        {
            SubLimitList.Clear();
            SublimitOptionsItems.Clear();
            CovOptionItemPresenter lastItemPresenter = null;
            if (covDoc != null)
            {
                var covSLDoc = covDoc.SubLimits;
                SubLimitDoc subLimit;
                covSLDoc.GetFirst(out subLimit);
                while (subLimit != null)
                {
                    var subLimitDoc = new SubLimitDoc(subLimit);
                    SubLimitList.Add(subLimitDoc);
                    lastItemPresenter = new CovOptionItemPresenter(this, this.EstimateData, this.CoverageID, subLimitDoc);
                    SublimitOptionsItems.Add(lastItemPresenter);
                    if (!covSLDoc.GetNext(ref subLimit)) { break; }
                }
            }
            if (lastItemPresenter != null)
            {
                lastItemPresenter.AddLinkVisible = true;
            }
            // When covDoc is null or has no sublimits, one empty sublimit with the next free ID is
            // added so the view always has a row to edit.
            if (SublimitOptionsItems.Count <= 0)
            {
                AddDocToOptionsItems(this.AddSubLimitDoc());
            }
        }
        /// <summary>
        /// Load the options
        /// </summary>
        protected void LoadAdditionalCoverages([CanBeNull] CoveragesDoc covs)
        {
            AddlCoverageList.Clear();
            AddlOptionsItems = new ObservableCollection<CovOptionItemPresenter>();
            CovOptionItemPresenter lastItemPresenter = null;
            if (covs != null)
            {
                CoverageDoc addlCoverage;
                covs.GetFirstAdditionalCoverage(this.CoverageID, out addlCoverage);
                // Stops at the first coverage that is not an additional coverage, or when the
                // container has no next one for this coverage.
                while (addlCoverage != null && addlCoverage.IsAdditionalCoverage)
                {
                    var addCovDoc = new CoverageDoc(addlCoverage);
                    AddlCoverageList.Add(addCovDoc);
                    lastItemPresenter = new CovOptionItemPresenter(this, EstimateData, CoverageID, addCovDoc);
                    AddlOptionsItems.Add(lastItemPresenter);
                    if (!covs.GetNextAdditionalCoverage(CoverageID, ref addlCoverage)) {break;}
                }
            }
            if (lastItemPresenter != null)
            {
                lastItemPresenter.AddLinkVisible = true;
            }
            if (AddlOptionsItems.Count <= 0)
            {
                AddDocToOptionsItems(AddAddlCovDoc());
            }
        }
        /// <summary>
        /// Add a doc to the lists one of them or the others.
        /// </summary>
        public void AddDocToOptionsItems([CanBeNull] XactDoc docToAdd)
        {
            if (docToAdd != null)
            {
                if (docToAdd is SubLimitDoc)
                {
                    var subLimitPresenter = new CovOptionItemPresenter(this, EstimateData, CoverageID, docToAdd as SubLimitDoc);
                    subLimitPresenter.AddLinkVisible = true;
                    SublimitOptionsItems.Add(subLimitPresenter);
                }
                else
                {
                    var addCovPresenter = new CovOptionItemPresenter(this, EstimateData, CoverageID, docToAdd as CoverageDoc);
                    addCovPresenter.AddLinkVisible = true;
                    AddlOptionsItems.Add(addCovPresenter);
                }
            }
        }
        /// <summary>
        /// Removes the first working-list entry matching the name unless it is the only one, so at
        /// least one entry stays; additional coverages are only touched when they are available.
        /// Returns true in every case.
        /// </summary>
        public bool RemoveCovOptionItem([NotNull] CovOptionItemType type, [CanBeNull] string name)
        {
            if (type == CovOptionItemType.SubLimit)
            {
                if (SubLimitList.Count > 1)//leave at least one available
                {
                    foreach (var subLimitDoc in SubLimitList)
                    {
                        var subLimitKey = name;
                        // The sublimit's stored feature is compared against the display name
                        // turned back into its stored form.
                        subLimitKey = EstimateData.Translator.CoverageDescFromDisplay(subLimitKey);    // Reverse lookup, from display to db typically english
                        if (subLimitDoc.Feature == subLimitKey)
                        {
                            SubLimitList.Remove(subLimitDoc);
                            break;
                        }
                    }
                }
            }
            else if (type == CovOptionItemType.AdditionalCoverage)
            {
                if (AdditionalCoveragesAreAvailable)
                {
                    if (AddlCoverageList.Count > 1) //leave at least one available
                    {
                        foreach (var coverageDoc in AddlCoverageList)
                        {
                            // Additional coverages are matched on the name as passed, with no
                            // translation.
                            if (coverageDoc.Name == name)
                            {
                                AddlCoverageList.Remove(coverageDoc);
                                break;
                            }
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Tasks other than model value update, side effects, sublimits and additional coverages only.
        /// </summary>
        public void OnAddClicked([NotNull] CovOptionItemPresenter covOptionItemPresenter)
        {
            switch (covOptionItemPresenter.CovOptItemType)
            {
                case CovOptionItemType.SubLimit:
                    var subDoc = AddSubLimitDoc();
                    AddDocToOptionsItems(subDoc);
                    SublimitOptionsItems[SublimitOptionsItems.Count - 2].AddLinkVisible = false;
                    SublimitOptionsItems[SublimitOptionsItems.Count - 1].AddLinkVisible = true;
                    break;
                case CovOptionItemType.AdditionalCoverage:
                    var addlCovDoc = AddAddlCovDoc();
                    AddDocToOptionsItems(addlCovDoc);
                    AddlOptionsItems[AddlOptionsItems.Count - 2].AddLinkVisible = false;
                    AddlOptionsItems[AddlOptionsItems.Count - 1].AddLinkVisible = true;
                    break;
            }
            SysAction.RunAction(AfterItemAdded);
            NotifyUIExchange();

        }
        /// <summary>
        /// Add an empty sublimit doc to the end of the available sublimit docs.
        /// </summary>
        [NotNull]
        public SubLimitDoc AddSubLimitDoc(int id)
        {
            var sublimit = new SubLimitDoc {ID = id};
            SubLimitList.Add(sublimit);
            return sublimit;
        }
        /// <summary>
        /// Add an empty sublimit doc to the end of the available sublimit docs.
        /// </summary>
        [NotNull]
        public SubLimitDoc AddSubLimitDoc()
        {
            var sublimit = new SubLimitDoc { ID = NextAvailSubLimitID };
            SubLimitList.Add(sublimit);
            return sublimit;
        }
        /// <summary>
        /// Add an empty AddlCoverageDoc doc to the end of the available AddlCoverageDocs.
        /// </summary>
        [NotNull]
        public CoverageDoc AddAddlCovDoc(int id)
        {
            var addlCov = new CoverageDoc
            {
                ID = id,
                AssociatedCoverageID = CoverageID,
                Type = GetBaseType(CoverageID)
            };
            if (EstimateData != null)
            {
                addlCov.AdditionalCoverageSubjectToPrimaryCoverageLimit = EstimateData.Xm8State.ProfileLastUsed.AdditionalCoverageSubjectToPrimaryCoverageLimit;
            }
            AddlCoverageList.Add(addlCov);
            return addlCov;
        }
        /// <summary>
        /// Add an empty AddlCoverageDoc doc to the end of the available AddlCoverageDocs.
        /// </summary>
        [NotNull]
        public CoverageDoc AddAddlCovDoc()
        {
            var addlCov = new CoverageDoc
            {
                ID = NextAvailAddlCovID,
                AssociatedCoverageID = CoverageID,
                Type = GetBaseType(CoverageID)
            };

            if (EstimateData != null)
            {
                addlCov.AdditionalCoverageSubjectToPrimaryCoverageLimit = EstimateData.Xm8State.ProfileLastUsed.AdditionalCoverageSubjectToPrimaryCoverageLimit;
            }

            AddlCoverageList.Add(addlCov);
            return addlCov;
        }
        /// <summary>
        /// Returns the main coverage's base type when the estimate has that coverage and
        /// CovBaseType.None otherwise.
        /// </summary>
        [NotNull]
        private CovBaseType GetBaseType(int coverageID)
        {
            CoverageDoc coverageDoc;
            return EstimateData.Get(coverageID, out coverageDoc) ? coverageDoc.Type : CovBaseType.None;
        }
        /// <summary>
        /// Update the underlying docset with latest data from
        /// the form or other source.
        /// </summary>
        public bool UpdateCovOptionItem([NotNull] CovOptionItemPresenter itemPresenter)
        {
            switch (itemPresenter.CovOptItemType)
            {
                case CovOptionItemType.SubLimit:
                    if (SubLimitList.Count == 0 && !string.IsNullOrEmpty(itemPresenter.Feature))
                    {
                        AddSubLimitDoc(itemPresenter.ID);
                    }
                    foreach (var subLimitDoc in SubLimitList)
                    {
                        if (subLimitDoc.ID == itemPresenter.ID)
                        {
                            var subLimit = itemPresenter.Feature;
                            // Display names are turned back into stored form before being written,
                            // so the documents hold the untranslated feature.
                            subLimit = EstimateData.Translator.CoverageDescFromDisplay(subLimit);    // Reverse lookup, from display to db typically english
                            subLimitDoc.SingleAmount = itemPresenter.Single;
                            subLimitDoc.AggregateAmount = itemPresenter.AggAmt;
                            subLimitDoc.Feature = subLimit;
                            itemPresenter.FillCovTypesComboBox();
                            break;
                        }
                    }
                    break;
                case CovOptionItemType.AdditionalCoverage:
                    if (AdditionalCoveragesAreAvailable)
                    {
                        if (AddlCoverageList.Count == 0 && !string.IsNullOrEmpty(itemPresenter.Feature))
                        {
                            AddAddlCovDoc(itemPresenter.ID);
                        }
                        foreach (var coverageDoc in AddlCoverageList)
                        {
                            if (coverageDoc.ID == itemPresenter.ID)
                            {
                                coverageDoc.AdditionalCoverageSingleItemLimit = itemPresenter.Single;
                                coverageDoc.PolicyLimit = itemPresenter.AggAmt;
                                coverageDoc.AdditionalCoverageType = itemPresenter.AdditionalCoverageType;
                                coverageDoc.Name = EstimateData.Translator.CoverageDescFromDisplay(itemPresenter.Feature);
                                // The row's additional-amount flag is stored inverted as the
                                // subject-to-primary-limit flag.
                                coverageDoc.AdditionalCoverageSubjectToPrimaryCoverageLimit = !itemPresenter.IsAdditionalAmountOfInsurance;
                                itemPresenter.FillCovTypesComboBox();
                                break;
                            }
                        }
                    }
                    break;
            }
            return true;
        }
        [CanBeNull]
        protected MacroSublimitDoc CreateMacro()
        {
            var macroDoc = new MacroSublimitDoc
                {
                    Code = MacroCode,
                    Desc = MacroName,
                    Category = "Sublimit",
                    CatSublimit = true,
                    Type = _sublimitMacroType.Type
                };
            var macroSubDoc = macroDoc.Coverage.SubLimits;
            SubLimitDoc macroSublimitDoc = null;
            foreach (var sublimit in SubLimitList)
            {
                // A sublimit whose ID is already in the macro is skipped, so for duplicate IDs the
                // first one in the list wins.
                if (sublimit.Feature.Length != 0 && !macroSubDoc.GetByID(sublimit.ID, out macroSublimitDoc))
                {
                    var macrosub = new SubLimitDoc(sublimit);
                    macroSubDoc.Add(macrosub);
                }
            }
            var macroAddCovDoc = macroDoc.AdditionalCoverages;
            foreach (var sublimit in AddlCoverageList)
            {
                if (sublimit.Name.Length != 0)
                {
                    var macroCovDoc = new CoverageDoc(sublimit);
                    macroAddCovDoc.AddCoverage(null, macroCovDoc, macroCovDoc.ID);
                }
            }

            return macroDoc;
        }
        protected void OnAddEditRemoveClicked([NotNull] CovOptionItemPresenter covOptionItemPresenter)
        {
            switch (covOptionItemPresenter.CovOptItemType)
            {
                case CovOptionItemType.SubLimit:
                    RemoveItem(covOptionItemPresenter, SublimitOptionsItems);
                    break;
                case CovOptionItemType.AdditionalCoverage:
                    RemoveItem(covOptionItemPresenter, AddlOptionsItems);
                    break;
            }
            covOptionItemPresenter.FillCovTypesComboBox();
        }
        /// <summary>
        /// On removal the row's feature is cleared; the only row is kept but cleared of input,
        /// otherwise the row is removed, and the last remaining row then shows the add link.
        /// </summary>
        protected void RemoveItem([NotNull] CovOptionItemPresenter covOptionItemPresenter, [NotNull] ObservableCollection<CovOptionItemPresenter> collection)
        {
            if (RemoveCovOptionItem(covOptionItemPresenter.CovOptItemType, covOptionItemPresenter.FeatureUntranslated))
            {
                var itemCount = collection.Count;
                covOptionItemPresenter.Feature = string.Empty;
                if (itemCount == 1)
                {
                    covOptionItemPresenter.ClearUserInputInformation();
                }
                else
                {
                    collection.Remove(covOptionItemPresenter);
                }
                collection[collection.Count - 1].AddLinkVisible = true;
            }
        }
        /// <summary>
        /// Runs five checks in order: duplicate sublimits, duplicate additional coverages, sublimit
        /// single above aggregate, additional coverage single above policy limit, then an upgrade
        /// coverage under a factored main coverage. The first failing check shows its message and
        /// completes with false; only when all pass does onComplete get true.
        /// </summary>
        public virtual void ValidateData([NotNull] Action<bool> onComplete)
        {
            var duplicates = SubLimitDuplicateCheck();
            if (duplicates.Length != 0)
            {
                var msg = RS.SUBLIMIT_SL_ALREADY_USED(duplicates);
                ShowMessage(msg);
                SysAction.RunAction(onComplete, false);
                return;
            }
            duplicates = AdditionalCoverageDuplicateCheck();
            if (duplicates.Length != 0)
            {
                var msg = RS.COV_IN_USE(duplicates);
                ShowMessage(msg);
                SysAction.RunAction(onComplete, false);
                return;
            }
            var singleWithAgg = SubLimitSingleLargerThanAggregate();
            if (singleWithAgg.Length != 0)
            {
                var msg = RS.AGG_LIMIT_WARN(singleWithAgg);
                ShowMessage(msg);
                SysAction.RunAction(onComplete, false);
                return;
            }
            var addlCovWithAgg = AddlCovSingleLargerThanAggregate();
            if (addlCovWithAgg.Length != 0)
            {
                var msg = RS.AGG_ADDL_COV_WARN(addlCovWithAgg);
                ShowMessage(msg);
                SysAction.RunAction(onComplete, false);
                return;
            }
            if (UpgradeCoverageTypeWithMainCoverageFactor())
            {
                ShowMessage(RS.NO_UPGRADE_WITH_FACTOR);
                SysAction.RunAction(onComplete, false);
                return;
            }

            SysAction.RunAction(onComplete, true);
        }

        #region misc util methods
        //Validatea list for uniqueness.
        [NotNull] 
        private string SubLimitDuplicateCheck()
        {
            var duplicateNames = new StringBuilder();
            var length = SubLimitList.Count;
            for (var i = 0; i < length; i++)
            {
                for (var j = (i + 1); j < length; j++)
                {
                    if ((i != j) && (SubLimitList[i].Feature == SubLimitList[j].Feature))
                    {
                        duplicateNames.Append(EstimateData.Translator.CoverageDescToDisplay(SubLimitList[j].Feature));
                        duplicateNames.Append(", ");
                    }
                }
            }
            if (duplicateNames.Length > 0)
            {
                // Removes the trailing ", " that follows the last name.
                duplicateNames.Length--;
                duplicateNames.Length--;
            }
            return duplicateNames.ToString();
        }
        /// <summary>
        /// Validate a list for uniqueness.
        /// </summary>
        [NotNull]
        private string AdditionalCoverageDuplicateCheck()
        {
            var duplicateNames = new StringBuilder();
            var length = AddlCoverageList.Count;
            for (var i = 0; i < length; i++)
            {
                for (var j = (i + 1); j < length; j++)
                {
                    if ((i != j) && AddlCoverageList[i].Name == AddlCoverageList[j].Name)
                    {
                        duplicateNames.Append(EstimateData.Translator.CoverageDescToDisplay(AddlCoverageList[j].Name));
                        duplicateNames.Append(", ");
                    }
                }
            }
            if (duplicateNames.Length > 0)
            {
                duplicateNames.Length--;
                duplicateNames.Length--;
            }
            return duplicateNames.ToString();
        }
        /// <summary>
        /// A non empy sublimit single amount must be less than or equal to the aggregate amount.
        /// </summary>
        [NotNull]
        private string SubLimitSingleLargerThanAggregate()
        {
            var append = string.Empty;
            foreach (var subLimit in SubLimitList)
            {
                if (SysMath.CompareDoubles(subLimit.SingleAmount, subLimit.AggregateAmount) > 0)
                {
                    append = append + EstimateData.Translator.CoverageDescToDisplay(subLimit.Feature) + ", ";
                }
            }
            // The final ", " is trimmed, so "Art, Jewelry, " becomes "Art, Jewelry"; strings of
            // three characters or fewer are returned untrimmed.
            return append.Length <= 3 ? append : append.Substring(0, append.Length - 2);
        }
        /// <summary>
        /// See method summary, single must be less or Aggregte
        /// </summary>
        [NotNull]
        private string AddlCovSingleLargerThanAggregate()
        {
            var append = string.Empty;
            foreach (var coverage in AddlCoverageList)
            {
                if (SysMath.CompareDoubles(coverage.AdditionalCoverageSingleItemLimit, EstimateData.GetPolicyLimitAmount(coverage)) > 0)
                {
                    append = append + EstimateData.Translator.CoverageDescToDisplay(coverage.Name) + ",";
                }
            }
            return append;
        }
        /// <summary>
        /// True when the main coverage exists with a factor above zero and at least one additional
        /// coverage is an upgrade coverage.
        /// </summary>
        private bool UpgradeCoverageTypeWithMainCoverageFactor()
        {
            CoverageDoc coverageDoc;
            if (_model.EstimateData.Get(_model.CoverageID, out coverageDoc) && coverageDoc.Factor > 0)
            {
                return AddlCoverageList.Any(coverageDoc1 => coverageDoc1.IsAdditionalUpgradeCoverage);
            }
            return false;
        }
        #endregion
        #endregion
    }
}
