/*
 * Provides the shared base of a quick entry row. It holds the row's LineItemData, the translator
 * and dispatcher captured at construction, and the TransferItemDoc whose values the row shows.
 * Derived rows raise PropertyChanged through OnChange using the PROPERTY_ names, and SaveItem
 * forwards to the overridable OnSavingItem, which does nothing here. GetTagValue formats a tag for
 * display, FormatDepreciationSummary builds the depreciation text, and UnitCollection loads a unit
 * list on first use, shared per thread.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Core.Data;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Core.Interface.ITables;

namespace Ixrerio.Busi.EDPL {
    /// <summary>
    /// presentation row for quick entry view model
    /// </summary>
    public abstract class QuickEntryRowBase : IQuickEntryRowBase, INotifyPropertyChanged {
        protected const int NUMBER_PRICE_DECIMAL_PLACES = 3;

        #region Property Event Names
        /// <summary>
        /// Each value is the name of the property it reports, not always the constant's own
        /// wording: PROPERTY_ACTIVITY is "SelectedActivity" and PROPERTY_PWI_ENABLED is
        /// "IsPWIEnabled".
        /// </summary>
        public const string PROPERTY_CATEGORY = "Category";
        public const string PROPERTY_SELECTOR = "Selector";
        public const string PROPERTY_ACTIVITY = "SelectedActivity";
        public const string PROPERTY_DESCRIPTION = "Description";
        public const string PROPERTY_COVERAGE = "Coverage";
        public const string PROPERTY_LABOR_MINIMUM = "LaborMinimum";
        public const string PROPERTY_ASSOCIATIONS = "Associations";
        public const string PROPERTY_ITEM_TOTAL = "ItemTotal";
        public const string PROPERTY_REPORTED_COST = "ReportedCost";
        public const string PROPERTY_IS_STRIKEOUT = "IsStrikeOut";
        public const string PROPERTY_USE = "Use";
        public const string PROPERTY_SALVAGE = "Salvage";
        public const string PROPERTY_CAN_SALVAGE = "CanSalvage";
        public const string PROPERTY_DEPRECIATION = "Depreciation";
        public const string PROPERTY_PWI_ENABLED = "IsPWIEnabled";
        public const string PROPERTY_IS_LABOR_MINIMUM_ENABLED = "IsLaborMinimumEnabled";
        public const string PROPERTY_RCV = "RCV";
        public const string PROPERTY_ACV = "ACV";
        public const string PROPERTY_SALES_TAX="SalesTax";
        public const string PROPERTY_IS_TAX_INCLUDED="IsTaxIncluded";
        public const string PROPERTY_PWI = "PWI";
        public const string PROPERTY_CALC = "Calc";
        public const string PROPERTY_QUANTITY = "Quantity";
        public const string PROPERTY_UNIT = "Unit";
        public const string PROPERTY_REFRESH_IMAGE_SOURCE = "RefreshImageSource";
        public const string PROPERTY_IS_BOLD = "IsBold";
        public const string PROPERTY_IS_UNDERLINE = "IsUnderline";

        #endregion

        #region Uri's

        /// <summary>
        /// WPF pack-style resource paths of the form /Assembly;component/path.
        /// </summary>
        public const string REFRESH_SEARCH_IMG_SRC = "/Ixrerio.UI.EWD;component/Resources/search_btn.png";
        public const string REFRESH_IMAGE_FOUND_SRC = "/Ixrerio.UI.EWD;component/Resources/results_fnd.png"; 
        public const string REFRESH_SEARCH_BUSY_SRC = "/Core.UI;component/Resources/busy_indicator.png";
        public const string REFRESH_SEARCH_NO_RESULTS_SRC = "/Ixrerio.UI.EWD;component/Resources/NoResults.png";
        public const string ITEM_PROPERTIES_URI = "/Ixrerio.UI.EWD;component/Resources/SktOpts.jpg";
        #endregion

        /// <summary>
        /// Static, so one presenter factory is shared by every row and must be set from outside
        /// before derived rows use it.
        /// </summary>
        public static ILinGetPresenter LinGet { get; set; }

        protected readonly Ixrerio.Interface.ITables.Translator _translator;
        protected readonly System.Windows.Threading.Dispatcher _dispatcher;

        /// <summary>
        /// Creates a quick entry row given a Line Item. This method should only be called internally
        /// via LinGetPresenter.
        /// </summary>
        /// <param name="lineItemData">line item</param>
        protected QuickEntryRowBase(LineItemData lineItemData, System.Windows.Threading.Dispatcher dispatcher) {
            LineItemData = lineItemData;
            _translator = lineItemData.EstDataPriceList.ED.Xm8State.Translator;
            _dispatcher = dispatcher;
        }

        /// <summary>
        /// Runs the first constructor before storing the given item.
        /// </summary>
        protected QuickEntryRowBase(LineItemData lineItemData, TransferItemDoc transferItem, System.Windows.Threading.Dispatcher dispatcher)
            : this(lineItemData, dispatcher)
        {
            TransferItemDoc = transferItem;
        }

        [NotNull] public LineItemData LineItemData { get; private set; }
        /// <summary>
        /// Each of these walks from LineItemData on every read, so it follows whatever
        /// LineItemData.EstDataPriceList returns at that moment.
        /// </summary>
        [NotNull] public EDPL EstDataPriceList { get { return LineItemData.EstDataPriceList; } }
        [NotNull] public EstData EstData { get { return EstDataPriceList.ED; } }
        [NotNull] public Ixrerio.Interface.ITables.Translator Xm8Translator { get { return EstData.Translator; } }
        public TransferItemDoc TransferItemDoc { get; protected set; }
        public bool ShowItemPropertiesBtn { get; protected set; }

        /// <summary>
        /// Public entry for saving; derived rows do their work in OnSavingItem.
        /// </summary>
        public void SaveItem() {
            OnSavingItem();
        }

        /// <summary>
        /// Converts the display name to the tag's type description with the translator, then looks
        /// that up through GetTagValue.
        /// </summary>
        public string GetTagValueByDisplayName(string tagDisplayName) {
            return GetTagValue(_translator.TagTypeDescFromDisplay(tagDisplayName));
        }

        /// <summary>
        /// Returns the string value of the tag; can be null if not found or if data was null.
        /// </summary>
        
        public string GetTagValue(string tagName) {
            // Returns null when the tag is missing or when EstData.IsCustomColumns is false,
            // whatever the tag holds. A Currency double uses the culture's currency format, and a
            // Number double uses "F" with the culture's default decimals, so 1234.5 becomes
            // "1234.50" where that default is two.
            Tag tag = TransferItemDoc.Tags.GetTagByName(tagName);
            if (tag == null || !EstData.IsCustomColumns) {
                return null;
            }

            var value = tag.GetValue();
            if (tag.Type == TagTypeEnum.Currency && value is double) {
                return ((double)value).ToString("C");
            }
            if (tag.Type == TagTypeEnum.Number && value is double) {
                return ((double)value).ToString("F");
            }
            // Date and DateTime tags show only the short date. A value that is not an XWDateTime
            // falls through to ToString.
            if (tag.Type == TagTypeEnum.Date || tag.Type == TagTypeEnum.DateTime) {
                var date = value as XWDateTime;
                if (date != null) {
                    return date.Date.ToShortDateString();
                }
            }

            // Any other type, or a value of an unexpected kind, uses ToString; a null value gives
            // null.
            return value != null ? value.ToString() : null;
        }

        /// <summary>
        /// [ThreadStatic] gives each thread its own list, shared by every row on that thread;
        /// without an initializer it starts null on each thread.
        /// </summary>
        [CanBeNull]
        [ThreadStatic]
        private static ObservableCollection<UnitOfMeasureInfo> _unitCollection; 
        /// <summary>
        /// The first read on a thread starts the load and returns the still-empty list created by
        /// FillUnitCollectionAsync. When the callback runs, the field on the thread running it is
        /// replaced by the list the callback passes, so later reads return that instance.
        /// </summary>
        public ObservableCollection<UnitOfMeasureInfo> UnitCollection {
            get {
                if (_unitCollection == null) {
                    FillUnitCollectionAsync();
                }
                return _unitCollection;
            }
        }


        private void FillUnitCollectionAsync()
        {
            // Assigned before the call, so reads made while loading get a non-null list and do not
            // start another load.
            _unitCollection = new ObservableCollection<UnitOfMeasureInfo>();
                LinActions.GetUnitOfMeasuresAsyn(EstData.Xm8State, _unitCollection, delegate(ObservableCollection<UnitOfMeasureInfo> infos)
                {
                    _unitCollection = infos; 
                }
                    );
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copying the delegate to a local first means a subscriber detaching between the null
        /// check and the call cannot cause a null invocation.
        /// </summary>
        protected void OnChange(string name) {
            var handler = PropertyChanged;
            if (handler != null) {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion

        /// <summary>
        /// RS.EWD2_MULTI and RS.GLOBAL_UNKNOWN pass through unchanged. Any other text is replaced
        /// according to DeprecType: Age gives years to two decimals plus RS.EWD_YEAR, Amount gives
        /// two-decimal currency, and Percent divides Deprec by 100 for "p2", so 25 shows as 25.00%
        /// in en-US. Other types keep the input. Non-recoverable items get angle brackets and
        /// recoverable ones get parentheses, e.g. "&lt;25.00%&gt;" versus "(25.00%)".
        /// </summary>
        protected string FormatDepreciationSummary(string depreciation) {
            if (depreciation != RS.EWD2_MULTI && depreciation != RS.GLOBAL_UNKNOWN) {
                switch (TransferItemDoc.DeprecType) {
                    case Core.Data.Estimation.DeprecType.Age:
                        depreciation = TransferItemDoc.Age.ToString("n2") + " " + RS.EWD_YEAR;
                        break;
                    case Core.Data.Estimation.DeprecType.Amount:
                        depreciation = TransferItemDoc.Deprec.ToString("c2");
                        break;
                    case Core.Data.Estimation.DeprecType.Percent:
                        depreciation = (TransferItemDoc.Deprec/ 100.0).ToString("p2");
                        break;
                }
            }

            var formattedSummary = "<" + depreciation + ">";
            if (TransferItemDoc.Recoverable) {
                formattedSummary = "(" + depreciation + ")";
            }

            return formattedSummary;
        }

        /// <summary>
        /// Empty here, so SaveItem does nothing unless a derived row overrides this.
        /// </summary>
        protected virtual void OnSavingItem() { }
    }
}
