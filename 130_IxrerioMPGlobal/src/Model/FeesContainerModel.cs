/*
 * Backs a permit-fees editing panel. It holds two copies of a PermitsFeesDoc: one that the UI
 * edits and one baseline to compare against. It builds one FeeControlModel per fee and reaches the
 * view only through delegates the view assigns. Construction runs Initialize, which ensures at
 * least one fee exists and computes column-hide flags from feature availability and the fees'
 * contents. Initialize then fetches tag data asynchronously, and fee controls are created only
 * when that fetch completes. Save validates, prunes empty fees, compares the working copy with the
 * baseline and assigns any changes into the baseline. ChangeFlags, when set, is marked on fee
 * value changes and on removals.
 */
namespace Ixrerio.MP.Global.Model
{
    using static Core.Data.PreferenceChanges;
    using Core.Interface.ITables;
    using Core.MP.Model;
    using Core.Sys;
    using Core.Win32;
    using System.Collections.Generic;
    using System.Windows;
    using Ixrerio.Data;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Data.Res;
    using Ixrerio.Interface.ITables;
    using Ixrerio.Data.ProjPLShared;
    using Core.Data;

    public class FeesContainerModel : IModel
    {
        /// <summary>
        /// Raised by OnChange for each view-model property setter; nothing is raised while it is
        /// unassigned.
        /// </summary>
        internal delegate void OnPropertyChangedDelegate(string propertyName);
        internal OnPropertyChangedDelegate PropertyChanged { get; set; }

        /// <summary>
        /// Receives the index of the rightmost visible column chosen in
        /// SetInitialVisibilityAndPosition, from 0 for Max up to 5 when every optional column is
        /// hidden.
        /// </summary>
        internal delegate void SetInitialPositionDelegate(int rightVisibleCol);
        internal SetInitialPositionDelegate SetInitialPosition { get; set; }

        /// <summary>
        /// Called after a fee model is appended to FeeModels, with its index in that list, so the
        /// view can insert a matching control at the same position.
        /// </summary>
        internal delegate void AddFeeDelegate(FeeControlModel fee, int modelIdx);
        internal AddFeeDelegate AddFee { get; set; }

        /// <summary>
        /// Called by RemoveFeeControl before the model leaves FeeModels, so the index still refers
        /// to the position the view used.
        /// </summary>
        internal delegate void RemoveFeeDelegate(int idxToRemove);
        internal RemoveFeeDelegate RemoveFee { get; set; }

        /// <summary>
        /// YesNoOption selects a Yes/No box, closedEvent receives the answer, and FeeToFocus is the
        /// index of the fee the message concerns.
        /// </summary>
        internal delegate void ShowMessageDelegate(bool YesNoOption, string message,
                                MessageBoxModel.MessageBoxDialogClosed closedEvent, int FeeToFocus);
        internal ShowMessageDelegate ShowMessage { get; set; }

        /// <summary>
        /// Which of these two is the caller's own document depends on _updateByReference; see
        /// Initialize.
        /// </summary>
        private PermitsFeesDoc _origFees = null;  //point to values passed in from model giver
        private PermitsFeesDoc _fees = null;      //point to members editted by UI

        /// <summary>
        /// Column-hide flags computed once by SetHideFlags; their negations drive the Visible
        /// properties and are passed to every FeeControlModel.
        /// </summary>
        private bool _hideItems;
        private bool _hideMax;
        private bool _hideTaxAs;
        private bool _hideCov;
        private bool _hideAddons;

        /// <summary>
        /// When true, the caller's document is edited in place and _origFees is a private snapshot.
        /// When false, the caller's document is left alone until Save assigns into it.
        /// </summary>
        private bool _updateByReference;

        /// <summary>
        /// _estTags is merged into Tags. The two coverage sources are alternatives, and a non-null
        /// _covsFromEstimate selects the estimate list for every fee model.
        /// </summary>
        private List<TagCollection> _estTags;
        private SysSortedList<string, CoverageData> _covsFromSettings;
        private List<KeyValuePair<int, string>> _covsFromEstimate;

        /// <summary>
        /// Set once the first tag fetch completes; LblAddLinkClicked uses it to decide whether a
        /// new fee must wait for another fetch.
        /// </summary>
        private bool _tagsRetrieved;

