/*
 * Backs the page of global estimate changes that gives items a new category, selector and life
 * expectancy. The constructor wires relay commands and starts an asynchronous load of valid
 * category display codes into CatList. SetFieldsForCurrentItem shows the current item's old values
 * and proposes new ones from ChangeItems.Ret. Text and focus commands check the typed category and
 * selector, open smart lists through the ShowCatSL and ShowSelectorSL callbacks, and recompute
 * life expectancy when Ret.UpdateLifeExpectancy is set. OnOK turns the display values back into
 * codes, applies them, saves, then moves to the next valid item or closes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using ItemDoc = Ixrerio.Data.PLDoc.ItemDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.GlobalChanges.Presenter;
using Ixrerio.MP.Proj.Model.CategorySL;
using Core.MP.Model;
using Core.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.MP.GlobalChanges.Model
{
    public class PVCatSelChangeModel : PVBaseModel
    {
        /// <summary>
        /// Set by the view layer; when null, OpenCatSmartList still builds the presenter but
        /// nothing is shown.
        /// </summary>
        internal Action<CatSLPresenter> ShowCatSL;
        internal Action<EDPL, SelectorSLParams> ShowSelectorSL;

        /// <summary>
        /// Raised only when the category smart list closes with a result other than OK.
        /// </summary>
        internal event VoidDelegate SetFocusOnCategory;
         
        internal ICommand CatSLClickedCommand { get; set; }
        internal ICommand CatTextChangedCommand { get; set; }
        internal ICommand CatLostFocusCommand { get; set; }
        internal ICommand SelSLClickedCommand { get; set; }
        internal ICommand SelGotFocusCommand { get; set; }
        internal ICommand SelLostFocusCommand { get; set; }
        internal ICommand SelTextChangedCommand { get; set; }
        
        public PVCatSelChangeModel(GlobalEstChangesItems items) : base(items)
        {
            Init();
        }

        internal List<string> SelList { get { return _selList; } set { _selList = value; OnChange("SelList"); } }
        internal List<string> CatList { get { return _catList; } set { _catList = value; OnChange("CatList"); } }
        /// <summary>
        /// The Old* setters raise no change notification, unlike the Selected*, NewLifeExpectancy,
        /// SelList and CatList setters.
        /// </summary>
        internal string OldCategory { get { return _oldCategory; } set { _oldCategory = value; } }
        internal string OldSelector { get { return _oldSelector; } set { _oldSelector = value; } }
        internal string OldLifeExpectancy { get { return _oldLifeExpectancy; } set { _oldLifeExpectancy = value; } }
        internal string NewLifeExpectancy { get { return _newLifeExpectancy; } set { _newLifeExpectancy = value; OnChange("NewLifeExpectancy"); } }
        internal string SelectedCategory{ get { return _selectedCategory; } set { _selectedCategory = value; OnChange("SelectedCategory"); } }
        internal string SelectedSelector { get { return _selectedSelector;} set { _selectedSelector = value; OnChange("SelectedSelector"); } }

        private void Init() {
            InitCommands();
            InitCategoryList();
        }

        private void InitCommands() {
            CatSLClickedCommand = new RelayCommand(CatSLClicked);
            CatTextChangedCommand = new RelayCommand<TextChangedArgs>(CatTextChanged);
            CatLostFocusCommand = new RelayCommand<RoutedEventArgs>(CatLostFocus);
            
            SelSLClickedCommand = new RelayCommand(SelSLClicked);
            SelGotFocusCommand = new RelayCommand<RoutedEventArgs>(SelGotFocus);
            SelLostFocusCommand = new RelayCommand<RoutedEventArgs>(SelLostFocus);
            SelTextChangedCommand = new RelayCommand<TextChangedArgs>(SelTextChanged);
        }
        
        private void InitCategoryList() {
            // CatList stays null until the callback runs, so IsCatValid returns false for every
            // category until then.
            var edpl = ChangeItems.Edpl;
            edpl.GetValidCategoriesListAsync(edpl.ED.UI.LINLabelFilter,
                                             list => {
                                                 // CatList holds display codes, the same form as
                                                 // SelectedCategory, so IsCatValid compares display
                                                 // text and not raw codes.
                                                 CategoryInfo[] allCategories = list.ToArray();
                                                 CatList = new List<string>();
                                                 foreach(CategoryInfo category in allCategories)
                                                 {
                                                     CatList.Add(category.DisplayCode);
                                                 }
                                             });
        }

        protected override void SetFieldsForCurrentItem() {
            base.SetFieldsForCurrentItem();

            var edpl = ChangeItems.Edpl;
            var translator = edpl.Translator;
            // The old values come from the current item's codes and are translated to display form
            // for the read-only side.
            OldCategory = translator.CatCodeToDisplay(ChangeItems.CurrentItemCat);
            OldSelector = translator.SelCodeToDisplay(ChangeItems.CurrentItemCat, ChangeItems.CurrentItemSel);
            OldLifeExpectancy = ChangeItems.CurrentItemLifeExpectancy.ToString();

            string CategoryCode = ChangeItems.Ret.NewCat;
            SelectedCategory = translator.CatCodeToDisplay(CategoryCode);
            ItemDoc CurrentItem;
            // An empty Ret.NewSel falls back to the current item's own selector.
            string CurrentSel = String.IsNullOrEmpty(ChangeItems.Ret.NewSel)
                                    ? ChangeItems.CurrentItemSel
                                    : ChangeItems.Ret.NewSel;

            // The price list is searched for an item under the new category and that selector; if
            // found its selector is used, otherwise "MISC". Example: selector "X" with no item for
            // NewCat/"X" gives SelectorCode "MISC".
            string SelectorCode = edpl.PL.GetItem(ChangeItems.Ret.NewCat, CurrentSel, out CurrentItem) 
                                    ? CurrentItem.Selector : "MISC"; 
            SelectedSelector = translator.SelCodeToDisplay(CategoryCode, SelectorCode);

            // A new life expectancy is computed only when the run asks for it; otherwise the
            // current item's value is carried over unchanged.
            NewLifeExpectancy = ChangeItems.Ret.UpdateLifeExpectancy
                                    ? GetLifeExpectancyValue(CategoryCode, SelectorCode).ToString()
                                    : ChangeItems.CurrentItemLifeExpectancy.ToString();
        }

        protected override void OnOK() {
            // NewCat must be set first because the selector is translated from display form in the
            // context of the new category.
            ChangeItems.NewCat = Edpl.Translator.CatCodeFromDisplay(SelectedCategory);
            ChangeItems.NewSel = Edpl.Translator.SelCodeFromDisplay(ChangeItems.NewCat, SelectedSelector);
            ChangeItems.NewLifeExpectancy = Convert.ToDouble(NewLifeExpectancy);
            // The callback runs after the change is made: it saves, then either closes with OK
            // when no further valid item exists or reloads the fields for the item it moved to.
            ChangeItems.MakeCatSelChangesForCurrentItem(() => {
                    ChangeItems.SaveChanges();
                    if (!GotoNextValidItem())
                        Close(Result.OK);
                    else
                        SetFieldsForCurrentItem();
                });
        }

        /// <summary>
        /// realSel is left as it is when it is found among the display selectors available for
        /// realCat under the division-type filter; an empty or unlisted selector is replaced with
        /// "MISC".
        /// </summary>
        private void ValidateSelector(string realCat, ref string realSel) {
            bool IsSelectorValid;

            if (String.IsNullOrEmpty(realSel))
                IsSelectorValid = false;
            else {
                string divCode = DivType.GetDivTypeCode(EstData.UI.LINLabelFilter);
                var selList = new List<string>(Edpl.GetAvailableDisplaySels(DivType.GetFilterFromDivTypeCode(divCode, realCat), realCat));
                // BinarySearch gives a meaningful answer only when the list is in ascending order
                // under the default string comparer; a non-negative index means the display
                // selector was found.
                IsSelectorValid = Array.BinarySearch(selList.ToArray(),
                                                      Edpl.Translator.SelCodeToDisplay(realCat, realSel)) >= 0;
            }

            // Example: realSel "" is invalid and becomes "MISC"; a realSel that is already "MISC"
            // is left alone even if it is not in the list.
            if (!IsSelectorValid && realSel != "MISC")
                realSel = "MISC";
        }

        private bool IsCatValid(string cat) {
            // A null CatList, before the asynchronous load finishes, makes every category invalid.
            return CatList != null && Array.BinarySearch(CatList.ToArray(), cat) >= 0;
        }

        /// <summary>
        /// A transfer item is built with the given codes. For a non-MISC selector the default
        /// variation is tried first and its life expectancy used when that succeeds. MISC, or a
        /// failed lookup, falls back to EstData.SetLifeExpectancy filling the item.
        /// </summary>
        private double GetLifeExpectancyValue(string realCat, string realSel) {
            double lifeExpectancy;
            var currItem = TransferItemDoc.Create();
            currItem.Cat = realCat;
            currItem.Sel = realSel;

            if (realSel != "MISC" &&
                Edpl.GetDefaultVariation(currItem, ChangeItems.CurrentRoomID, realCat, realSel, null, 0)) {
                lifeExpectancy = currItem.GetLifeExpectancy();
            }
            else {
                EstData.SetLifeExpectancy(Xm8State, currItem);
                lifeExpectancy = currItem.GetLifeExpectancy();
            }

            return lifeExpectancy;
        }

        private void OpenCatSmartList() {
            // The picker is read-only, uses the price list only when the estimate has one, and
            // applies the same label filter as the rest of the page.
            var filter = new CategorySLParams
                             {
                                 _pl = Edpl.PL,
                                 _EDPL = Edpl,
                                 _usePl = EstData.PriceListAvailable,
                                 _tr = null,
                                 _isReadOnly = true,
                                 _filter = EstData.UI.LINLabelFilter
                             };

            // The current category is passed as the single preselected key; an empty category
            // passes null so nothing is preselected.
            var slModel = new CatSLModel(Xm8State, filter, SmartListModel.SLFlags.CategoriesDialog,
                string.IsNullOrEmpty(SelectedCategory)
                    ? null
                    : new List<object[]> {new object[] {SelectedCategory}});

            var slPresenter = new CatSLPresenter(slModel);
            // The handler is attached before the presenter is handed to the view, so the close is
            // caught even if the view shows it modally.
            slPresenter.WindowClosedEvent += CatSLClosed;

            if (ShowCatSL != null)
                ShowCatSL(slPresenter);
        }

        private void CatSLClosed(PLCatModel model) {
            var catSlModel = model as CatSLModel;
            if (catSlModel != null) {
                if (catSlModel.DialogResult == Result.OK) {
                    // Only the first result is used, even if the list returned several; its code
                    // is translated to display form.
                    if (catSlModel.CParams.CatResults.Count > 0) {
                        string newCat = catSlModel.CParams.CatResults[0].CatResult;
                        SelectedCategory = Xm8State.Translator.CatCodeToDisplay(newCat);
                    }
                }
                else {
                    if (SetFocusOnCategory != null) SetFocusOnCategory();
                }
            }
        }

        private void OpenSelSmartList(string realSel, string realCat) {
            string defSel = string.Empty;
            // MISC is never passed as the default position; the list opens with an empty default
            // instead.
            if (realSel != "MISC") {
                defSel = realSel;
            }

            // The selector picker allows a single choice and no "none" entry.
            var filter = new SelectorSLParams
                             {
                                 _catCode = realCat,
                                 _defPos = defSel,
                                 _pl = Edpl.PL,
                                 _allowMultipleItemSelection = false,
                                 _hasNoneItem = false,
                                 _fromReadOnlyEst = false,
                                 _fromComponent = false,
                                 _filter = EstData.UI.LINLabelFilter
                             };

            if (ShowSelectorSL != null)
                ShowSelectorSL(Edpl, filter);
        }

        private void CatSLClicked() {
            OpenCatSmartList();
        }
        private void CatTextChanged(TextChangedArgs obj) {
            // A category that is in CatList resets the selector to the misc display value, and
            // life expectancy is recomputed for that reset selector when the run updates it.
            if (IsCatValid(SelectedCategory)) {
                var translator = Edpl.Translator;
                SelectedSelector = translator.MiscSelCodeToDisplay;
                string realCat = translator.CatCodeFromDisplay(SelectedCategory);
                if (ChangeItems.Ret.UpdateLifeExpectancy) {
                    NewLifeExpectancy = GetLifeExpectancyValue(realCat, translator.SelCodeFromDisplay(realCat, SelectedSelector)).ToString();
                }
            }
        }
        private void CatLostFocus(RoutedEventArgs eventArgs) {
            // Leaving the box with a category that is not in CatList, including while CatList is
            // still loading, opens the category picker.
            if (!IsCatValid(SelectedCategory)) {
                OpenCatSmartList();
            }
        }

        private void SelGotFocus(RoutedEventArgs obj) {
            // SelList is refreshed only for a valid category; otherwise the dropdown keeps its
            // previous contents.
            if (IsCatValid(SelectedCategory)) {
                string realCat = EstData.Translator.CatCodeFromDisplay(SelectedCategory);
                var divCode = DivType.GetDivTypeCode(EstData.UI.LINLabelFilter);
                SelList = new List<string>(Edpl.GetAvailableDisplaySels(DivType.GetFilterFromDivTypeCode(divCode, realCat), realCat));
            }
        }

        private void SelSLClicked() {
            var translator = EstData.Translator;
            string realCat = translator.CatCodeFromDisplay(SelectedCategory);
            string realSel = translator.SelCodeFromDisplay(realCat, SelectedSelector);
            OpenSelSmartList(realSel, realCat);
        }

        private void SelLostFocus(RoutedEventArgs obj)
        {
            var translator = EstData.Translator;
            string realCat = translator.CatCodeFromDisplay(SelectedCategory);
            string realSel = translator.SelCodeFromDisplay(realCat, SelectedSelector);
            // The selector is snapped to MISC if it is not available, then written back in display
            // form, so the box always holds a translated value after focus leaves.
            ValidateSelector(realCat, ref realSel);
            SelectedSelector = translator.SelCodeToDisplay(realCat, realSel);
        }
        private void SelTextChanged(TextChangedArgs obj) {
            var translator = EstData.Translator;
            string realCat = translator.CatCodeFromDisplay(SelectedCategory);
            // The typed selector is not checked against the available list here; any non-MISC code
            // goes to GetDefaultVariation, and a failed lookup falls back to
            // EstData.SetLifeExpectancy.
            string realSel = translator.SelCodeFromDisplay(realCat, SelectedSelector);
            if (ChangeItems.Ret.UpdateLifeExpectancy) {
                // The raw selector code is used for the life expectancy
                // lookup.
                NewLifeExpectancy = GetLifeExpectancyValue(realCat, realSel).ToString();
            }
        }

        /// <summary>
        /// Takes a raw selector code, for example one chosen in the selector picker, and shows it
        /// translated under the current category.
        /// </summary>
        internal void UpdateSelector(string realSel) {
            string realCat = EstData.Translator.CatCodeFromDisplay(SelectedCategory);
            SelectedSelector = Edpl.Translator.SelCodeToDisplay(realCat, realSel);
        }

        private string _oldCategory;
        private string _oldSelector;
        private string _oldLifeExpectancy;
        private string _selectedCategory;
        private string _selectedSelector;
        private string _newLifeExpectancy;

        private List<string> _catList;
        private List<string> _selList;
    }
}
