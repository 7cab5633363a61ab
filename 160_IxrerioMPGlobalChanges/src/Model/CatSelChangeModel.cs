/*
 * Collects the category and selector that a global change will assign to estimate items, along
 * with whether to update life expectancy. The constructor starts loading the valid category
 * display codes into CatList through an async callback, then wires up the commands. Typing a
 * category clears the selector, enables the selector and life-expectancy inputs only if the text
 * is in CatList, and loads SelList for that category. The category and selector smart lists write
 * their pick back as display text when they close. EnsureValidity checks the category and then the
 * selector; FillGlobalEstChangesReturn turns the display text back into codes on the shared return
 * object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using ItemDoc = Ixrerio.Data.PLDoc.ItemDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.GlobalChanges.Presenter;
using Ixrerio.Data.Res;
using Core.Data;
using Ixrerio.MP.Proj.Model.CategorySL;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.Busi.EDPL;

namespace Ixrerio.MP.GlobalChanges.Model
{
    public class CatSelChangeModel : IModel
    {
        #region Commands
        internal ICommand CatSLClickedCommand { get; set; }
        internal ICommand CatTextChangedCommand { get; set; }
        internal ICommand SelSLClickedCommand { get; set; }
        #endregion
        /// <summary>
        /// Gets the property name after every setter below runs; while no handler is attached,
        /// changes are not announced.
        /// </summary>
        internal Action<String> OnPropertyChange;
        /// <summary>
        /// Supplied by the view to show the category smart list; if it is unset, OpenCatSmartList
        /// builds the presenter but shows nothing.
        /// </summary>
        internal Action<CatSLPresenter> ShowCatSL;
        internal Action<EstimateSelectorSmartListPresenter> ShowSelectorSL;
        
        
        private readonly EDPL _edpl;
        private readonly IXm8State _xm8State;

        /// <summary>
        /// Shared result object that only FillGlobalEstChangesReturn writes to; other pages' models
        /// may fill other parts of it.
        /// </summary>
        private readonly GlobalEstChangesReturn _ret;

        public CatSelChangeModel(EDPL edpl, GlobalEstChangesReturn ret)
        {
            _edpl = edpl;
            _xm8State = _edpl.ED.Xm8State;

            _ret = ret;

            // Init's callback can run after the constructor returns, so CatList may still be null
            // when a command fires; IsCatValid and IsSelValid treat a null list as invalid.
            Init();
            InitCommands();
        }

        private bool _isVisible;
        internal bool IsVisible
        {
            get { return _isVisible; }
            set { _isVisible = value; OnChange("IsVisible"); }
        }

        /// <summary>
        /// Starts checked, but it only counts when IsLifeExpectancyEnabled is also true;
        /// FillGlobalEstChangesReturn requires both.
        /// </summary>
        private bool _isLifeExpectancy = true;

        internal bool IsLifeExpectancy
        {
            get { return _isLifeExpectancy; }
            set { _isLifeExpectancy = value; OnChange("IsLifeExpectancy"); }
        }

        private bool _shouldShowLifeExpectancy = true;

        internal bool ShouldShowLifeExpectancy
        {
            get { return _shouldShowLifeExpectancy; }
            set { _shouldShowLifeExpectancy = value; OnChange("ShouldShowLifeExpectancy"); }
        }

        /// <summary>
        /// Set together with IsSelEnabled in CatTextChanged, so it is true only while the typed
        /// category is found in CatList.
        /// </summary>
        private bool _isLifeExpectancyEnabled;
        internal bool IsLifeExpectancyEnabled
        {
            get { return _isLifeExpectancyEnabled; }
            set { _isLifeExpectancyEnabled = value; OnChange("IsLifeExpectancyEnabled"); }
        }

        private bool _isSelEnabled;
        internal bool IsSelEnabled
        {
            get { return _isSelEnabled; }
            set { _isSelEnabled = value; OnChange("IsSelEnabled"); }
        }

        private string _selectedSelector;
        internal string SelectedSelector
        {
            get { return _selectedSelector; }
            set { _selectedSelector = value; OnChange("SelectedSelector"); }
        }

        private List<String> _selList;
        internal List<String> SelList
        {
            get { return _selList; }
            set { _selList = value; OnChange("SelList"); }
        }

        /// <summary>
        /// IsCatValid binary-searches this list, so a match is only reliable if the categories
        /// arrive sorted the way the default string comparer orders them.
        /// </summary>
        private List<String> _catList;

        internal List<String> CatList
        {
            get { return _catList; }
            set { _catList = value; OnChange("CatList"); }
        }

        private String _selectedCategory;
        internal String SelectedCategory
        {
            get { return _selectedCategory; }
            set { _selectedCategory = value; OnChange("SelectedCategory"); }
        }

        private void Init()
        {
            // The callback replaces CatList with the categories' display codes, keeping the order
            // in which the callback supplies them.
            _edpl.GetValidCategoriesListAsync(((EstimateDoc)_edpl.ED).UI.LINLabelFilter, categoryList => {
                CatList = new List<String>();
                foreach (CategoryInfo ctatgoryInfo in categoryList)
                {
                    CatList.Add(ctatgoryInfo.DisplayCode);
                }
            });
        }

        private void InitCommands()
        {
            CatSLClickedCommand = new RelayCommand(CatSLClicked);
            CatTextChangedCommand = new RelayCommand<TextChangedArgs>(CatTextChanged);
            SelSLClickedCommand = new RelayCommand(SelSLClicked);
        }

        private void OnChange(String propName)
        {
            Action<String> handler = OnPropertyChange;
            if (handler != null) handler(propName);
        }

        private void OpenCatSmartList()
        {
            // The list opens read-only, with the price list and the same label filter that Init
            // used to load CatList.
            var categorySLParams = new CategorySLParams 
				{
					_pl = _edpl.PL,
                    _EDPL = _edpl,
					_usePl = _edpl.ED.PriceListAvailable,
					_tr = null,
					_isReadOnly = true,
					_filter = ((EstimateDoc)_edpl.ED).UI.LINLabelFilter
				};

            // If a category is already entered, it is passed as a single one-key row so the list
            // opens on it; otherwise null is passed and nothing is preselected.
            var incomingIDs = string.IsNullOrEmpty(SelectedCategory) ? null : new List<object[]>{new object[]{SelectedCategory}};
            var catSL = new CatSLModel(_xm8State, categorySLParams, Core.MP.Model.SmartListModel.SLFlags.SL_NO_AUTO_ADD, incomingIDs);

            var catSLPresenter = new CatSLPresenter(catSL);
            // The close handler is attached before the presenter is handed to the view, so a close
            // triggered while showing is not missed.
            catSLPresenter.WindowClosedEvent += CatSLClosed;
            Action<CatSLPresenter> handler = ShowCatSL;
            if (handler != null) handler(catSLPresenter);
        }

        /// <summary>
        /// Acts only on an OK result with at least one pick; only the first pick is used, converted
        /// from code to display text. Setting SelectedCategory here does not run CatTextChanged.
        /// </summary>
        private void CatSLClosed(PLCatModel model)
        {
            var catSLModel = model as CatSLModel;
            if (catSLModel != null && catSLModel.DialogResult == Core.MP.Model.Result.OK)
            {
                if (catSLModel.CParams.CatResults.Count > 0)
                {
                    String catCode = catSLModel.CParams.CatResults[0].CatResult;
                    SelectedCategory = _xm8State.Translator.CatCodeToDisplay(catCode);
                }
            }
        }


        private void OpenSelSmartList(String realSel, String realCat)
        {
            // This is kind of a hackish logic, since the Translator class decided that MISC selector
            // is equivalent to null, which is not the case here

            string selCode = String.Empty;
            // For example, realSel "MISC" gives an empty selCode, so the selector list opens with
            // no selector preselected.
            if (realSel != "MISC")
            {
                selCode = realSel;
            }

            var estimateSelectorSmartListModel = new EstimateSelectorSmartListModel(_edpl, realCat, selCode, ((EstimateDoc)_edpl.ED).UI.LINLabelFilter );

            var estimateSelectorSmartListPresenter = new EstimateSelectorSmartListPresenter(estimateSelectorSmartListModel);
            estimateSelectorSmartListPresenter.WindowClosedEvent +=new Core.Sys.Presenter<EstimateSelectorSmartListModel>.ClosedAction(SelectorSLWindowClosed);
            SysAction.RunAction(ShowSelectorSL, estimateSelectorSmartListPresenter);
        }

        private void SelectorSLWindowClosed(EstimateSelectorSmartListModel model)
        {
            List<SmartListRow> selectedRows = SysFunc.RunFunc(model.GetSelectedRows, null);
            // A null or empty selection leaves SelectedSelector as it was.
            if (selectedRows == null || selectedRows.Count == 0) return;

            // If the user selects more than one item ignore them
            if (selectedRows.Count == 1)
            {
                var selectorSelected = ((EstimateSelectorSLRow) selectedRows[0]).Selector;
                if (selectorSelected != null)
                {
                    // SelCodeToDisplay needs the category code, so the displayed category is
                    // translated first.
                    var realCat = _edpl.ED.Translator.CatCodeFromDisplay(this.SelectedCategory);
                    SelectedSelector = _edpl.Translator.SelCodeToDisplay(realCat, selectorSelected );
                }
            }
        }

        /// <summary>
        /// For example, with CatList ["ACC","DRY","PNT"], "DRY" is found at index 1 and is valid,
        /// while "DOR" gives a negative result and is invalid.
        /// </summary>
        private bool IsCatValid([NotNull] String cat)
        {
            if (CatList == null) return false;
            var catResult = Array.BinarySearch(CatList.ToArray(), cat);
            return !(catResult < 0);
        }

        /// <summary>
        /// The checks run in order: empty selector, then missing SelList, then the MISC shortcut,
        /// then a binary search of SelList. A null SelList therefore fails even for MISC.
        /// </summary>
        private bool IsSelValid()
        {
            if (String.IsNullOrEmpty(SelectedSelector)) return false;
            if (SelList == null) return false;

            // Misc PL selector is valid
            if (0 == String.CompareOrdinal("MISC", SelectedSelector)) return true;
            var selResult = Array.BinarySearch(SelList.ToArray(), SelectedSelector);

            return (selResult >= 0);
        }

        private void SelSLClicked()
        {
            // Both values are turned from display text into codes, because the selector list works
            // on codes.
            String catCode = _edpl.ED.Translator.CatCodeFromDisplay(SelectedCategory);
            String selCode = _edpl.ED.Translator.SelCodeFromDisplay(catCode, SelectedSelector);

            OpenSelSmartList(selCode, catCode);
        }

        private void CatTextChanged(TextChangedArgs obj)
        {
            // A category edit always drops the earlier selector, because selectors belong to a
            // particular category.
            SelectedSelector = string.Empty;
            // A null new value is checked as an empty string; both enable flags get the same
            // result.
            IsSelEnabled = IsLifeExpectancyEnabled = IsCatValid( obj.NewValue ?? String.Empty );

            String cat = _edpl.ED.Translator.CatCodeFromDisplay(obj.NewValue);

            // The MIL category has a fixed MISC selector: its display text is filled in and the
            // selector input is locked, which also leaves SelList null below.
            if (cat == Data.MiscStrings.MILCategoryCode)
            {
                SelectedSelector = _edpl.ED.Translator.SelCodeToDisplay(cat, "MISC");
                IsSelEnabled = false;
            }

            if (IsSelEnabled)
            {
                // The division type comes from the estimate's label filter and is combined with
                // the category to build the filter for the available selectors.
                var divType = DivType.GetDivTypeCode(((EstimateDoc)_edpl.ED).UI.LINLabelFilter);

                // set the selector list
                SelList = new List<String>(_edpl.GetAvailableDisplaySels(DivType.GetFilterFromDivTypeCode(divType, cat), cat));
            }
            else
            {
                // A null SelList makes IsSelValid fail until a valid category is typed again.
                SelList = null;
            }
        }

        private void CatSLClicked()
        {
            OpenCatSmartList();
        }

		/// <summary>
		/// Call after EnsureValidity has passed; this writes the current choice into the shared
		/// return object.
		/// </summary>
		internal void FillGlobalEstChangesReturn()
		{
			String catVal = _edpl.ED.Translator.CatCodeFromDisplay(SelectedCategory);
			// The category counts as chosen only if its display text translates to a non-empty
			// code.
			if (!String.IsNullOrEmpty(catVal))
			{
				_ret.CatChanged = true;
				_ret.NewCat = catVal;
                _ret.UpdateLifeExpectancy = IsLifeExpectancy && IsLifeExpectancyEnabled;

				String selVal = _edpl.ED.Translator.SelCodeFromDisplay(catVal, SelectedSelector);
				// An empty selector code leaves any NewSel already on the return object unchanged.
				if (!String.IsNullOrEmpty(selVal))
				{
					_ret.NewSel = selVal;
				}
				// Runs after NewSel is set, so the lookup uses the selector just chosen.
				if (_ret.UpdateLifeExpectancy) _ret.NewLifeExpectancy = GetLifeExpectancy(_ret.NewCat, _ret.NewSel);
			}
			else
			{
				// no category chosen, ignore
                _ret.CatChanged = false;
                _ret.UpdateLifeExpectancy = false;
			}
		}

        /// <summary>
        /// Uses the price-list item's life expectancy when the selector is not MISC and the item
        /// exists. Otherwise it falls back to the first depreciation entry for the category, and to
        /// 0 when there is none.
        /// </summary>
        private double GetLifeExpectancy(String cat, String sel)
		{
            double x = 0;

            ItemDoc pi;
			if (sel != "MISC" && _edpl.PL.GetItem(cat, sel, out pi))
			{
				x = pi.LifeExpectancy;
			}
			else
			{
                //  Lif expectancy for misc item is not defined so set it to the value
                // from the first found  item in this category
                var lifeExpectancyItem = _edpl.ED.GetDeprList(cat).FirstOrDefault();
                if (lifeExpectancyItem != null)
                {
                    x = lifeExpectancyItem.LifeExpectancy;
                }
			}
            return x;
		}

        /// <summary>
        /// Returns false after opening the list that needs a new pick; the caller should check
        /// again after the user chooses. Returns true only if both checks pass.
        /// </summary>
        internal bool EnsureValidity()
        {
            if (!IsCatValid(SelectedCategory ?? String.Empty))
            {
                //first categories are validated
                OpenCatSmartList();
                return false;
            }

            if (!IsSelValid())
            {
                //and then selectors
                OpenSelSmartList(SelectedSelector, _edpl.ED.Translator.CatCodeFromDisplay(SelectedCategory));
                return false;
            }

            return true;
        }
    }
}