        [NotNull]
        public string FeesNote
        {
            // A null note is reported as an empty string, so readers never see null.
            get { return _feesNote ?? ""; }
            set { _feesNote = value; }
        }
        private string _feesNote;
        /// <summary>
        /// True when the caller asked for markup and profit or
        /// EST_SHOW_MARKUP_PROFIT_AFTER_ADDITION_ON_EST is available; its negation hides the addons
        /// column.
        /// </summary>
        internal bool HasOverheadProfitValues { get; private set; }
        /// <summary>
        /// Display names of tags filled by PopulateTags; replaced with a new empty dictionary at
        /// the start of each fetch.
        /// </summary>
        private SysDictionary<string> Tags { get; set; }

        internal bool ReadOnly { get; private set; }

        /// <summary>
        /// True only for the constructor that takes coverages from an estimate; AddFeeControl uses
        /// it to pick the coverage list.
        /// </summary>
        private bool IsFromEstimate
        {
            get { return _covsFromEstimate != null; }
        }

        #region ViewModel Properties
        private string _maxLabel;
        private string _coverageText;
        private string _descText;
        private string _lblApplyAddonsText;
        private string _itemsListLabel;
        private string _taxAsLabel;
        private string _calcLabel;
        private string _feesNoteLabel;
        private string _addLabel;
        private string _amountLabel;
        private bool _coverageVisible;
        private bool _itemsVisible;
        private bool _taxAsVisible;
        private bool _applyAddonsVisible;
        private bool _maxVisible;
        private bool _addVisible;
        private bool _feesNoteVisible;
        private bool _addLinkEnabled;

        /// <summary>
        /// Optional change tracker; when null, fee edits and removals are not recorded.
        /// </summary>
        public PreferenceChanges.AdditionalChargesChangeFlags ChangeFlags { get; set; }

        /// <summary>
        /// Each property below stores its value and then raises PropertyChanged with its own name
        /// through OnChange.
        /// </summary>
        public string MaxLabel
        {
            get { return _maxLabel; }
            set { _maxLabel = value; OnChange("MaxLabel"); }
        }

        public string CoverageText
        {
            get { return _coverageText; }
            set { _coverageText = value; OnChange("CoverageText"); }
        }

        public string DescText
        {
            get { return _descText; }
            set { _descText = value; OnChange("DescText"); }
        }

        public string LblApplyAddonsText
        {
            get { return _lblApplyAddonsText; }
            set { _lblApplyAddonsText = value; OnChange("LblApplyAddonsText"); }
        }

        public string ItemsListLabel
        {
            get { return _itemsListLabel; }
            set { _itemsListLabel = value; OnChange("ItemsListLabel"); }
        }

        public string TaxAsLabel
        {
            get { return _taxAsLabel; }
            set { _taxAsLabel = value; OnChange("TaxAsLabel"); }
        }

        public string CalcLabel
        {
            get { return _calcLabel; }
            set { _calcLabel = value; OnChange("CalcLabel"); }
        }

        public string FeesNoteLabel
        {
            get { return _feesNoteLabel; }
            set { _feesNoteLabel = value; OnChange("FeesNoteLabel"); }
        }

        public string AddLabel
        {
            get { return _addLabel; }
            set { _addLabel = value; OnChange("AddLabel"); }
        }

        public string AmountLabel
        {
            get { return _amountLabel; }
            set { _amountLabel = value; OnChange("AmountLabel"); }
        }

        public bool CoverageVisible
        {
            get { return _coverageVisible; }
            set { _coverageVisible = value; OnChange("CoverageVisible"); }
        }

        public bool ItemsVisible
        {
            get { return _itemsVisible; }
            set { _itemsVisible = value; OnChange("ItemsVisible"); }
        }

        public bool TaxAsVisible
        {
            get { return _taxAsVisible; }
            set { _taxAsVisible = value; OnChange("TaxAsVisible"); }
        }

        public bool ApplyAddonsVisible
        {
            get { return _applyAddonsVisible; }
            set { _applyAddonsVisible = value; OnChange("ApplyAddonsVisible"); }
        }

        public bool MaxVisible
        {
            get { return _maxVisible; }
            set { _maxVisible = value; OnChange("MaxVisible"); }
        }

