/*
 * Builds a pick list of selectors for one category, from one of three sources: summary items
 * already in the estimate, components from the estimate and price-list pair, or items in the price
 * list. Choosing a view in the combo box sets the data mode and which columns show, then GetData
 * runs the loader for that mode. Each loader builds EstimateSelectorSLRow rows, sorts them by
 * display selector, caches them in a field for that mode and passes them to OnDataRetrieved. On
 * the first load, a starting selector, if one was given, becomes the current row. OK records the
 * current row in SelectedRow; Cancel clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data.Res;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Core.MP.Model;
using Core.Data;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Dim;
using Ixrerio.Data.PLDoc;
using Core.Busi.SmartObjects;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.Proj.Model {
    /// <summary>
    /// An active SmartList model for estimate selector rows.
    /// </summary>
    public sealed class EstimateSelectorSmartListModel : SmartListModel {
        /// <summary>
        /// Picks the loader that GetData runs. It starts as Sum and is changed only by the
        /// SetDataAndColumnsFor methods.
        /// </summary>
        enum DataMode {
            Sum,
            Cmp,
            PL,
        }

        private DataMode _currentDataMode = DataMode.Sum;
        /// <summary>
        /// Set in Initialize: any filter other than GroupingLabel makes the list components-only,
        /// with the combo box hidden and a single view.
        /// </summary>
        private bool _cmpOnly; // if true, only components are shown

        /// <summary>
        /// Raised at the end of every GetData call, once the loader has returned. On the
        /// asynchronous price-list path the rows may be delivered after this event fires.
        /// </summary>
        public event Action OnDataRefreshed;

        string _realCategory;
        public string RealCat {
            get { return _realCategory; }
        }
        /// <summary>
        /// The starting selector as a category code, not a display string. OnDataRetrieved uses it
        /// once and then empties it.
        /// </summary>
        string _realSelector;

        private LabelFilters _filterType;

        private EDPL _estDataPriceList;
        public EDPL EDPL {
            get { return _estDataPriceList; }
        }
        public EstData EstData {
            get { return _estDataPriceList.ED; }
        }
        public PriceList PriceList {
            get { return _estDataPriceList.PL; }
        }
        public Translator Translator {
            get { return EstData.Xm8State.Translator; }
        }

        /// <summary>
        /// Set by OnOk from CurrentItem, so it is null if the current item is not an
        /// EstimateSelectorSLRow. OnCancel sets it to null.
        /// </summary>
        public EstimateSelectorSLRow SelectedRow;

        /// <summary>
        /// Returns an empty string when no category was given. Otherwise it is the category code
        /// turned into display form by the estimate's Translator.
        /// </summary>
        public string DisplayCat {
            get { return RealCat == null ? string.Empty : Translator.CatCodeToDisplay(RealCat); }
        }
				/// <summary>
				/// Starts as Cancel in Initialize and becomes OK only in OnOk.
				/// </summary>
				public Result DialogResult { get; private set; }

        public EstimateSelectorSmartListModel(EDPL estDataPriceList, string realCategory, string realSelector, LabelFilters filterType) {
            Initialize(estDataPriceList, realCategory, realSelector, filterType, SLFlags.SL_NONE);
        }
        public EstimateSelectorSmartListModel(EDPL estDataPriceList, string realCategory, string realSelector, LabelFilters filterType, SLFlags flags) {
            Initialize(estDataPriceList, realCategory, realSelector, filterType, flags);
        }

        /// <summary>
        /// The columns must be built before SetUpSelections. In components-only mode
        /// SetUpSelections calls FilterComboBoxSelectionChanged straight away, which sets
        /// visibility on the stored column fields and loads data. The flags passed in are ORed into
        /// the existing Flags, not put in their place.
        /// </summary>
        private void Initialize(EDPL estDataPriceList, String realCategory, string displaySelector, LabelFilters filterType, SLFlags flags) {
            _realCategory = realCategory;
            _realSelector = displaySelector;
            _filterType = filterType;
            _estDataPriceList = estDataPriceList;
            _cmpOnly = !(filterType == LabelFilters.GroupingLabel); // PLCmps, PLCmpsUsedOnly: no LabelFilters member (all 32 bits taken) and nothing in this tree passes such a filter, so those tests (always false here) are left out

            InitializeSmartListColumns();
            Flags |= flags;

						DialogResult = Result.Cancel;

						ShowButtonsPanel = true;
            ShowGroupPanel = false;
            ShowSearchPanel = true;
            ShowRowIndicator = false;
            
            ShowComboBox = !_cmpOnly;
            SetUpSelections();
            // Takes out the add, open, edit and delete buttons and the duplicate, cut, copy, paste
            // and send-to menu items, so the list offers no editing actions on its rows.
            RemoveButtons(new List<ButtonController>() {AddButton, OpenButton, EditButton, DeleteButton});

            CurrentItem = null;

            RemoveOptions(new List<ContextMenuController>() {DuplicateMni, CutMni, CopyMni, PasteMni, SendToMni});

            OtherOptionsMni.AddMenuItem(new ContextMenuController("find", RS.PLWRITER_FIND, OnFind));
        }

        #region EVENT HANDLING
        /// <summary>
        /// Takes CurrentItem before base.OnOk runs, so a caller reading SelectedRow after the
        /// dialog closes sees the row that was current when OK was pressed.
        /// </summary>
        protected override void OnOk() {
            SelectedRow = CurrentItem as EstimateSelectorSLRow;
						DialogResult = Result.OK;
            base.OnOk();
        }
        /// <summary>
        /// Clears both SelectedRow and GetSelectedRows, so a cancelled dialog leaves no selection
        /// behind.
        /// </summary>
        protected override void OnCancel() {
            SelectedRow = null;
            GetSelectedRows = null;

						DialogResult = Result.Cancel;
            base.OnCancel();
        }

        private void OnFind() { }

        #endregion

        /// <summary>
        /// In components-only mode there is one view, and it is loaded at once. Otherwise the
        /// price-list selectors view is always listed first and is the current view. The components
        /// view is added only if the lookup returns at least one component. The summary view is
        /// added only if the estimate has at least one summary item in the category.
        /// </summary>
        private void SetUpSelections() {
            FilteredViews = new List<ViewFilter>();
            if (_cmpOnly) {
                ViewFilter vi = new ViewFilter() { DisplayName = RS.EWD2_PL_COMPONENTS };
                FilteredViews.Add(vi);
                CurrentViewFilter = vi;
                ShowComboBox = false;
                FilterComboBoxSelectionChanged(vi.DisplayName, string.Empty);
            } else {
                ViewFilter vi = new ViewFilter() { DisplayName = RS.EWD2_PL_SELECTORS };
                FilteredViews.Add(vi);

                // This is the same lookup SetUpComponentData runs later; here only the row count
                // is used.
                bool cmpsAvail = EDPL.GetComponentItemData(_filterType, _realCategory).Count > 0;
                SumItemDoc sumDoc;
                bool sumsAvail = EstData.GetFirstSum(_realCategory, null, null, null, SumType.Items, out sumDoc);
                if (cmpsAvail) { FilteredViews.Add(new ViewFilter() { DisplayName = RS.EWD2_PL_COMPONENTS }); }
                if (sumsAvail) { FilteredViews.Add(new ViewFilter() { DisplayName = RS.EWD2_SUM_SELECTORS }); }
                CurrentViewFilter = vi;
            }


        }

        /// <summary>
        /// Matches the chosen view by its display string. A string that matches none of the three
        /// leaves _currentDataMode as it was, so GetData reloads the previous mode, usually from
        /// its cache.
        /// </summary>
        public override void FilterComboBoxSelectionChanged(string addedStr, string removedStr) {
            OkButton.IsEnabled = true;
            ViewButton.IsEnabled = true;

            if (addedStr == RS.EWD2_PL_SELECTORS) {
                SetDataAndColumnsForPL();
            } else if (addedStr == RS.EWD2_PL_COMPONENTS) {
                SetDataAndColumnsForCmp();
            } else if (addedStr == RS.EWD2_SUM_SELECTORS) {
                SetDataAndColumnsForSum();
            }

            GetData(OnDataRetrieved);
        }

        /// <summary>
        /// Rows carry display selectors, so the starting code is translated before the match. If no
        /// row matches, FirstOrDefault leaves CurrentItem null. SelectedKeys still gets the key
        /// pair of 0 and the display selector. Emptying _realSelector afterwards means a later view
        /// change does not move the selection back.
        /// </summary>
        private void OnDataRetrieved(IEnumerable<SmartListRow> rowCollection) {
            RefreshList(rowCollection);
            if (!string.IsNullOrEmpty(_realSelector)) {
                string displaySelector = Translator.SelCodeToDisplay(_realCategory, _realSelector);
                CurrentItem = ListData.Cast<EstimateSelectorSLRow>().FirstOrDefault((plRow) => plRow.Selector == displaySelector);
                SelectedKeys = new List<object[]>() { new object[] { 0, displaySelector } };
                _realSelector = string.Empty;
            }
        }

        /// <summary>
        /// Any value that is not one of the three modes delivers an empty list, so the caller
        /// always gets its callback.
        /// </summary>
        protected override void GetData(Action<IEnumerable<SmartListRow>> OnGetDataComplete) {
            switch (_currentDataMode) {
                case DataMode.Sum:
                SetUpSummaryData(OnGetDataComplete);
                break;
                case DataMode.Cmp:
                SetUpComponentData(OnGetDataComplete);
                break;
                case DataMode.PL:
                SetUpPriceListData(OnGetDataComplete);
                break;
                default:
                OnGetDataComplete(new List<SmartListRow>());
                break;
            }
            SysAction.RunAction(OnDataRefreshed);
        }

        /// <summary>
        /// Cache for the summary view. Once set, later calls return it without walking the estimate
        /// again.
        /// </summary>
        private IEnumerable<SmartListRow> _sumListData;
				/// <summary>
				/// Each summary item in the category becomes one row. Its unit price comes from a
				/// TransferItemDoc filled from that summary, rounded to the estimate's unit-price
				/// decimal places. If the fill does not succeed, the price stays 0. Div and code
				/// are left empty, and the row keeps the summary ID.
				/// </summary>
				private void SetUpSummaryData(Action<IEnumerable<SmartListRow>> onGetDataComplete) {
					if (_sumListData != null) {
						onGetDataComplete(_sumListData);
						return;
					}
					List<SmartListRow> rowCollection = new List<SmartListRow>();
            int defaultSumPriceDecPlaces = EstData.QuickLookup.UnitPriceDecPlaces;

            SumItemDoc sumDoc;
            // The do/while runs only when a first summary exists. Each GetNextSum call replaces
            // sumDoc with the following item until it returns false.
            if (EstData.GetFirstSum(_realCategory, null, null, null, SumType.Items, out sumDoc)) {
                do {
                    TransferItemDoc tidoc = TransferItemDoc.Create();
                    double unitPrice = 0.0d;
                    if (tidoc.GetFromSum(EstData, sumDoc, sumDoc.Act) == ErrorStatus.Success) {
                        unitPrice = tidoc.GetUnitPrice(sumDoc.Act, defaultSumPriceDecPlaces);
                    }
                    int id = sumDoc.ID;
                    string sel = Translator.SelCodeToDisplay(_realCategory, sumDoc.Sel);
                    string act = Translator.ActCodeToDisplay(sumDoc.Act);
                    string desc = Translator.ItemDescToDisplay(_realCategory, sumDoc.Sel, sumDoc.Desc);
                    string unit = Translator.UnitCodeToDisplay(sumDoc.Unit);
                    double unitPriceNum = unitPrice;
                    bool isGreen = sumDoc.IsGreen;
                    string div = string.Empty;
                    string code = string.Empty;

                    SmartListRow display = new EstimateSelectorSLRow(id, sel, desc, unit, act, unitPriceNum, isGreen, div, code);
									rowCollection.Add(display);
								} while (EstData.GetNextSum(_realCategory, null, null, null, SumType.Items, sumDoc, out sumDoc));
            }
            // The cache holds the deferred OrderBy query over rowCollection, not a list, so the
            // rows are sorted again each time the cache is enumerated.
            IEnumerable<SmartListRow> sortedByDisplayRows = rowCollection.OrderBy((display) => ((EstimateSelectorSLRow)display).Selector);
            _sumListData = sortedByDisplayRows;
            onGetDataComplete(_sumListData);
        }


        IEnumerable<SmartListRow> _cmpListData;
				/// <summary>
				/// One row per component in the lookup, using the display selector and description
				/// that GetDispCodes produces. The activity is always the translated form of "+".
				/// The unit price is the component's unit cost. Division and code are filled, while
				/// ID stays 0 and green stays false.
				/// </summary>
				private void SetUpComponentData(Action<IEnumerable<SmartListRow>> onGetDataComplete) {
					if (_cmpListData != null) {
						onGetDataComplete(_cmpListData);
						return;
					}
					List<SmartListRow> rowCollection = new List<SmartListRow>();
					List<CompItemData> cmpDataCol = _estDataPriceList.GetComponentItemData(_filterType, _realCategory);
					
					string catCode = null, selCode = null, itemDesc = null;
					foreach (CompItemData cmp in cmpDataCol) {
						cmp.GetDispCodes(EstData.Xm8State.Translator, out catCode, out selCode, out itemDesc);

						string sel = selCode;
						string desc = itemDesc;
						string unit = Translator.UnitCodeToDisplay(cmp.Unit);
						string act = Translator.ActCodeToDisplay("+");
						double unitPrice = cmp.UnitCost;
						string div = cmp.Div;
						string code = cmp.Code;
						int id = 0;
						bool isGreen = false;
						SmartListRow display = new EstimateSelectorSLRow(id, sel, desc, unit, act, unitPrice, isGreen, div, code);
						rowCollection.Add(display);
					}
					IEnumerable<SmartListRow> sortedByDisplayRows = rowCollection.OrderBy((display) => ((EstimateSelectorSLRow)display).Selector);
					_cmpListData = sortedByDisplayRows;
					onGetDataComplete(_cmpListData);
				}

        IEnumerable<SmartListRow> _plListData;
				/// <summary>
				/// Each item key for the category is split into a selector and a suffix. Keys that
				/// GetItem cannot resolve give no row. For the rest, the item's default activity is
				/// translated, and the price comes from a price-list fill at that display activity,
				/// rounded to 2 places; it stays 0 if the fill fails. After the loop, one extra row
				/// is added for the category's "MISC" selector.
				/// </summary>
				private void SetUpPriceListData(Action<IEnumerable<SmartListRow>> onGetDataComplete) {
					if (_plListData != null) {
						onGetDataComplete(_plListData);
						return;
					}
					bool foundMisc = false;
					List<SmartListRow> rowCollection = new List<SmartListRow>();
					List<string> itemKeys = PriceList.GetItemListForCategory(null, _realCategory);
					foreach (string itemKey in itemKeys) {
						string selCode, suffixCode;
						Item.ExtractCodePieces(itemKey, out selCode, out suffixCode);
						Ixrerio.Data.PLDoc.ItemDoc itemDoc;
						if (PriceList.GetItem(selCode, suffixCode, out itemDoc)) {
							string act = EDPL.GetDefaultActivity(itemDoc);
							// Seeing a "MISC" suffix among the items chooses how the extra MISC
							// row is built after the loop.
							if (suffixCode == "MISC") {
								foundMisc = true;
							}
							TransferItemDoc tidoc = TransferItemDoc.Create();
							string sel = Translator.SelCodeToDisplay(_realCategory, itemDoc.Selector);
							string desc = Translator.ItemDescToDisplay(_realCategory, itemDoc.Selector, itemDoc.Description);
							string unit = Translator.UnitCodeToDisplay(itemDoc.Unit);
							string displayAct = Translator.ActCodeToDisplay(act);
							double unitPrice = 0.0d;
							bool isGreen = itemDoc.IsGreen(act);
							if (tidoc.GetFromPriceList(EDPL.PL, itemDoc, displayAct, ItemFlags.PLItem /* the full price-list item fill; 091 has no Default */, EDPL.ED.Prm.LaborEfficienciesTypeValue) == ErrorStatus.Success) {
								unitPrice = tidoc.GetUnitPrice(displayAct, 2);
							}
							int id = 0;
							string div = string.Empty;
							string code = string.Empty;
							SmartListRow display = new EstimateSelectorSLRow(id, sel, desc, unit, displayAct, unitPrice, isGreen, div, code);
							rowCollection.Add(display);
						}
					}
					if (foundMisc) {
						// The category document arrives in a callback, so the sorting, caching and
						// delivery for this path all happen inside it. The return that follows
						// stops the method's own final onGetDataComplete from delivering a second,
						// empty result.
						EDPL.GetTransferCatDocAsync(_realCategory, 
						(success, catDoc) => {
							// If the category document cannot be fetched, the list is still
							// delivered, without the extra MISC row.
							if (success) {
								string sel = Translator.SelCodeToDisplay(_realCategory, "MISC");
								string desc = Translator.CatDescToDisplay(_realCategory, catDoc.Desc);
								string unit = "EA";
								string displayAct = Translator.ActCodeToDisplay("+");
								double unitPrice = 0.0d;
								bool isGreen = false;
								int id = 0;
								string div = string.Empty;
								string code = string.Empty;
								EstimateSelectorSLRow display = new EstimateSelectorSLRow(id, sel, desc, unit, displayAct, unitPrice, isGreen, div, code);
								rowCollection.Add(display);
							}
							// ToList fixes the sorted order once, unlike the deferred sort used by
							// the other two loaders.
							IEnumerable<SmartListRow> sortedByDisplayRows = rowCollection.OrderBy((display) => ((EstimateSelectorSLRow)display).Selector).ToList();
							_plListData = sortedByDisplayRows;
							onGetDataComplete(_plListData);
						});
						return;
					} else {
						// With no MISC item in the price list, TransferItemDoc.MiscItem builds the
						// MISC entry, and its selector, unit and category description fill the
						// row. The activity is a plain "+" here, not translated.
						TransferItemDoc tiDoc = TransferItemDoc.Create();
						TransferItemDoc.MiscItem(string.Empty, string.Empty, tiDoc, null, PriceList, _realCategory, "MISC");
						string sel = Translator.SelCodeToDisplay(_realCategory, tiDoc.Sel);
						string desc = Translator.CatDescToDisplay(_realCategory, tiDoc.CatDoc.Desc);
						string unit = tiDoc.Unit;
						string displayAct = "+";
						double unitPrice = 0.0d;
						bool isGreen = false;
						int id = 0;
						string div = string.Empty;
						string code = string.Empty;
						EstimateSelectorSLRow display = new EstimateSelectorSLRow(id, sel, desc, unit, displayAct, unitPrice, isGreen, div, code);
						rowCollection.Add(display);
						IEnumerable<SmartListRow> sortedByDisplayRows = rowCollection.OrderBy((display1) => ((EstimateSelectorSLRow)display1).Selector).ToList();
						_plListData = sortedByDisplayRows;
					}
					onGetDataComplete(_plListData);
				}

        private SmartListColumn _idColumn;
        private SmartListColumn _greenColumn;
        private SmartListColumn _divColumn;
        private SmartListColumn _codeColumn;
        
        /// <summary>
        /// Creates nine columns in a fixed order. The ID, green, division and code columns are kept
        /// in fields because the view setup methods switch their visibility. UnitPrice uses the
        /// "C2" currency format, which gives two decimals, right-aligned. The green column uses a
        /// custom cell template.
        /// </summary>
        public void InitializeSmartListColumns() {
            ColumnsList = new List<SmartListColumn>();

            // 196's SmartListColumn takes sortable/groupable/filterable/resizable/visible/read-only;
            // isAscending, isFoundByDefaultSearch and includeInSearchPad have no counterpart there.
            // The ID column is hidden in every view but stays searchable and sortable.
            _idColumn = new SmartListColumn("ID", RS.EWD2_ID, typeof(int), isSortable: true, isGroupable: false, isFilterable: false, isResizable: true, isVisible: false, isReadOnly: true);
            ColumnsList.Add(_idColumn);

            SmartListColumn sel = new SmartListColumn("Selector", RS.EWD2_SEL, typeof(string), isSortable: true, isGroupable: false, isFilterable: false, isResizable: true, isVisible: false, isReadOnly: false);
            sel.Width = 80;
            ColumnsList.Add(sel);

            SmartListColumn desc = new SmartListColumn("Description", RS.EWD2_DESCRIPTION, typeof(string), isSortable: true, isGroupable: false, isFilterable: false, isResizable: true, isVisible: false, isReadOnly: false);
            desc.Width = 300;
            ColumnsList.Add(desc);

            ColumnsList.Add(new SmartListColumn("Unit", RS.EWD2_UNIT, typeof(string), isSortable: true, isGroupable: false, isFilterable: false, isResizable: true, isVisible: true, isReadOnly: true));
            ColumnsList.Add(new SmartListColumn("Activity", RS.EWD2_ACT, typeof(string), isSortable: true, isGroupable: false, isFilterable: false, isResizable: true, isVisible: true, isReadOnly: true));
            SmartListColumn unitPrice = new SmartListColumn("UnitPrice", RS.EWD2_UNIT_PRICE, typeof(double), isSortable: true, isGroupable: false, isFilterable: false, isResizable: true, isVisible: false, isReadOnly: false);
            unitPrice.TextAlignment = System.Windows.TextAlignment.Right;
            unitPrice.FormatString = "C2";
            unitPrice.Width = 60;
            ColumnsList.Add(unitPrice);
            _greenColumn = new SmartListColumn("IsGreen", RS.EWD2_GREEN, typeof(bool), isSortable: true, isGroupable: false, isFilterable: false, isResizable: true, isVisible: true, isReadOnly: true) { HasCustomTemplate = true };
            ColumnsList.Add(_greenColumn);

            _divColumn = new SmartListColumn("Div", RS.EWD2_SEARCHPAD_DIV, typeof(string), isSortable: true, isGroupable: false, isFilterable: false, isResizable: true, isVisible: false, isReadOnly: true);
            ColumnsList.Add(_divColumn);
            _codeColumn = new SmartListColumn("Code", RS.EWD2_CODE, typeof(string), isSortable: true, isGroupable: false, isFilterable: false, isResizable: true, isVisible: false, isReadOnly: true);
            ColumnsList.Add(_codeColumn);
        }

        /// <summary>
        /// The summary view shows the green column and hides division and code. Its print title is
        /// built from the raw category code, not the display form.
        /// </summary>
        private void SetDataAndColumnsForSum() {
            _currentDataMode = DataMode.Sum;
            SmartListPrintTitle = RS.EWD2_SUM_SELECTOR_SL_FOR(_realCategory);

            _idColumn.IsVisible = false;

            _greenColumn.IsVisible = true;

            _divColumn.IsVisible = false;
            _codeColumn.IsVisible = false;
        }

        private void SetDataAndColumnsForPL() {
            _currentDataMode = DataMode.PL;
            // Falls back to a generic title when there is no category or no price list. Otherwise
            // the title uses the display category and the price list's name.
            if (RealCat != null && PriceList != null) {
                SmartListPrintTitle = RS.EWD2_SELECTOR_SL_FOR(DisplayCat, PriceList.PLDoc.PLInfo.Name);
            } else {
                SmartListPrintTitle = RS.EWD2_SELECTOR;
            }
            
            _idColumn.IsVisible = false;

            _greenColumn.IsVisible = true;

            _divColumn.IsVisible = false;
            _codeColumn.IsVisible = false;
        }

        /// <summary>
        /// The component view reverses the column choice: division and code are shown, green is
        /// hidden. The price-list name is wrapped for the title, so a list named Main gives "
        /// (Main)" after the raw category code.
        /// </summary>
        private void SetDataAndColumnsForCmp() {
            _currentDataMode = DataMode.Cmp;
            string plName = string.Format(" ({0})", PriceList.PLDoc.PLInfo.Name);
            SmartListPrintTitle = RS.EWD2_CMP_SL_FOR(_realCategory, plName);

            _idColumn.IsVisible = false;

            _greenColumn.IsVisible = false;

            _divColumn.IsVisible = true;
            _codeColumn.IsVisible = true;
        }
    }
}
