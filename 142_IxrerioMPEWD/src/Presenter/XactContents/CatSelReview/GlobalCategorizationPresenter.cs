/*
 * Presents a dialog where the user picks a category and a selector for a global recategorization.
 * Each is chosen in its own smart-list dialog, which this presenter builds and hands to the view
 * through the ShowCategorySL and ShowSelectorSL delegates. Each smart list reports back through
 * its WindowClosedEvent, and the handler writes the choice into CurrentCategory or
 * CurrentSelector. Every change to either property re-runs EnableDisableOk, which enables OK only
 * when the category is in CatList and the price list holds an item for the pair. OK passes the
 * empty model to the GlobalRecategorize callback and closes the dialog.
 */
using System;
using System.Collections.Generic;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.Data.Res;
using System.Windows.Input;
using Core.Interface.ITables;
using Core.Sys;
using Core.Data;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.MP.Proj.Presenter.CategorySL;
using System.Collections.ObjectModel;
using System.Linq;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Data.ProjPLShared;
using CategoryDoc = Ixrerio.Data.ProjDoc.CategoryDoc;

namespace Ixrerio.MP.EWD.Presenter.XactContents.CatSelReview
{
    public class GlobalCategorizationPresenter : PresenterDialog<GlobalCategorizationModelStub>
    {

        /// <summary>
        /// Set by the view to display the category smart list; CatSLClicked passes its presenter to
        /// it through SysAction.RunAction.
        /// </summary>
        public Action<CategorySLPresenter> ShowCategorySL;
        /// <summary>
        /// Set by the view to display the selector smart list; while it is null, SelSLClicked opens
        /// nothing.
        /// </summary>
        public Action<EstimateSelectorSmartListPresenter> ShowSelectorSL;

        public GlobalCategorizationPresenter([NotNull] Ixrerio.Busi.EDPL.EDPL edpl)
            : base(new GlobalCategorizationModelStub())
        {
            Edpl = edpl;

            // OK starts disabled and is turned on only by EnableDisableOk once a valid category
            // and selector are chosen.
            OkCommand = new RelayCommand(OnOkCommand) { IsEnabled = false };
            CancelCommand = new RelayCommand(OnCancelCommand);
            CatSLClickedCommand = new RelayCommand(CatSLClicked);
            SelSLClickedCommand = new RelayCommand(SelSLClicked);

        }

        /// <summary>
        /// Invoked with the model when the user confirms with OK.
        /// </summary>
        public Action<GlobalCategorizationModelStub> GlobalRecategorize { get; set; }

        #region Properties

        [NotNull]
        public string Title { get { return RS.GLOBAL_CATEGORIZATION; } }

        [NotNull]
        public List<string> CatList { get; private set; }

        [NotNull]
        public ObservableCollection<string> SelList { get; set; }


        [NotNull]
        public string CurrentCategory
        {
            get { return _currentCategory ?? String.Empty; }

            set
            {
                // Assigning the same value again raises no notifications and skips re-validation.
                if (_currentCategory != value)
                {
                    _currentCategory = value;

                    //Once the Category has changed , we need to evaluate whether 
                    //the existing selector in the UI is valid for the new category.
                    //Yet, to keep the selection smartlist consistent with the UI Selector, we leave it in that state    
                    //until the user explicitly clicks on the SelectorSmartList and re-selects another selector 
                    
                    EnableDisableOk();
                    // IsSelEnabled is derived from the category, so the view has to be told it may
                    // have changed.
                    this.OnChange("IsSelEnabled");
                    this.OnChange("CurrentCategory");
                }
            }
        }

        [NotNull]
        public string CurrentSelector
        {
            get { return _currentSelector ?? String.Empty; }
            // Unlike CurrentCategory, this setter re-validates and raises a change even when the
            // value is the same.
            set
            {
                _currentSelector = value;
                EnableDisableOk();
                OnChange("CurrentSelector");
            }
        }

        private string _currentCategory;
        private string _currentSelector;

        public bool IsSelEnabled
        {
            // A selector can be picked only once the current category is one of the listed
            // categories.
            get { return CatList.Contains(_currentCategory); }
        }

        public Ixrerio.Busi.EDPL.EDPL Edpl { get; set; }

        #endregion Properties

        private void InitCatList([NotNull] Action OnComplete)
        {

            // Display name of the user category code; it is filtered out of the list below.
            var userCat = Edpl.Translator.CatCodeToDisplay(MiscStrings.MILCategoryCode);
            
            // CatList is assigned only inside this callback, so callers read it from OnComplete
            // rather than right after this call.
            Edpl.GetAvailableDisplayCatsAsync(Edpl.ED.UI.LINLabelFilter, delegate(List<string> cats)
            {
                // A null result is treated as no categories, which gives an empty CatList.
                if (cats == null)
                {
                    cats = new List<string>();
                }
                CatList = (from x in cats
                           where x != null && x != userCat
                           select x).ToList();

                // Runs after CatList is assigned, so the continuation sees the filtered list.
                OnComplete();
            });
        }

        #region INotifyPropertyChanged Members

        [NotNull]
        public RelayCommand CancelCommand { get; private set; }

        private void OnOkCommand()
        {
                GlobalRecategorize(this._model);
                // The dialog closes as soon as the callback returns.
                CloseWindow();
        }

        private void OnCancelCommand()
        {
            CloseWindow();
        }