        public bool AddVisible
        {
            get { return _addVisible; }
            set { _addVisible = value; OnChange("AddVisible"); }
        }

        public bool FeesNoteVisible
        {
            get { return _feesNoteVisible; }
            set { _feesNoteVisible = value; OnChange("FeesNoteVisible"); }
        }

        public bool AddLinkEnabled
        {
            get { return _addLinkEnabled; }
            set { _addLinkEnabled = value; OnChange("AddLinkEnabled"); }
        }
        #endregion ViewModel Properties

        /// <summary>
        /// Feature-availability source used for hide flags, labels, tag fetching and translation;
        /// Initialize assigns it before any other use.
        /// </summary>
        internal IXm8State XState { get; private set; }
        /// <summary>
        /// One model per fee, in the order they were added. Indexes into this list are the ones
        /// passed to AddFee, RemoveFee and ShowMessage.
        /// </summary>
        internal List<FeeControlModel> FeeModels { get; private set; }

        /// <summary>
        /// Settings-based entry: coverages come from the settings list and there are no estimate
        /// tags. The fees note is hidden, and markup/profit visibility comes from the feature flag
        /// alone.
        /// </summary>
        public FeesContainerModel(bool readOnly, IXm8State xm8State, PermitsFeesDoc feesDoc, bool updateByReference,
                                  SysSortedList<string, CoverageData> covsFromSettings)
        {
            _covsFromSettings = covsFromSettings;
            var showOnP = xm8State.IsAvailable(AvailableEnum.EST_SHOW_MARKUP_PROFIT_AFTER_ADDITION_ON_EST);
            Initialize(xm8State, feesDoc, null, readOnly, false, string.Empty, showOnP, updateByReference);
        }

        /// <summary>
        /// Estimate-based entry: coverages come from the estimate, estimate tags are merged into
        /// the tag list, and the fees note is shown.
        /// </summary>
        public FeesContainerModel(bool readOnly, IXm8State xm8State, PermitsFeesDoc fees, List<KeyValuePair<int, string>> covsFromEstimate,
                                  List<TagCollection> estTags, string feesNote, bool showOnP, bool updateByReference)
        {
            _covsFromEstimate = covsFromEstimate;

            Initialize(xm8State, fees, estTags, readOnly, true, feesNote, showOnP, updateByReference);
        }

        private void Initialize(IXm8State xm8State, PermitsFeesDoc fees, List<TagCollection> estTags, bool readOnly,
            bool showFeesNote, string feesNote, bool showOnP, bool updateByReference)
        {
            _updateByReference = updateByReference;
            XState = xm8State;
            ReadOnly = readOnly;

            // In by-reference mode, the caller's document becomes the working copy and a clone
            // becomes the baseline. Otherwise the caller's document is the baseline and a clone is
            // edited. Either way, Save compares the two and assigns the working copy into the
            // baseline.
            if (_updateByReference)
            {
                if (fees != null)
                {
                    _origFees = new PermitsFeesDoc(fees);
                    _fees = fees;
                }
            }
            else
            {
                _origFees = fees;
                if (fees != null)
                {
                    _fees = new PermitsFeesDoc(fees);
                }
            }

            FeesNote = feesNote;
            _estTags = estTags;

            if (showOnP || xm8State.IsAvailable(AvailableEnum.EST_SHOW_MARKUP_PROFIT_AFTER_ADDITION_ON_EST))
                HasOverheadProfitValues = true;
            else
                HasOverheadProfitValues = false;

            // Clearing keeps a reinitialised model from holding fee models of an earlier document.
            if (FeeModels == null)
                FeeModels = new List<FeeControlModel>();
            FeeModels.Clear();

            if (XState != null)
            {
                // The label text depends on the rounding feature; the Replace then collapses each
                // doubled ampersand in the resource to a single one.
                LblApplyAddonsText = XState.IsAvailable(AvailableEnum.ROUNDING_ROUND_ADDONS_WHEN_APPLIED) ? RS.APPLY_M_AND_M : RS.APPLY_O_AND_P;
                LblApplyAddonsText = LblApplyAddonsText.Replace("&&", "&");
                CoverageText = RS.EWD2_COVERAGE;
            }
            MaxLabel = RS.MAXIMUMS_MAX;
            DescText = RS.FEES_DEFINITION;
            ItemsListLabel = RS.FEES_ITEMS_LIST;
            FeesNoteLabel = RS.FEES_NOTE;
            AddLabel = RS.FEES_ADD;
            TaxAsLabel = RS.FEES_TAX_AS;
            CalcLabel = RS.FEES_CALC_TYPE;
            AmountLabel = RS.FEES_AMOUNT;

            // Guarantees at least one fee, so the hide flags and the first fee control always have
            // a fee to work from.
            if (!AtLeastOneFeeExists())
                _fees.Add(new PermitFeeDoc{ID = _fees.NextAvailableID});

            // Hide flags must be set before visibility and before fee models are built, because
            // both read them.
            SetHideFlags();
            SetInitialVisibilityAndPosition(showFeesNote);

            // Fee controls are built only after tags arrive, since AddFeeControl passes Tags to
            // each FeeControlModel. The Add link state is then recomputed for the new models.
            PopulateTagsAsync(() =>
            {
                _tagsRetrieved = true;
                PopulateFeeControls();
                SetAddLabelState();
            });
        }

