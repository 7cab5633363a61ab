namespace Ixrerio.MP.Global.Model
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    using Core.Sys;

    using Ixrerio.Data;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Data.Res;
    using Ixrerio.Interface.ITables;

    using AvailableEnum = Core.Interface.ITables.AvailableEnum;

    #endregion Using Directives

    /// <summary>
    ///     Model class for UI state.
    /// </summary>
    public class FeeControlModel : IModel
    {
        #region Constants

        private const string PROPERTY_DESC_TEXT = "DescText";

        private const string PROPERTY_CALCTYPEITEM = "CalcTypeItem";

        private const string PROPERTY_AMOUNT_TEXT = "AmountText";

        private const string PROPERTY_COVERAGE_ITEM = "CoverageItem";

        private const string PROPERTY_ITEMS_TEXT = "ItemsText";

        private const string PROPERTY_TAX_AS_ITEM = "TaxAsItem";

        private const string PROPERTY_TAG_ITEM = "TagItem";

        private const string PROPERTY_APPLY_ADDONS_ITEM = "ApplyAddonsItem";

        private const string PROPERTY_MAX_TEXT = "MaxText";

        private const string PROPERTY_REMOVE_TEXT = "RemoveText";

        private const string PROPERTY_CALC_TYPE_LIST = "CalcTypeList";

        private const string PROPERTY_COVERAGE_LIST = "CoverageList";

        private const string PROPERTY_TAX_AS_LIST = "TaxAsList";

        private const string PROPERTY_APPLY_ADDONS_LIST = "ApplyAddonsList";

        private const string PROPERTY_COVERAGE_VISIBLE = "CoverageVisible";

        #endregion Constants

        #region Delegates

        /// <summary>
        ///     Delegate for OnPropertyChanged event.
        /// </summary>
        /// <param name="propertyName">Name of the property that has been changed.</param>
        public delegate void OnPropertyChangedDelegate(string propertyName);

        #endregion Delegates

        #region Static Fields

        /// <summary>
        ///     The value properties.
        /// </summary>
        public static readonly List<string> ValueProperties = new List<string>
                                                                  {
                                                                      PROPERTY_DESC_TEXT,
                                                                      PROPERTY_CALCTYPEITEM,
                                                                      PROPERTY_AMOUNT_TEXT,
                                                                      PROPERTY_COVERAGE_ITEM,
                                                                      PROPERTY_TAG_ITEM,
                                                                      PROPERTY_TAX_AS_ITEM,
                                                                      PROPERTY_APPLY_ADDONS_ITEM,
                                                                      PROPERTY_MAX_TEXT
                                                                  };

        #endregion Static Fields

        #region Delegates and Events

        /// <summary>
        ///     The fee desc changed.
        /// </summary>
        public event EventHandler FeeDescChanged;

        /// <summary>
        ///     Occurs when user clicks on the remove fee link.
        /// </summary>
        public event EventHandler RemoveLinkClicked;

        /// <summary>
        ///     Occurs when focus should be moved to the items text box.
        /// </summary>
        internal event EventHandler FocusOnItems;

        #endregion Delegates and Events

        #region Fields

        private double _amount;

        /// <summary> The fee object associated with this ViewModel </summary>
        internal PermitFeeDoc _fee;

        internal SysSortedList<string, CoverageData> _covsFromSettings;

        internal List<KeyValuePair<int, string>> _covsFromEstimate;

        // values used when the user changes between calc types
        internal int _lastCovID;

        internal string _lastCovName;

        internal string _lastItemList;

        internal string _lastTagSelected;

        private double _prevMax;

        private bool _autoSave;

        private string _descText;

        // properties related to data binding

        // selected item
        private string _calcTypeItem;

        // selected item
        private string _coverageItem;

        private string _itemsText;

        private PermitFeeTaxAsType _taxAsItem;

        private string _tagItem;

        private bool _applyAddonsItem;

        private double _maxValue;

        private string _removeText;

        private List<KeyValuePair<PermitFeeCalcType, string>> _calcTypeList;

        private List<object> _coverageList;

        private Dictionary<string, PermitFeeTaxAsType> _taxAsList;

        private ObservableCollection<string> _tagList;

        private Dictionary<string, bool> _applyAddonsList;

        private bool _coverageVisible;

        private bool _itemsVisible;

        private bool _taxAsVisible;

        private bool _applyAddonsVisible;

        private bool _maxVisible;

        private bool _tagVisible;

        private bool _removeVisible;

        private bool _maxEnabled;

        private bool _tagEnabled;

        private bool _itemsEnabled;

        private bool _coverageEnabled;

        private NumberBoxFormat _amountFormat;

        private Translator _translator;

        private double _amountMinValue;

        private double _amountMaxValue;

        #endregion Fields

        #region Constructors and Destructors

        /// <summary>
        ///     Constructor with coverages from settings.
        ///     Create a ViewModel object for an Additional Charges object.
        /// </summary>
        /// <param name="xm8State">
        ///     The IXRERIO state.
        /// </param>
        /// <param name="fee">
        ///     The fee object to be edited.
        /// </param>
        /// <param name="covsFromSettings">
        ///     The coverages from the settings file.
        /// </param>
        /// <param name="tags">
        ///     The tags. The tags.
        /// </param>
        /// <param name="showCov">
        ///     The show cov.
        /// </param>
        /// <param name="showItems">
        ///     The show Items.
        /// </param>
        /// <param name="showMax">
        ///     The show Max.
        /// </param>
        /// <param name="showTaxAs">
        ///     The show Tax As.
        /// </param>
        /// <param name="showAddons">
        ///     The show Addons.
        /// </param>
        /// <param name="showRemove">
        ///     The show Remove.
        /// </param>
        /// <param name="showOnP">
        ///     The show On P.
        /// </param>
        /// <param name="autoSave">
        ///     True to set the data directly on the fee object (no need to call Save explicitly on the ViewModel.
        /// </param>
        public FeeControlModel(
            [NotNull] IXm8State xm8State,
            [NotNull] PermitFeeDoc fee,
            SysSortedList<string, CoverageData> covsFromSettings,
            [NotNull] SysDictionary<string> tags,
            bool showCov,
            bool showItems,
            bool showMax,
            bool showTaxAs,
            bool showAddons,
            bool showRemove,
            bool showOnP,
            bool autoSave)
            : this(
                xm8State,
                fee,
                tags,
                showCov,
                showItems,
                showMax,
                showTaxAs,
                showAddons,
                showRemove,
                showOnP,
                autoSave,
                null,
                covsFromSettings)
        {
        }

        /// <summary>
        ///     Constructor with coverages from estimate. COVERAGE LIST MUST CONTAIN AT LEAST ONE COVERAGE, OTHERWISE THE CALC
        ///     TYPE LIST DOESN'T POPULATE CORRECTLY!!!
        ///     Create a ViewModel object for an Additional Charges object.
        /// </summary>
        /// <param name="xm8State">
        ///     The IXRERIO state.
        /// </param>
        /// <param name="fee">
        ///     The fee object to be edited.
        /// </param>
        /// <param name="covsFromEstimate">
        ///     The coverages from the estimate.
        /// </param>
        /// <param name="tags">
        ///     The tags. The tags.
        /// </param>
        /// <param name="showCov">
        ///     The show cov.
        /// </param>
        /// <param name="showItems">
        ///     The show Items.
        /// </param>
        /// <param name="showMax">
        ///     The show Max.
        /// </param>
        /// <param name="showTaxAs">
        ///     The show Tax As.
        /// </param>
        /// <param name="showAddons">
        ///     The show Addons.
        /// </param>
        /// <param name="showRemove">
        ///     The show Remove.
        /// </param>
        /// <param name="showOnP">
        ///     The show On P.
        /// </param>
        /// <param name="autoSave">
        ///     True to set the data directly on the fee object (no need to call Save explicitly on the ViewModel.
        /// </param>
        public FeeControlModel(
            [NotNull] IXm8State xm8State,
            [NotNull] PermitFeeDoc fee,
            List<KeyValuePair<int, string>> covsFromEstimate,
            [NotNull] SysDictionary<string> tags,
            bool showCov,
            bool showItems,
            bool showMax,
            bool showTaxAs,
            bool showAddons,
            bool showRemove,
            bool showOnP,
            bool autoSave)
            : this(
                xm8State,
                fee,
                tags,
                showCov,
                showItems,
                showMax,
                showTaxAs,
                showAddons,
                showRemove,
                showOnP,
                autoSave,
                covsFromEstimate,
                null)
        {
        }

        /// <summary>
        ///     Constructor. Create a ViewModel object for an Additional Charges object.
        /// </summary>
        /// <param name="xm8State">
        ///     The IXRERIO state.
        /// </param>
        /// <param name="fee">
        ///     The fee object to be edited.
        /// </param>
        /// <param name="tags">
        ///     The tags. The tags.
        /// </param>
        /// <param name="showCov">
        ///     The show cov.
        /// </param>
        /// <param name="showItems">
        ///     The show Items.
        /// </param>
        /// <param name="showMax">
        ///     The show Max.
        /// </param>
        /// <param name="showTaxAs">
        ///     The show Tax As.
        /// </param>
        /// <param name="showAddons">
        ///     The show Addons.
        /// </param>
        /// <param name="showRemove">
        ///     The show Remove.
        /// </param>
        /// <param name="showOnP">
        ///     The show On P.
        /// </param>
        /// <param name="autoSave">
        ///     True to set the data directly on the fee object (no need to call Save explicitly on the ViewModel.
        /// </param>
        /// <param name="covsFromEstimate">
        ///     The coverages from the estimate.
        /// </param>
        /// <param name="covsFromSettings">
        ///     The coverages from settings.
        /// </param>
        private FeeControlModel(
            [NotNull] IXm8State xm8State,
            [NotNull] PermitFeeDoc fee,
            [NotNull] SysDictionary<string> tags,
            bool showCov,
            bool showItems,
            bool showMax,
            bool showTaxAs,
            bool showAddons,
            bool showRemove,
            bool showOnP,
            bool autoSave,
            List<KeyValuePair<int, string>> covsFromEstimate,
            SysSortedList<string, CoverageData> covsFromSettings)
        {
            // TagList must exist before PopulateTags or ConfigureForCalcType use it. Its getter
            // does not create it lazily like the other lists.
            this.TagList = new ObservableCollection<string>();

            this._covsFromEstimate = covsFromEstimate;
            // Exactly one of these is non-null, which selects estimate or settings mode through
            // IsFromEstimate.
            this._covsFromSettings = covsFromSettings;
            this._autoSave = autoSave;

            this.XState = xm8State;
            this._translator = this.XState.Translator;

            this.ShowOnP = showOnP;
            this.ShowRemove = showRemove;

            this._fee = fee;

            // set these items in case the user changes calc type
            this._lastItemList = this._fee.ItemList;
            // Remembered before any calc-type handling clears the tag or items, so they can be
            // restored when the user switches back.
            this._lastTagSelected = this._translator.TagTypeDescToDisplay(this._fee.TagName);

            this.DescText = this._translator.AdditionalChargesDescToDisplay(fee.Description) ?? "";

            // Coverages are filled and the selection remembered before the calc types.
            // ConfigureForCalcType later restores the selection from _lastCovID or _lastCovName.
            this.PopulateCoverages();

            this.SetSelectedCoverage(fee);
            this.EnsureLastCovIsSet();

            this.PopulateCalulationTypes();
            // CalcTypeList must already be filled, or the converter returns "" and the fee's calc
            // type is lost.
            this.CalcTypeItem = this.CalcTypeConverter(this._fee.CalculationType);

            // Set through the field, so it is not clamped here. The amount range is only known
            // after ConfigureForCalcType.
            this._amount = fee.Amount;

            this.PopulateTaxAs();
            this.TaxAsItem = this._fee.TaxAsType;

            this.PopulateApplyAddons();
            this.ApplyAddonsItem = this._fee.ApplyAddons;

            // _prevMax starts equal to the stored max, so the first switch from Flat to another
            // type restores it.
            this._maxValue = fee.Max;
            this._prevMax = fee.Max;
            this.CoverageVisible = showCov;

            // these last four are strange, because they are visible but not necessarily
            // enabled. ConfigureForCalcType enables only those that are valid for the current
            // calc type.
            this.ItemsVisible = showItems;
            this.TaxAsVisible = showTaxAs;
            this.ApplyAddonsVisible = showAddons;
            this.MaxVisible = showMax;

            if (showItems)
            {
                // The tag replaces the items box only for PersonDay. For other types TagVisible
                // stays false.
                this.TagVisible = fee.CalculationType == PermitFeeCalcType.PerPersonDay;

                this.PopulateTags(tags, this._translator.TagTypeDescToDisplay(fee.TagName));

                // Items and Tag are the same item, only one of them shows at any given time, but they are
                // independent since (buggy) data can be recorded that has both present.
                // Hence, we can't just have one "ItemsOrTagVisible" property.
                // Hide the Items if the Tag is shown, since NO data can be displayed in both at the same time.
                this.ItemsVisible = !this.TagVisible;
            }

            this.RemoveVisible = showRemove;

            // because apply addons transfers comes from EBD, and because we have
            // to show it in order for the user to control it, we have to show it
            // if EBD is on, or we'll set fee.TransfersComps to false behind the
            // user's back (and without their knowledge). It will have already been
            // set to true in the event that there is no EBD.
            if (!showOnP && !this.XState.IsAvailable(AvailableEnum.ApplyAddons))
            {
                this.ApplyAddonsItem = false;
                this.ApplyAddonsVisible = false;
            }

            // Runs after visibility is set, because it derives items and tag visibility from
            // ItemsVisible or TagVisible.
            this.ConfigureForCalcType();

            this.InitializeResources();
        }

        #endregion Constructors and Destructors

        #region Public Events

        /// <summary>
        ///     Event handler when model property changes.
        /// </summary>
        public OnPropertyChangedDelegate PropertyChanged { get; set; }

        #endregion Public Events

        #region Public Properties

        /// <summary> The description of the fee </summary>
        [NotNull]
        public string DescText
        {
            get
            {
                // The getter never returns null: a null field is replaced by "" on first read.
                return this._descText ?? (this._descText = "");
            }

            set
            {
                this._descText = value;

                // With autoSave every setter writes straight to the fee. Without it, changes reach
                // the fee only through Save.
                if (this._autoSave)
                {
                    this._fee.Description = XState.Translator.AdditionalChargesDescFromDisplay(value);
                }

                this.OnChange(PROPERTY_DESC_TEXT);
            }
        }

        /// <summary>
        ///     The description of the way this fee is calculated. Must be "Flat", "Estimate", or "Items".
        /// </summary>
        public string CalcTypeItem
        {
            get
            {
                return this._calcTypeItem;
            }

            set
            {
                this._calcTypeItem = value;

                if (this._autoSave)
                {
                    // The calc type is written before SaveCoverage, which decides from the fee's
                    // calc type whether a coverage is stored.
                    this._fee.CalculationType = this.CalcTypeConverter(value);

                    this.SaveCoverage();
                }

                this.OnChange(PROPERTY_CALCTYPEITEM);
            }
        }

        /// <summary> The amount of the fee. Range is min double to max double. </summary>
        [NotNull]
        internal double Amount
        {
            get
            {
                return this._amount;
            }

            set
            {
                this._amount = value;
                // Assigned values are clamped to the range set by ConfigureForCalcType before
                // being stored or saved.
                this.ValidateAmount();

                if (this._autoSave)
                {
                    this._fee.Amount = this._amount;
                }

                this.OnChange("Amount");
            }
        }

        /// <summary> The Coverage to use to calculate this fee </summary>
        public string CoverageItem
        {
            get
            {
                return this._coverageItem;
            }

            set
            {
                this._coverageItem = value;

                if (this._autoSave)
                {
                    this.SaveCoverage();
                }

                this.OnChange(PROPERTY_COVERAGE_ITEM);
            }
        }

        /// <summary>
        ///     A newline-delimited list of the items this fee applies to. Potentially empty.
        /// </summary>
        [NotNull]
        public string ItemsText
        {
            get
            {
                return this._itemsText ?? (this._itemsText = "");
            }

            set
            {
                this._itemsText = value;

                if (this._autoSave)
                {
                    // Reads back through the getter, so a null value is saved as "".
                    this._fee.ItemList = this.ItemsText;
                }

                this.OnChange(PROPERTY_ITEMS_TEXT);
            }
        }

        /// <summary>
        ///     What the fee is taxed as.
        /// </summary>
        public PermitFeeTaxAsType TaxAsItem
        {
            get
            {
                return this._taxAsItem;
            }

            set
            {
                this._taxAsItem = value;

                if (this._autoSave)
                {
                    this._fee.TaxAsType = value;
                }

                this.OnChange(PROPERTY_TAX_AS_ITEM);
            }
        }

        /// <summary>
        ///     The tag for the persondays item.
        /// </summary>
        public string TagItem
        {
            get
            {
                return this._tagItem ?? (this._tagItem = "");
            }

            set
            {
                this._tagItem = value;

                if (this._autoSave)
                {
                    this._fee.TagName = this.GetTagNameForSave();
                }

                this.OnChange(PROPERTY_TAG_ITEM);
            }
        }

        /// <summary>
        ///     True if the transfers should be apply the add-ons, false if they should use their persisted labor, material, and
        ///     tax.
        /// </summary>
        public bool ApplyAddonsItem
        {
            get
            {
                return this._applyAddonsItem;
            }

            set
            {
                this._applyAddonsItem = value;

                if (this._autoSave)
                {
                    this._fee.ApplyAddons = value;
                }

                this.OnChange(PROPERTY_APPLY_ADDONS_ITEM);
            }
        }

        /// <summary>
        ///     The maximum value that the calculated amount can be.
        /// </summary>
        [NotNull]
        public double MaxValue
        {
            get
            {
                return this._maxValue;
            }

            set
            {
                this._maxValue = value;
                this.ValidateMax();

                if (this._autoSave)
                {
                    this._fee.Max = this._maxValue;
                }

                this.OnChange("MaxValue");
            }
        }

        /// <summary>
        ///     Text for the remove link.
        /// </summary>
        [NotNull]
        public string RemoveText
        {
            get
            {
                return this._removeText ?? (this._removeText = "Remove");
            }

            set
            {
                this._removeText = value;
                this.OnChange(PROPERTY_REMOVE_TEXT);
            }
        }

        /// <summary> The calc type list. </summary>
        [NotNull]
        public List<KeyValuePair<PermitFeeCalcType, string>> CalcTypeList
        {
            get
            {
                return this._calcTypeList ?? (this._calcTypeList = new List<KeyValuePair<PermitFeeCalcType, string>>());
            }

            internal set
            {
                this._calcTypeList = value;
                this.OnChange(PROPERTY_CALC_TYPE_LIST);
            }
        }

        /// <summary> The coverage list. </summary>
        [NotNull]
        public List<object> CoverageList
        {
            get
            {
                return this._coverageList ?? (this._coverageList = new List<object>());
            }

            internal set
            {
                this._coverageList = value;
                this.OnChange(PROPERTY_COVERAGE_LIST);
            }
        }

        /// <summary> The tax as list. </summary>
        [NotNull]
        public Dictionary<string, PermitFeeTaxAsType> TaxAsList
        {
            get
            {
                return this._taxAsList ?? (this._taxAsList = new Dictionary<string, PermitFeeTaxAsType>());
            }

            internal set
            {
                this._taxAsList = value;
                this.OnChange(PROPERTY_TAX_AS_LIST);
            }
        }

        /// <summary> The tag list. </summary>
        [NotNull]
        public ObservableCollection<string> TagList
        {
            get
            {
                return this._tagList;
            }

            private set
            {
                this._tagList = value;
            }
        }

        /// <summary> The apply Add-ons list. </summary>
        [NotNull]
        public Dictionary<string, bool> ApplyAddonsList
        {
            get
            {
                return this._applyAddonsList ?? (this._applyAddonsList = new Dictionary<string, bool>());
            }

            internal set
            {
                this._applyAddonsList = value;
                this.OnChange(PROPERTY_APPLY_ADDONS_LIST);
            }
        }

        /// <summary> The coverage visible. </summary>
        public bool CoverageVisible
        {
            get
            {
                return this._coverageVisible;
            }

            internal set
            {
                this._coverageVisible = value;
                this.OnChange(PROPERTY_COVERAGE_VISIBLE);
            }
        }

        /// <summary> The items visible. </summary>
        public bool ItemsVisible
        {
            get
            {
                return this._itemsVisible;
            }

            internal set
            {
                this._itemsVisible = value;
                // TagOrItemsVisible has no backing property in this class. It is raised so the
                // view re-evaluates the shared items and tag slot.
                this.OnChange("ItemsVisible");

                // which one is shown and which is hidden are controlled
                // by the same code, so we always need to let the view
                // know if either one has changed.
                this.OnChange("TagOrItemsVisible");
            }
        }

        /// <summary> The tax as visible. </summary>
        public bool TaxAsVisible
        {
            get
            {
                return this._taxAsVisible;
            }

            internal set
            {
                this._taxAsVisible = value;
                this.OnChange("TaxAsVisible");
            }
        }

        /// <summary> The apply addons visible. </summary>
        public bool ApplyAddonsVisible
        {
            get
            {
                return this._applyAddonsVisible;
            }

            internal set
            {
                this._applyAddonsVisible = value;
                this.OnChange("ApplyAddonsVisible");
            }
        }

        /// <summary> The max visible. </summary>
        public bool MaxVisible
        {
            get
            {
                return this._maxVisible;
            }

            internal set
            {
                this._maxVisible = value;
                this.OnChange("MaxVisible");
            }
        }

        /// <summary> The tag visible. </summary>
        public bool TagVisible
        {
            get
            {
                return this._tagVisible;
            }

            internal set
            {
                this._tagVisible = value;
                this.OnChange("TagVisible");

                // The control shows either Tag (visible if TagVisible),
                // or Items (visible if ItemsVisible and is not hidden
                // if TagVisible is true).
                this.OnChange("TagOrItemsVisible");
            }
        }

        /// <summary> The remove visible. </summary>
        public bool RemoveVisible
        {
            get
            {
                return this._removeVisible;
            }

            internal set
            {
                this._removeVisible = value;
                this.OnChange("RemoveVisible");
            }
        }

        /// <summary> The max enabled. </summary>
        public bool MaxEnabled
        {
            get
            {
                return this._maxEnabled;
            }

            internal set
            {
                this._maxEnabled = value;
                this.OnChange("MaxEnabled");
            }
        }

        /// <summary> The tag enabled. </summary>
        public bool TagEnabled
        {
            get
            {
                return this._tagEnabled;
            }

            internal set
            {
                this._tagEnabled = value;
                this.OnChange("TagEnabled");
            }
        }

        /// <summary> The items enabled. </summary>
        public bool ItemsEnabled
        {
            get
            {
                return this._itemsEnabled;
            }

            internal set
            {
                this._itemsEnabled = value;
                this.OnChange("ItemsEnabled");
            }
        }

        /// <summary> The coverage enabled. </summary>
        public bool CoverageEnabled
        {
            get
            {
                return this._coverageEnabled;
            }

            internal set
            {
                this._coverageEnabled = value;
                this.OnChange("CoverageEnabled");
            }
        }

        /// <summary>
        ///     The type of number format to display in the amount field. Based on the calc type.
        /// </summary>
        internal NumberBoxFormat AmountFormat
        {
            get
            {
                return this._amountFormat;
            }

            set
            {
                this._amountFormat = value;
                this.OnChange("AmountFormat");
            }
        }

        /// <summary>
        ///     The id of the object this model is for.
        /// </summary>
        public int ID
        {
            get
            {
                return this._fee.ID;
            }
        }

        /// <summary>
        ///     The description text.
        /// </summary>
        public string Description
        {
            get
            {
                return this.DescText;
            }
        }

        /// <summary>
        ///     This must be Flat, Items, Estimate or Labor Hours.
        /// </summary>
        public PermitFeeCalcType PermitFeeType
        {
            get
            {
                return this.CalcTypeConverter(this.CalcTypeItem);
            }
        }

        /// <summary>
        ///     The item list.
        /// </summary>
        public string ItemList
        {
            get
            {
                return this.ItemsText;
            }
        }

        /// <summary> The amount min value. </summary>
        internal double AmountMinValue
        {
            get
            {
                return this._amountMinValue;
            }

            private set
            {
                this._amountMinValue = value;
                this.OnChange("AmountMinValue");
            }
        }

        /// <summary> The amount max value. </summary>
        internal double AmountMaxValue
        {
            get
            {
                return this._amountMaxValue;
            }

            private set
            {
                this._amountMaxValue = value;
                this.OnChange("AmountMaxValue");
            }
        }

        /// <summary> The width of the text for the Remove link. </summary>
        public int RemoveWidth { get; set; }

        /// <summary> The Tag for this FeeModel if this is a Personday type fee. </summary>
        public string SelectedTagName
        {
            get
            {
                return this.TagItem ?? string.Empty;
            }

            internal set
            {
                // A non-empty tag that is not in TagList is appended first, so the combo box can
                // show it. Repeated sets of the same tag do not create duplicates.
                if (!string.IsNullOrEmpty(value))
                {
                    if (!this.TagExists(value))
                    {
                        this.TagList.Add(value);
                    }

                    this.TagItem = value;
                }

                // An empty selection falls back to the first tag when any exist. With no tags,
                // TagItem stays "".
                if (this.SelectedTagName.Length == 0
                    && this.TagList.Count > 0)
                {
                    this.TagItem = this.TagList[0];
                }

                // Written separately because TagItem's setter is skipped when value is empty. This
                // keeps the fee's TagName in sync either way.
                if (this._autoSave)
                {
                    this._fee.TagName = this.GetTagNameForSave();
                }
            }
        }

        private bool IsFromEstimate
        {
            get
            {
                return this._covsFromEstimate != null;
            }
        }

        /// <summary> Whether the fee is shown on the P form or anywhere else. </summary>
        internal bool ShowOnP { get; private set; }

        /// <summary> Whether the remove button should be shown </summary>
        internal bool ShowRemove { get; private set; }

        /// <summary>
        ///     Gets or sets the state in which the feature is operating.
        /// </summary>
        public IXm8State XState { get; set; }

        /// <summary> The window title. </summary>
        internal string Title { get; private set; }

        /// <summary> The add button label. </summary>
        internal string AddLabel { get; private set; }

        /// <summary> The calc type label. </summary>
        internal string CalcLabel { get; private set; }

        /// <summary> The amount label. </summary>
        internal string AmountLabel { get; private set; }

        /// <summary> The items list label. </summary>
        internal string ItemsListLabel { get; private set; }

        /// <summary> The tax as label. </summary>
        internal string TaxAsLabel { get; private set; }

        /// <summary> The button notes label. </summary>
        internal string ButtonNotesText { get; private set; }

        /// <summary> The max label. </summary>
        internal string MaxLabel { get; private set; }

        #endregion Public Properties

        #region Public Methods and Operators

        /// <summary>
        ///     Save the data that can be changed by the viewmodel's get/set methods.
        /// </summary>
        public void Save()
        {
            // Writes every edited value to the fee. Needed when autoSave is false, and harmless
            // when it is true. The calc type is written before SaveCoverage, which checks the
            // fee's calc type.
            PermitFeeCalcType calcType = this.CalcTypeConverter(this.CalcTypeItem);
            this._fee.Description = XState.Translator.AdditionalChargesDescFromDisplay(this.DescText);

            this._fee.CalculationType = calcType;
            this._fee.Amount = this._amount;

            this.SaveCoverage();

            this._fee.ItemList = this.ItemsText;

            this._fee.TagName = this.GetTagNameForSave();
            this._fee.TaxAsType = this.TaxAsItem;
            this._fee.ApplyAddons = this.ApplyAddonsItem;

            // _maxValue is already 0 for Flat, so a Flat fee is always saved with Max 0.
            this._fee.Max = Convert.ToDouble(this._maxValue);
            return;
        }

        /// <summary> The tag name for save. </summary>
        /// <returns>
        ///     string.
        /// </returns>
        private string GetTagNameForSave()
        {
            PermitFeeCalcType calcType = this.CalcTypeConverter(this.CalcTypeItem);
            // A tag name is saved only for PersonDay. Every other calc type stores an empty
            // string.
            return calcType != PermitFeeCalcType.PerPersonDay
                       ? string.Empty
                       : this.XState.Translator.TagTypeDescFromDisplay(this.SelectedTagName);
        }

        /// <summary> The save coverage. </summary>
        private void SaveCoverage()
        {
            // Because saving this data is in a setter, it saves every time either of the
            // fields changes. Watch out for this behavior when looking at the object
            // in the debugger.
            if (!this._fee.IsCalcTypeThatHasACovID)
            {
                return;
            }

            // Coverages from the estimate save by ID. From settings they save by name and base
            // type.
            if (this.IsFromEstimate)
            {
                // this covID still exists in the estimate
                if (this._lastCovID > 0)
                {
                    this._fee.KnownCoverageID = this._lastCovID;
                    return;
                }

                // it is from the estimate, but had one of the
                // coverages that existed in the settings file...
                // It shouldn't have been from the settings file, it should
                // have been from the estimate, but the last coverage 
                // in the FeeList might have been deleted out of the 
                // estimate...
                // hand off coverages are always created in the estimate, so we are
                // assured of not losing that data.
                if (this._covsFromEstimate.Count > 0)
                {
                    this._fee.KnownCoverageID = this._covsFromEstimate[0].Key;
                }
            }
            else
            {
                // The displayed name is turned back into the stored description before the
                // settings lookup, because the settings list is keyed by description, not display
                // text.
                string currentCovDesc = this._translator.CoverageDescFromDisplay(this.CoverageItem);
                
                if (!string.IsNullOrEmpty(currentCovDesc))
                {
                    this._fee.CoverageName = currentCovDesc;

                    CoverageData cov;
                    // If the name is not in settings, CoverageName is still saved but
                    // CoverageBaseType keeps its old value.
                    if (this._covsFromSettings.TryGetValue(currentCovDesc, out cov))
                    {
                        this._fee.CoverageBaseType = cov.Type;
                    }
                }
                else if (this._covsFromSettings.Count > 0)
                {
                    this._fee.CoverageName = this._covsFromSettings.Keys[0] ?? "";

                    this._fee.CoverageBaseType = this._covsFromSettings.Values[0].Type;
                }
            }
        }

        /// <summary>
        ///     Set the focus to the items list box.
        /// </summary>
        public void SetFocusToItemList()
        {
            var onFocus = this.FocusOnItems;

            if (this.ItemsVisible && onFocus != null)
            {
                onFocus(this, null);
            }
        }

        #endregion Public Methods and Operators

        #region Methods

        /// <summary>
        ///     Initialize the resource variables.
        /// </summary>
        private void InitializeResources()
        {
            this.Title = RS.ADDTNL_CHARGES_TITLE;
            this.AddLabel = RS.FEES_ADD;
            this.CalcLabel = RS.FEES_CALC_TYPE;
            this.AmountLabel = RS.FEES_AMOUNT;
            this.ItemsListLabel = RS.FEES_ITEMS_LIST;
            this.TaxAsLabel = RS.FEES_TAX_AS;
            this.ButtonNotesText = RS.FEES_NOTE;
            this.MaxLabel = RS.MAXIMUMS_MAX;
        }

        /// <summary>
        ///     Called when we want to send a notification that a property has changed.
        /// </summary>
        /// <param name="name">Name of the property that has changed.</param>
        protected void OnChange(string name)
        {
            OnPropertyChangedDelegate propertyChanged = this.PropertyChanged;
            if (propertyChanged == null)
            {
                return;
            }

            propertyChanged(name);
        }

        /// <summary> The populate calulation types. </summary>
        private void PopulateCalulationTypes()
        {
            var tempValues = new List<KeyValuePair<PermitFeeCalcType, string>>
                                 {
                                     new KeyValuePair<PermitFeeCalcType, string>(
                                         PermitFeeCalcType.Flat,
                                         RS.FEE_CALC_TYPE_FLAT)
                                 };

            bool showLHCT = this.XState.IsAvailable(AvailableEnum.ExportLH);

            // Each non-Flat type is offered when ExportLH is available, or when the fee already
            // uses that type, so an existing fee always finds its own type in the list. Otherwise
            // CalcTypeConverter would map it to "" and then to Flat.
            if (showLHCT || this._fee.CalculationType == PermitFeeCalcType.PercentOfCoverage)
            {
                // With this availability set, Percentage is never offered, not even for a fee
                // already using it. Such a fee then shows as Flat.
                if (!this.XState.IsAvailable(AvailableEnum.UseValuesInPercentAndSquareCalcOfficeType))
                {
                    string descText = this.XState.IsAvailable(AvailableEnum.UseValuesInPercentCalcType)
                                          ? RS.FEE_CALC_TYPE_COV
                                          : RS.FEE_CALC_TYPE_EST;

                    tempValues.Add(
                        new KeyValuePair<PermitFeeCalcType, string>(PermitFeeCalcType.PercentOfCoverage, descText));
                }
            }

            if (showLHCT || this._fee.CalculationType == PermitFeeCalcType.PercentOfItems)
            {
                tempValues.Add(
                    new KeyValuePair<PermitFeeCalcType, string>(
                        PermitFeeCalcType.PercentOfItems,
                        RS.FEE_CALC_TYPE_ITEMS));
            }

            if (showLHCT || this._fee.CalculationType == PermitFeeCalcType.PerPersonDay)
            {
                tempValues.Add(
                    new KeyValuePair<PermitFeeCalcType, string>(
                        PermitFeeCalcType.PerPersonDay,
                        RS.FEE_CALC_TYPE_PERSON_DAY));
            }

            if (showLHCT || this._fee.CalculationType == PermitFeeCalcType.LaborHours)
            {
                tempValues.Add(
                    new KeyValuePair<PermitFeeCalcType, string>(
                        PermitFeeCalcType.LaborHours,
                        RS.FEE_CALC_TYPE_LABOR_HOURS));
            }

            // The list is refilled in place instead of replaced, so the binding keeps the same
            // instance. One notification follows.
            this.CalcTypeList.Clear();
            
            foreach (var kvp in tempValues)
            {
                this.CalcTypeList.Add(kvp);
            }

            this.OnChange(PROPERTY_CALC_TYPE_LIST);
        }

        /// <summary>
        ///     This method handles the calc type dropdown changing to a new value.
        /// </summary>
        private void ConfigureForCalcType()
        {
            // Recomputes the calc-type-dependent state: amount range and format, items or tag,
            // max, and coverage. The loop confirms that CalcTypeItem maps to an entry in
            // CalcTypeList. If it does not (for example, an empty or unknown item), the method
            // returns early and leaves ranges, enables and the max untouched. Only the amount
            // format is reset, to Amount.
            PermitFeeCalcType ct = PermitFeeCalcType.Flat;

            // The field is set directly, without notification. The single AmountFormat change
            // raised after the ranges are set covers it, so the view sees one update.
            this._amountFormat = NumberBoxFormat.Currency;

            bool found = false;
            foreach (var calcType in this.CalcTypeList)
            {
                if (calcType.Key.Equals(this.CalcTypeConverter(this.CalcTypeItem)))
                {
                    ct = calcType.Key;
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                return;
            }

            // This is captured before any visibility is changed below, so that switching between
            // ItemQuantity and PersonDay carries over the original "items or tag shown" decision
            // instead of the value just overwritten.
            bool showItemsOrTag = this.ItemsVisible || this.TagVisible;

            if (ct == PermitFeeCalcType.PercentOfCoverage || ct == PermitFeeCalcType.PercentOfItems)
            {
                // Percentage and ItemQuantity amounts are rates, limited to -999.99..999.99 and
                // shown as a percent. A flat amount of 5000 therefore cannot survive a switch to
                // Percentage: the next Amount set clamps it to 999.99.
                this.AmountMaxValue = 999.99;
                this.AmountMinValue = -999.99;
                this._amountFormat = NumberBoxFormat.Percent;
            }
            else if (ct == PermitFeeCalcType.Flat)
            {
                this.AmountMaxValue = 99999999.99;
                this.AmountMinValue = -99999999.99;
            }
            else
            {
                bool isLaborHours = ct == PermitFeeCalcType.LaborHours;

                // use decimal places and max field size
                this.AmountMaxValue = 99999999.99;

                // PersonDay and LaborHours cannot be negative. An existing negative amount is
                // zeroed here directly, bypassing the Amount setter, so with autoSave the fee
                // keeps the negative value until Amount is set again or Save runs.
                this.AmountMinValue = 0;

                if (this._amount < 0)
                {
                    this._amount = 0;
                }

                if (isLaborHours)
                {
                    this._amountFormat = NumberBoxFormat.Number;
                }
            }

            // AmountFormat must be announced before Amount so the number box reformats first and
            // then rereads the amount under the new format.
            this.OnChange("AmountFormat");

            // the amount numberbox has all the target formatting set on it, so it will
            // read the model.amount and set the member's value 
            // without requiring us to do anything.
            this.OnChange("Amount");

            // items is only for the ItemQty calc type.
            if (ct != PermitFeeCalcType.PercentOfItems)
            {
                // clear this out when it is not for use, so that no save can occur.
                this.ItemsText = string.Empty;
                // Setting ItemsText to empty with autoSave also clears the fee's ItemList.
                // _lastItemList is not touched, so the text comes back if the user returns to
                // ItemQuantity.
                this.ItemsEnabled = false;

                // unlike the others, we use visibility over items visibility due to the rules
                // in the configure method.
                if (ct == PermitFeeCalcType.PerPersonDay)
                {
                    // Items is hidden only for PersonDay, where the tag takes its place. For Flat,
                    // Percentage and LaborHours the box stays visible but disabled.
                    this.ItemsVisible = false;
                }
            }
            else
            {
                // unlike TagEnabled, this is just based off the calc type.
                this.ItemsEnabled = true;
                // Restores the items text remembered from the constructor or the last ItemsLeave.
                this.ItemsText = this._lastItemList ?? "";
                this.ItemsVisible = showItemsOrTag;
            }

            // Tag Visibility is conditional based on the calc type & the showing checks.
            if (ct == PermitFeeCalcType.PerPersonDay)
            {
                this.TagEnabled = true;
                // Goes through SelectedTagName so that a remembered tag missing from TagList is
                // added to it, and an empty one falls back to the first tag.
                this.SelectedTagName = this._lastTagSelected;
                this.TagVisible = showItemsOrTag;
            }
            else
            {
                // clear this out when it is not for use, so that no save can occur.
                this.TagItem = null;
                this.TagEnabled = false;
                if (ct == PermitFeeCalcType.PercentOfItems)
                {
                    // if this is ItemQty, we want to show Items, not Tag, even if
                    // tag was a valid thing to show.
                    this.TagVisible = false;
                }
            }

            // max is enabled (and thus shown) only for calc types that aren't flat based.
            if (ct == PermitFeeCalcType.Flat)
            {
                // The current max is remembered before it is zeroed, so that Flat -> Percentage ->
                // Flat -> Percentage restores the user's max. Both writes go to the field
                // directly, without ValidateMax or an autoSave write; Save stores the zero.
                this._prevMax = Convert.ToDouble(this._maxValue);

                // clear this out when it is not for use, so that no save can occur.
                this._maxValue = 0;

                this.MaxEnabled = false;
            }
            else
            {
                // With no prior Flat switch, _prevMax still holds the fee's original Max from the
                // constructor.
                this._maxValue = this._prevMax;
                this.MaxEnabled = true;
            }

            // Coverage comes last because CoverageItem's setter with autoSave calls SaveCoverage,
            // which depends on the fee's CalculationType already written by CalcTypeItem.
            this.ConfigureCoverageForCalcType(ct);
        }

        /// <summary> The configure coverage combobox for the calc type specified. </summary>
        /// <param name="calcType">
        ///     The calc type.
        /// </param>
        private void ConfigureCoverageForCalcType(PermitFeeCalcType calcType)
        {
            // Only Flat and Percentage select a coverage. It is restored from _lastCovID or
            // _lastCovName, which EnsureLastCovIsSet guarantees where a coverage exists.
            if (calcType == PermitFeeCalcType.Flat || calcType == PermitFeeCalcType.PercentOfCoverage)
            {
                this.CoverageEnabled = true;

                // set the display value based on the cov ID.
                if (this.IsFromEstimate)
                {
                    foreach (var cov in this.CoverageList)
                    {
                        // Casting assumes the list holds KeyValuePair<int,string>, which
                        // PopulateCoverages guarantees when the coverages come from the estimate.
                        // If no entry matches _lastCovID, CoverageItem keeps its previous value.
                        if (!((KeyValuePair<int, string>)cov).Key.Equals(this._lastCovID))
                        {
                            continue;
                        }

                        this.CoverageItem = ((KeyValuePair<int, string>)cov).Value;
                        break;
                    }
                }
                else
                {
                    this.CoverageItem = this._lastCovName;
                }
            }
            else
            {
                this.CoverageEnabled = false;
                // Clearing the display item for other calc types. With autoSave, SaveCoverage
                // returns early because the fee's calc type has no coverage ID.
                this.CoverageItem = null;
            }
        }

        /// <summary> Populate the coverage list based on whether we have coverages from the estimate or from settings. </summary>
        private void PopulateCoverages()
        {
            if (this.IsFromEstimate)
            {
                this.CoverageList.Clear();
                foreach (KeyValuePair<int, string> kvp in this._covsFromEstimate)
                {
                    this.CoverageList.Add(kvp);
                }
            }
            else
            {
                var keyValues = new List<KeyValuePair<string, string>>(this._covsFromSettings.Count);
                foreach (KeyValuePair<string, CoverageData> setting in this._covsFromSettings)
                {
                    keyValues.Add(new KeyValuePair<string, string>(setting.Key, setting.Value.Name));
                }

                this.CoverageList.Clear();
                foreach (KeyValuePair<string, string> coverage in keyValues)
                {
                    this.CoverageList.Add(coverage);
                }

                this.OnChange(PROPERTY_COVERAGE_LIST);
            }
        }

        /// <summary> Set the selected coverage combobox item. </summary>
        /// <param name="fee">
        ///     The fee.
        /// </param>
        private void SetSelectedCoverage([NotNull] PermitFeeDoc fee)
        {
            if (this.IsFromEstimate)
            {
                if (fee.KnownCoverageID <= 0)
                {
                    return;
                }

                foreach (KeyValuePair<int, string> kvp in this.CoverageList)
                {
                    if (!kvp.Key.Equals(fee.KnownCoverageID))
                    {
                        continue;
                    }

                    this._lastCovID = fee.KnownCoverageID;
                    this.CoverageItem = kvp.Value;
                    break;
                }
            }
            else
            {
                this.CoverageItem = this._translator.CoverageDescToDisplay(fee.CoverageName);
            }
        }

        /// <summary>
        ///     Ensures that _lastCovID is set so that we are in a valid state when user changes calc
        ///     type.
        /// </summary>
        internal void EnsureLastCovIsSet()
        {
            // Returns early when the remembered coverage is already known: a non-zero ID for
            // estimate coverages, or a non-empty name for settings coverages.
            bool isFromEstimate = this.IsFromEstimate;

            // lastCovID is only used in the case that we aren't showing display vals, since
            // nothing would happen if we were showing display vals anyway.
            if (!isFromEstimate || this._lastCovID != 0)
            {
                if (isFromEstimate || !string.IsNullOrEmpty(this._lastCovName))
                {
                    return;
                }
            }

            // whether we have an estimate or a settings file, the combo box item selected
            // should have the desc name used as display val, or null.
            if (this.CoverageItem != null)
            {
                if (isFromEstimate)
                {
                    foreach (KeyValuePair<int, string> kvp in this.CoverageList)
                    {
                        if (!kvp.Value.Equals(this.CoverageItem))
                        {
                            continue;
                        }

                        this._lastCovID = kvp.Key;
                        break;
                    }
                }
                else
                {
                    this._lastCovName = this.CoverageItem;
                }
            }
            else if (this.CoverageList.Count > 0)
            {
                // cov id zero only valid if not showing values, in which case
                // lastCovID is ignored, so setting it is all we need to do.
                object coverageObj = this.CoverageList[0];
                if (isFromEstimate)
                {
                    this._lastCovID = ((KeyValuePair<int, string>)coverageObj).Key;
                }
                else
                {
                    // For settings coverages the key, not the display name, is kept.
                    // ConfigureCoverageForCalcType later assigns it to CoverageItem as is.
                    this._lastCovName = ((KeyValuePair<string, string>)coverageObj).Key;
                }
            }
        }

        /// <summary> Populate the Tag combo box. </summary>
        /// <param name="tags">
        ///     The Tags to populate with.
        /// </param>
        /// <param name="selectedTag">
        ///     The tag to set in the combo box.
        /// </param>
        private void PopulateTags([NotNull] SysDictionary<string> tags, string selectedTag)
        {
            this.TagList.Clear();
            foreach (string tag in tags)
            {
                this.TagList.Add(tag);
            }

            this.SelectedTagName = selectedTag;
        }

        /// <summary> Populate the tax as dropdown. </summary>
        private void PopulateTaxAs()
        {
            this.TaxAsList.Clear();
            this.TaxAsList.Add(RS.FEE_TAX_AS_TYPE_NONE, PermitFeeTaxAsType.None);
            this.TaxAsList.Add(RS.FEE_TAX_AS_TYPE_LABOR, PermitFeeTaxAsType.Labor);
            this.TaxAsList.Add(RS.FEE_TAX_AS_TYPE_MATERIAL, PermitFeeTaxAsType.Material);
            this.TaxAsList.Add(RS.FEE_TAX_AS_TYPE_EQUIPMENT, PermitFeeTaxAsType.Equipment);
            this.OnChange(PROPERTY_TAX_AS_LIST);
        }

        /// <summary> Populate the apply addons dropdown. </summary>
        private void PopulateApplyAddons()
        {
            this.ApplyAddonsList.Clear();
            this.ApplyAddonsList.Add(RS.EWD2_YES, true);
            this.ApplyAddonsList.Add(RS.EWD2_NO, false);
            this.OnChange(PROPERTY_APPLY_ADDONS_LIST);
        }

        /// <summary>
        ///     Check if a Tag exists in the PersonDays Tags list.
        /// </summary>
        /// <param name="value">
        ///     The Tag to check for.
        /// </param>
        /// <returns>
        ///     True if the Tag exists in the list.
        /// </returns>
        private bool TagExists(string value)
        {
            return this.TagList.Contains(value);
        }

        /// <summary>
        ///     Ensure the value the user typed into the numberbox for amount falls within the valid
        ///     range.
        /// </summary>
        private void ValidateAmount()
        {
            // Clamps into [AmountMinValue, AmountMaxValue]. These are both 0 until
            // ConfigureForCalcType has run, so any Amount set before then becomes 0.
            var newValue = Math.Max(this._amount, this.AmountMinValue);

            this._amount = Math.Min(newValue, this.AmountMaxValue);
        }

        /// <summary>
        ///     Ensure the max text box value falls within the valid range.
        /// </summary>
        private void ValidateMax()
        {
            // Max is clamped to 0..999999999.99, whatever the calc type. For example, -5 becomes
            // 0.
            var newValue = Math.Max(this._maxValue, 0);

            this._maxValue = Math.Min(newValue, 999999999.99);
        }

        /// <summary>
        ///     Called when DescText in the ui changes.
        /// </summary>
        /// <param name="currentText">
        ///     The description text.
        /// </param>
        /// <param name="e">
        ///     Not used.
        /// </param>
        internal void DescTextChanged([NotNull] string currentText, EventArgs e)
        {
            // The field is set directly, so there is no autoSave write or property notification.
            // Subscribers of FeeDescChanged receive the text as sender.
            this._descText = currentText;

            var fee = this.FeeDescChanged;
            if (fee != null)
            {
                fee(currentText, e);
            }
        }

        /// <summary>
        ///     Item text box focus lost.
        /// </summary>
        internal void ItemsLeave()
        {
            // Remembered on focus loss, so a later switch back to ItemQuantity restores what the
            // user typed.
            this._lastItemList = this.ItemsText;
        }

        /// <summary> The remove button clicked. </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        internal void RemoveButtonClicked(object sender, EventArgs e)
        {
            var handler = this.RemoveLinkClicked;
            if (handler == null)
            {
                return;
            }

            handler(sender, e);
        }

        /// <summary> The tag name loses focus. </summary>
        internal void TagLeave()
        {
            // Remembered on focus loss, so a later switch back to PersonDay restores the tag.
            this._lastTagSelected = this.SelectedTagName;
        }

        /// <summary> Call the configure method for ui mode. </summary>
        internal void CalcTypeSelectedValueChanged()
        {
            this.ConfigureForCalcType();
        }

        /// <summary> The coverage selected index changed. </summary>
        internal void CoverageSelectedIndexChanged()
        {
            if (this.IsFromEstimate)
            {
                foreach (var cov in this.CoverageList)
                {
                    if (!((KeyValuePair<int, string>)cov).Value.Equals(this.CoverageItem))
                    {
                        continue;
                    }

                    this._lastCovID = ((KeyValuePair<int, string>)cov).Key;
                    break;
                }
            }
            else
            {
                foreach (var cov in this.CoverageList)
                {
                    // Matching is by display name, but _lastCovName stores the display item. The
                    // initial default stores the settings key instead.
                    if (!((KeyValuePair<string, string>)cov).Value.Equals(this.CoverageItem))
                    {
                        continue;
                    }

                    this._lastCovName = this.CoverageItem;
                    break;
                }
            }
        }

        /// <summary> Convert the calc type to a string. </summary>
        /// <param name="format">
        ///     The format.
        /// </param>
        /// <returns>
        ///     The CalcType.
        /// </returns>
        internal PermitFeeCalcType CalcTypeConverter(string format)
        {
            // Display text to calc type. Unknown, empty or null text maps to Flat. Duplicate
            // display texts resolve to the first entry.
            foreach (KeyValuePair<PermitFeeCalcType, string> keyValuePair in this.CalcTypeList)
            {
                if (keyValuePair.Value.Equals(format))
                {
                    return keyValuePair.Key;
                }
            }

            // Flat is also the result before PopulateCalulationTypes has run, while CalcTypeList
            // is still empty.
            return PermitFeeCalcType.Flat;
        }

        /// <summary> Convert the calc type to a string. </summary>
        /// <param name="format">
        ///     The format.
        /// </param>
        /// <returns>
        ///     The calc type string.
        /// </returns>
        internal string CalcTypeConverter(PermitFeeCalcType format)
        {
            // Calc type to display text. A type not in CalcTypeList gives "", which the other
            // overload maps back to Flat.
            foreach (KeyValuePair<PermitFeeCalcType, string> keyValuePair in this.CalcTypeList)
            {
                if (keyValuePair.Key == format)
                {
                    return keyValuePair.Value;
                }
            }

            return "";
        }

        #endregion Methods
    }
}