        public void EnableDisableOk()
        {
            //Enable Ok button if the following conditions are valid:
            // -> Category is in Category List Box
            // -> A median Item is found in the PL for the Category / Selector combination
            // -> Selector != blank (we require that the user select a Selector of some sort to be successful here)

            bool isValidCategory = this.CatList.Contains(_currentCategory);

            Ixrerio.Data.PLDoc.ItemDoc dummy;
            // True when the price list has an item for this category and selector pair; the item
            // found is not used.
            bool isValidSelector = Edpl.PL.GetItem(_currentCategory, _currentSelector, out dummy);

            // Rejects a selector equal to the display text of the MISC selector for the current
            // category.
            bool isValidInput = _currentSelector != Edpl.Translator.SelCodeToDisplay(_currentCategory, "MISC");
            
            // IsEnabled is written only when the computed state differs from the current one.
            if (OkCommand.IsEnabled != (isValidCategory && isValidSelector && isValidInput))
            {
                OkCommand.IsEnabled = isValidCategory && isValidSelector && isValidInput;
             }
        }

        #endregion

        public override void Initialized()
        {
        }

        #region GlobalCategorizationCommand
        [NotNull]
        public RelayCommand OkCommand { get; set; }

        [NotNull]
        public ICommand CatSLClickedCommand { get; set; }

        [NotNull]
        public ICommand SelSLClickedCommand { get; set; }

        void SelSLClicked()
        {
         

            // The selector list works with category codes, so the displayed category is translated
            // back to a code first.
            string catAbbrv = Edpl.Translator.CatCodeFromDisplay(CurrentCategory);

            Ixrerio.MP.Proj.Model.SelectorSLParams parms = new Ixrerio.MP.Proj.Model.SelectorSLParams();

           
            parms._catCode = catAbbrv;

            parms._pl = Edpl.PL;

            parms._allowMultipleItemSelection = false;

            parms._filter = Edpl.ED.UI.LINLabelFilter;

            if (ShowSelectorSL != null)
            {
                // The model is scoped to the current category code and to the same label filter
                // used for the category list.
                var model = new Ixrerio.MP.Proj.Model.EstimateSelectorSmartListModel(Edpl, catAbbrv, string.Empty, Edpl.ED.UI.LINLabelFilter);
                EstimateSelectorSmartListPresenter presenter = new EstimateSelectorSmartListPresenter(model);


                // Subscribed before the list is shown, so the user's choice comes back through
                // SelectorSLWindowClosed.
                presenter.WindowClosedEvent += new Presenter<Ixrerio.MP.Proj.Model.EstimateSelectorSmartListModel>.ClosedAction(SelectorSLWindowClosed);

                ShowSelectorSL(presenter);
            }
        }

        private void SelectorSLWindowClosed([NotNull] Ixrerio.MP.Proj.Model.EstimateSelectorSmartListModel selModel)
        {
            // RunFunc is given null as its second argument, so rows may be null; the check below
            // covers that case.
            var rows = SysFunc.RunFunc(selModel.GetSelectedRows, (List<SmartListRow>)null);

            // Only a single selected row changes the selector; no rows or several rows leave it as
            // it is.
            if (rows != null && rows.Count == 1)
            {
                var selectorName = rows[0] as EstimateSelectorSLRow;
                
                // If the row is not a selector row or has no selector, the current selector is
                // kept, though the setter still re-runs validation.
                this.CurrentSelector  = selectorName == null ? CurrentSelector: selectorName.Selector ?? CurrentSelector;
            }

        }

        void CatSLClicked()
        {
    
            // Translated to a code so the category list opens positioned on the current category.
            string catAbbrv = Edpl.Translator.CatCodeFromDisplay(CurrentCategory);

            var parms = new Ixrerio.MP.Proj.Model.CategorySL.CategorySLParams
            {
                _pl = Edpl.PL,
                _EDPL = Edpl,
                _usePl = Edpl.ED.PriceListAvailable,
                _defPos = catAbbrv,
                _tr = null,
                _isReadOnly = false,
                _hasNoneItem = false,
                _allowMultipleCatSelection = false,
                _allowMultipleItemSelection = false,
                _fromReadOnlyEst = false,
                _selIsMIL = true,
                _noMIL = false,
                _milOnly = Edpl.ED.Xm8State.IsXactContentsOnline, 
                _filter = Edpl.ED.UI.LINLabelFilter,
                _allowPLModifications = false,
                //COM 81174: Hide 'Add USR Category' Option in Global Cat Review windows.
                _hideUSR = true  //TRUE means the 'Add USR Category' checkbox is hidden
           };

            var model = new Ixrerio.MP.Proj.Model.CategorySL.CategorySLModel(Edpl.ED.Xm8State, parms, false, Ixrerio.MP.Proj.Model.CategorySL.CategorySLModel.PL_CAT_SL_INDEX);
            var presenter = new CategorySLPresenter(model);

            // Subscribed before showing, so the chosen category returns through CatSLWindowClosed.
            presenter.WindowClosedEvent += new Presenter<Ixrerio.MP.Proj.Model.CategorySL.CategorySLModel>.ClosedAction(CatSLWindowClosed);

            SysAction.RunAction(ShowCategorySL, presenter);
        }

        private void CatSLWindowClosed([NotNull] Ixrerio.MP.Proj.Model.CategorySL.CategorySLModel catModel)
        {
            // Cancel or any other result leaves the category unchanged.
            if (catModel.DialogResult == Core.MP.Model.Result.OK)
            {
                var catParms = catModel.SLParams;

                if (catParms != null)
                {
                    // A selected MIL category takes precedence; otherwise the first category
                    // result is used, and an empty result list changes nothing.
                    CategoryDoc milCat = catParms._milCat;

                    if (milCat != null)
                    {
                        CurrentCategory = milCat.Code;
                    }
                    else if (catParms.CatResults.Count > 0)
                    {
                        this.CurrentCategory = catParms.CatResults[0].CatResult;
                    }
                }
            }
        }



        #endregion
    }
}