        /// <summary>
        /// Uses only GetFirst's result to learn whether the working document holds any fee; the fee
        /// itself is discarded.
        /// </summary>
        private bool AtLeastOneFeeExists()
        {
            PermitFeeDoc fee;
            return _fees.GetFirst(out fee);
        }

        /// <summary>
        /// Handler attached to every fee model. It marks permit fees as changed when the property
        /// name, bare or with the suffix Text or Item, is in FeeControlModel.ValueProperties. For
        /// example, a change named Amount counts if ValueProperties holds Amount, AmountText or
        /// AmountItem.
        /// </summary>
        private void OnFeesChanged(string propertyName)
        {
            var suffixes = new string[] { string.Empty, "Text", "Item" };

            if (ChangeFlags != null)
            {
                var foundMatch = false;
                foreach (var suffix in suffixes)
                {
                    if (FeeControlModel.ValueProperties.Contains(propertyName + suffix))
                    {
                        foundMatch = true;
                    }
                }

                if (foundMatch)
                {
                    ChangeFlags.PermitFeesChanged = true;
                }
            }
        }

        private void OnChange(string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged(propName);
        }

        /// <summary>
        /// Starts from feature-driven defaults, then lets the fees' own data reveal columns; a
        /// column that some fee uses is never hidden.
        /// </summary>
        private void SetHideFlags()
        {
            var hideMaxEntirely = XState.IsAvailable(AvailableEnum.GEN_HIDE_MAX_AMOUNTS);
            _hideCov = !XState.IsAvailable(AvailableEnum.FEE_PERCENT_COVERAGE)
                        || XState.IsAvailable(AvailableEnum.FEE_USE_PREVIOUS_CALC_METHOD);
            _hideItems = false;
            _hideAddons = !HasOverheadProfitValues;
            // TaxAs starts hidden only when max amounts are not hidden by feature and fees cannot
            // be taxed; any fee whose TaxAsType is not None shows it.
            _hideTaxAs = !hideMaxEntirely && !XState.IsAvailable(AvailableEnum.CAN_TAX_FEE);
            // With GEN_HIDE_MAX_AMOUNTS unavailable, Items and Max start hidden and stay hidden
            // only if every fee is percent of coverage with a zero Max. With it available, both
            // start and stay visible.
            _hideItems = _hideMax = !hideMaxEntirely;

            //here's where we reflect on any of the contained fee item data
            //to determine whether or not to hide any of the controls

            PermitFeeDoc fee;
            if (_fees.GetFirst(out fee))
            {
                do
                {
                    // A fee not based on a percentage of coverage needs both the items list and
                    // the max columns.
                    if (fee.CalculationType != PermitFeeCalcType.PercentOfCoverage)
                    {
                        _hideItems = false;
                        _hideMax = false;
                    }

                    if (fee.Max != 0) { _hideMax = false; }

                    if (fee.TaxAsType != PermitFeeTaxAsType.None)
                        _hideTaxAs = false;
                }
                while (_fees.GetNext(ref fee));
            }
        }

        /// <summary>
        /// Also picks the first visible column in the order Max, Addons, TaxAs, Items, Coverage.
        /// For example, with Max and Addons hidden but TaxAs shown, the value is 2; 5 means all
        /// five are hidden.
        /// </summary>
        private void SetInitialVisibilityAndPosition(bool showFeesNote)
        {
            CoverageVisible = !_hideCov;
            ItemsVisible = !_hideItems;
            TaxAsVisible = !_hideTaxAs;
            ApplyAddonsVisible = !_hideAddons;
            MaxVisible = !_hideMax;

            int rightVisibleCol;
            if (!_hideMax)
            {
                rightVisibleCol = 0;
            }
            else if (!_hideAddons)
            {
                rightVisibleCol = 1;
            }
            else if (!_hideTaxAs)
            {
                rightVisibleCol = 2;
            }
            else if (!_hideItems)
            {
                rightVisibleCol = 3;
            }
            else if (!_hideCov)
            {
                rightVisibleCol = 4;
            }
            else
            {
                rightVisibleCol = 5;
            }

            if (SetInitialPosition != null)
                SetInitialPosition(rightVisibleCol);

            // Read-only panels hide the Add link; the fees note shows only for the estimate
            // constructor.
            AddVisible = !ReadOnly;
            FeesNoteVisible = showFeesNote;
        }

        /// <summary>
        /// Creates one control per fee in document order; the else branch creates a blank fee when
        /// the document is empty.
        /// </summary>
        private void PopulateFeeControls()
        {
            PermitFeeDoc fee;
            if (_fees.GetFirst(out fee))
            {
                do
                {
                    AddFeeControl(fee);
                }while (_fees.GetNext(ref fee));
            }
            else
                AddFeeControl(null);
        }

        /// <summary>
        /// A null fee means a new one: it is added to the working document with the next free ID
        /// before its model is built.
        /// </summary>
        private void AddFeeControl(PermitFeeDoc fee)
        {
            if (fee == null)
            {
                fee = new PermitFeeDoc{ID = _fees.NextAvailableID};
                _fees.Add(fee);
            }

            // The argument !isFirst && !ReadOnly is false for the first fee model and for every
            // model in a read-only panel.
            var isFirst = FeeModels.Count == 0;
            FeeControlModel feeModel = null;

            if (IsFromEstimate && XState != null && Tags != null)
            {
                feeModel = new FeeControlModel(XState, fee, _covsFromEstimate, Tags,
                                !_hideCov, !_hideItems, !_hideMax, !_hideTaxAs, !_hideAddons, !isFirst && !ReadOnly, HasOverheadProfitValues, _updateByReference);
            }
            else if (XState != null && Tags != null)
            {
                feeModel = new FeeControlModel(XState, fee, _covsFromSettings, Tags,
                                !_hideCov, !_hideItems, !_hideMax, !_hideTaxAs, !_hideAddons, !isFirst && !ReadOnly, HasOverheadProfitValues, _updateByReference);
            }

            // Without XState or Tags no model is built, and the fee stays in the document with no
            // control.
            if (feeModel == null) { return; }

            // Subscribing here routes every property change of the fee into OnFeesChanged and so
            // into ChangeFlags.
            feeModel.PropertyChanged += OnFeesChanged;
            FeeModels.Add(feeModel);

            if (AddFee != null)
            {
                // The index is taken after the Add, so it equals FeeModels.Count - 1.
                AddFee(feeModel, FeeModels.IndexOf(feeModel));
                SetAddLabelState();
            }
        }

        /// <summary>
        /// Enables the Add link only when every fee model has a non-empty DescText; with no models
        /// it is disabled.
        /// </summary>
        internal void SetAddLabelState()
        {
            if (FeeModels != null && FeeModels.Count > 0)
            {
                var result = true;
                foreach (var model in FeeModels)
                {
                    if (model.DescText.Length > 0)
                        continue;
                    result = false;
                    break;
                }

                AddLinkEnabled = result;
            }
            else
            {
                AddLinkEnabled = false;
            }
        }

        /// <summary>
        /// Tags is replaced at once with an empty dictionary, so it is non-null while the fetch is
        /// pending. OnComplete runs after PopulateTags fills it.
        /// </summary>
        internal void PopulateTagsAsync(System.Action OnComplete)
        {
            Tags = new SysDictionary<string>();

            XState.CoreTables.InstanceData.GetSelectionItemsAsync(InstanceDataType.TagData, true,
                items => {   PopulateTags(items);
                             SysAction.RunAction(OnComplete);   });
        }

        /// <summary>
        /// Master tags are added first, each translated for display, with a null translation stored
        /// as an empty string. Estimate tags follow, skipping null translations and names already
        /// present.
        /// </summary>
        private void PopulateTags(System.Collections.ObjectModel.ObservableCollection<InstanceDataSelectionItem> items)
        {
            if (items != null)
            {
                foreach (var item in items)
                {
                    if(item.Doc == null) { continue;}

                    var tag = new TagDoc();
                    tag.CloneReferenceFrom(item.Doc);
                    var tagDesc = tag.Tag.Name;
                    Tags.Add(XState.Translator.TagTypeDescToDisplay(tagDesc) ?? "");
                }
            }
            
            //add any tags from estimate in case some of them are
            //not in the master list of tags
            if (_estTags != null)
            {
                foreach (var est in _estTags)
                {
                    foreach (var tag in est)
                    {
                        var tagDesc = tag.Name;
                        tagDesc = XState.Translator.TagTypeDescToDisplay(tagDesc);     //No blanks in this collection
                        if (tagDesc != null && !Tags.Contains(tagDesc))
                            Tags.Add(tagDesc);
                    }
                }
            }
        }

        /// <summary>
        /// An index of -1 is ignored. The view is told first; then the model is dropped and the Add
        /// link recomputed, since the removed fee may have been the unnamed one. Last, its fee is
        /// removed by ID from the working document.
        /// </summary>
        internal void RemoveFeeControl(int idxToRemove)
        {
            if (idxToRemove == -1)
                return;

            var feeToRemove = FeeModels[idxToRemove];
            if (RemoveFee != null)
                RemoveFee(idxToRemove);
            FeeModels.Remove(feeToRemove);
            SetAddLabelState();
            _fees.Remove(feeToRemove.ID);

            if (ChangeFlags != null)
            {
                ChangeFlags.PermitFeesChanged = true;
            }
        }

        /// <summary>
        /// With removeEmpties true no check runs, since Save prunes empty fees instead. Otherwise,
        /// a fee with no description fails unless it is the only fee, and then ValidateItemsList
        /// runs repeatedly.
        /// </summary>
        private bool ValidateFees(bool removeEmpties)
        {
            // Completely empty fees are removed automatically.
            // All other fees undergo a sanity check.
            if (!removeEmpties)
            {
                for (var i = 0; i < FeeModels.Count; i++)
                {
                    if (FeeModels[i].Description.Length == 0 && FeeModels.Count != 1)
                    {
                        if (ShowMessage != null)
                            ShowMessage(false, RS.FIELD_CANT_BE_EMPTY(DescText), null, i);
                        return false;
                    }
                }

                bool noErrors;
                bool allowSaveClose; //prevents saving fees with empty list nums and saves
                                    //extraneous calls to ValidateItemsList from remaining failed tests
                do
                {
                    // Each pass handles at most one percent-of-items fee with an empty list. A
                    // removal returns noErrors false and the loop rescans the shorter list;
                    // keeping the fee returns allowSaveClose false and stops.
                    noErrors = ValidateItemsList(out allowSaveClose);
                }
                while (allowSaveClose && !noErrors);

                // False only when the user chose to keep a fee whose item list is empty.
                return allowSaveClose;
            }
            else
                return true;
        }

        /// <summary>
        /// Holds the most recent Yes/No answer; the message-box closed callback writes it, and it
        /// is read right after ShowMessage returns.
        /// </summary>
        private bool ValidationMessageWasYes = false;
        /// <summary>
        /// Finds the first percent-of-items fee with an empty item list and asks whether to remove
        /// it. Yes removes it and returns false so the caller rescans; No focuses its item list and
        /// clears allowFormClose. With no such fee it returns true.
        /// </summary>
        private bool ValidateItemsList(out bool allowFormClose)
        {
            allowFormClose = true;
            for (var i = 0; i < FeeModels.Count; i++)
            {
                var feeModel = FeeModels[i];
                if (feeModel.PermitFeeType == PermitFeeCalcType.PercentOfItems &&
                    feeModel.ItemList.Length == 0)
                {
                    var feeDesc = RS.FEE_ITEM_LIST_EMPTY(feeModel.Description);
                    if (ShowMessage != null)
                        ShowMessage(true, feeDesc, (Result result, MessageBoxModel messageBoxModel) =>
                        {
                            ValidationMessageWasYes = result == Result.Yes;
                        }, i);
                    if (ValidationMessageWasYes)
                    {
                        RemoveFeeControl(i);
                        return false;
                    }
                    else
                    {
                        feeModel.SetFocusToItemList();
                        allowFormClose = false;
                        return true;
                    }
                }
            }
            return true;
        }

        private void RemoveEmptyFees()
        {
            RemoveEmptyFees(_fees);
        }

        /// <summary>
        /// Walks the document removing fees with no description and percent-of-items fees with no
        /// item list. The next fee is fetched before current is removed, and current is then made
        /// to refer to it, so iteration continues past the removed entry.
        /// </summary>
        public static void RemoveEmptyFees(PermitsFeesDoc fees)
        {
            PermitFeeDoc current;
            if (fees.GetFirst(out current))
            {
                bool keepGoing;
                PermitFeeDoc next = null;

                do
                {
                    if (current != null)
                    {
                        keepGoing = fees.GetNext(current, out next);
                        if (current.Description.Length == 0 || (current.CalculationType == PermitFeeCalcType.PercentOfItems && current.ItemList.Length == 0))
                            fees.Remove(current);
                        if (keepGoing && next != null) current.CloneReferenceFrom(next);
                    }
                    else
                    {
                        keepGoing = false;
                    }
                }
                while (keepGoing);
            }
        }

        public bool Save(bool removeEmpties, out bool modified)
        {
            modified = false;   //assume unchanged

            // Returns false without saving when read-only or when validation fails; modified then
            // stays false.
            if (ReadOnly || !ValidateFees(removeEmpties))
                return false;

            // Each fee model saves first, so pruning and comparison see the edited values.
            foreach (var feeModel in FeeModels)
                feeModel.Save();

            // Empty fees are pruned when asked, or when there is a single fee, so a lone fee left
            // blank is dropped.
            if (_fees.Count == 1 || removeEmpties)
                RemoveEmptyFees();

            // Compares baseline and working copy. When they differ, the baseline takes the working
            // values: in copy mode this writes into the caller's document, and in by-reference
            // mode it refreshes the snapshot.
            modified = XactDoc.IsDifferent(_origFees, _fees);	//can use this since fees obj actally edited
            if (modified && _fees != null)
            {
                _origFees.Assign(_fees);	//update fees with changes
            }
            return true;
        }

        /// <summary>
        /// Builds a coverage list keyed by code. Each item's Desc is parsed as an integer giving
        /// its CovBaseType, and its code translated for display is the text. A repeated code keeps
        /// its first entry, and the finished list goes to onComplete.
        /// </summary>
        public static void CreateCoverageListAsync(IXm8State xm8State, System.Action<SysSortedList<string, CoverageData>> onComplete)
        {
            xm8State.CoreTables.ProfileLists.GetSelectionItemsAsync(
                ProfileListType.Coverage,
                list =>
                {
                    var ans = xm8State.Translator;
                    var covs = new SysSortedList<string, CoverageData>();
                    var covSystemInt = 0;
                    foreach (var item in list)
                    {
                        var code = item.Code;

                        SysConvert.StringToInt(item.Desc, out covSystemInt);
                        var covType = (CovBaseType)covSystemInt;
                        var covText = code;
                        if (!covs.ContainsKey(code))
                            covs.Add(code, new CoverageData(ans.CoverageDescToDisplay(covText), covType));
                    }

                    SysAction.RunAction(onComplete, covs);
                });
        }

        /// <summary>
        /// Adds a blank fee at once when tags are loaded; otherwise it fetches tags again and adds
        /// the fee when they arrive.
        /// </summary>
        internal void LblAddLinkClicked(object sender, RoutedEventArgs e)
        {
            if (_tagsRetrieved)
            {
                AddFeeControl(null);
            }
            else
            {
                this.PopulateTagsAsync(() => AddFeeControl(null));
            }
        }
    }
}
