namespace Ixrerio.MP.Proj.Model.CategorySL
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    using Core.Sys;
    using Core.Data;
    using Core.Data.Res;
    using Core.MP.Model;

    using Ixrerio.Busi.EDPL;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Busi.Transfer;
    using Ixrerio.Data;
    using Ixrerio.Data.PLDoc;
    using Ixrerio.Interface.ITables;
    using Ixrerio.Data.ProjPLShared;
    using Ixrerio.MP.Proj.Presenter;

    #endregion

    /// <summary>
    /// Category picker over the valid price-list categories, or over the estimate's own categories
    /// when no price list is in use. On OK it either returns chosen categories in Params.CatResults
    /// or queues items into Params._tr.
    /// </summary>
    public class PLCatModel : CategoryModel
    {
        #region Events

        public delegate void ShowCategoryFormDelegate(CategoryFormPresenter categoryFormPresenter);

        internal event ShowCategoryFormDelegate ShowCategoryForm;

        public event CategorySLModel.CloseFormDelegate CloseForm;

        #endregion

        #region Constructors

        /// <summary>
        /// fromPriceListModule decides whether a multi-row OK queues transfer items or returns
        /// categories.
        /// </summary>
        public PLCatModel(IXm8State xm8State, CategorySLParams param, string name, SLFlags flags,
                     List<object[]> selectedKeys, bool allowAddingToPL, bool fromPriceListModule, bool isDefaultSL)
            : base(xm8State, param, name, allowAddingToPL, isDefaultSL)
        {
            _fromPriceListModule = fromPriceListModule;
            // Runs after the base constructor, so the inherited buttons, menu items and Flags
            // already exist when they are removed or combined here.
            InitSmartList(flags, selectedKeys);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Columns must exist before rows arrive. Buttons and menu entries are removed here, so
        /// later code must not expect OpenButton or the cut, copy, paste and duplicate menu items.
        /// </summary>
        private void InitSmartList(SLFlags flags, List<object[]> selectedKeys)
        {
            InitColumn();

            ShowGroupPanel = false;
            ShowSearchPanel = true;
            ShowComboBox = false;
            ShowButtonsPanel = true;

            ButtonListDockingSide = ButtonListDockSide.Top;

            // *** These controls do not apply to the Estimate Case. ***

            List<Core.Sys.ButtonControllers.ButtonController> removeButtons = new List<Core.Sys.ButtonControllers.ButtonController>() { OpenButton };
            RemoveButtons(removeButtons);

            RemoveOptions(new List<Core.Sys.ContextMenuController>() { CutMni, CopyMni, PasteMni, DuplicateMni });

            // This mni contains Excel import/export controllers, so it must go.
            RemoveSeparator(SendToMni.Name);

            // Add additional flags
            Flags |= (flags | SLFlags.SL_NONE); // FreezeLastControlsAndData: no such flag in 196, nothing reads it

            // Keys in the form { displayCode } mark rows to preselect once data loads; null means
            // nothing is preselected.
            SelectedKeys = selectedKeys;
        }

        /// <summary>
        /// External SmartListModel consumers can call this method to set the data for this model
        /// once the SmartListModel is visible.
        /// </summary>
        public void SmartlistMadeVisible()
        {
            SetData();
        }

        /// <summary>
        /// Internal and external consumers can call this method to reset the data for the object.
        /// </summary>
        private void SetData()
        {
            GetData(RefreshList);
        }

        /// <summary>
        /// Opens the form on a copy of the category (or a new one when cat is null), so edits do
        /// not touch the list's document until the form is accepted.
        /// </summary>
        private void ShowPLCategoryForm(CategoryFormModel.CategoryFormMode mode, CategoryDoc cat)
        {
            string plCode = Params._EDPL.ED.PLCode.Trim();
            plCode = plCode.Trim();
            CategoryDoc vCat = (cat == null) ? new CategoryDoc() : new CategoryDoc(cat);
            PLCategoryFormModel vPl = new PLCategoryFormModel(vCat, mode, plCode, Params._EDPL.ED.Xm8Tables.PriceList, Xm8State);
            CategoryFormPresenter vPlPresenter = new CategoryFormPresenter(vPl);
            // Subscribe before raising ShowCategoryForm; the form may close before the call
            // returns.
            vPlPresenter.WindowClosedEvent += CatFormClosed;

            // With no subscriber the presenter is built but never shown.
            if (ShowCategoryForm != null)
                ShowCategoryForm(vPlPresenter);
        }

        /// <summary>
        /// Either branch must end in GetDataHelper so OnComplete is always called exactly once.
        /// </summary>
        protected override void GetData([NotNull]Action<IEnumerable<SmartListRow>> OnComplete)
        {
            if (Params._usePl)
            {
                // Asynchronous; the callback may run after this method has returned.
                Params._EDPL.GetValidCategoriesListAsync(
                    Params._filter,
                    (CategoryList catList) => GetDataHelper(catList, OnComplete));
            }
            else
            {
                // Without a price list only categories already present in the estimate are
                // offered, and they load synchronously.
                CategoryList newCatList = new CategoryList(Params._EDPL.GetCategoriesCacheEstOnly(Params._filter));
                GetDataHelper(newCatList, OnComplete);
            }
        }

        /// <summary>
        /// Empty selection clears CatResults and returns without closing, so the dialog stays open.
        /// </summary>
        protected override void OnOk()
        {
            List<SmartListRow> rows = null;

            int rowCount = 0;
            if (GetSelectedRows != null) {
                rows = GetSelectedRows();
                rowCount = rows.Count;
            }

            if (rows == null || rowCount == 0)
            {
                Params.CatResults.Clear();
                return;
            }

            Translator translator = Xm8State.Translator;

            // _markedCats is refilled from scratch and sorted, so it never keeps entries from an
            // earlier OK.
            if (Params._markedCats != null)
            {
                Params._markedCats.Clear();

                foreach (CategoryRow row in rows)
                {
                    string code = translator.CatCodeFromDisplay(row.Code);

                    Params._markedCats.Add(code);
                }

                Params._markedCats.Sort();
            }

            // If we are copying tran items from one location to another we don't need to
            // add individual categories here; just add the items to the tran list.
            if (rowCount > 1 && !_fromPriceListModule && Params._pl != null)
            {
                // Multi-select outside the price-list module queues items into the transfer
                // container instead of returning categories. Rows whose code does not resolve to a
                // price-list item are skipped silently.
                for (int i = 0; i < rowCount; ++i)
                {
                    CategoryRow categoryRow = rows[i] as CategoryRow;
                    if (categoryRow == null)
                        continue;
                    string dispCat;
                    string sel;
                    // Splits a display item code into category and selector parts; the category
                    // part is translated separately before lookup.
                    Item.ExtractCodePieces(categoryRow.Code, out dispCat, out sel);
                    string cat = translator.CatCodeFromDisplay(dispCat);
                    string dispItemCode = translator.SelCodeFromDisplay(cat, sel);
                    ItemDoc itemDoc;
                    if (Params._pl.GetItem(cat, dispItemCode, out itemDoc))
                        AddToTransferItem(itemDoc);
                }
            }
            else
            {
                // Send the category back so that I can open the Item List
                // form with the appropriate catgory. Note that more than one -cat is allowed.
                foreach (CategoryRow row in rows)
                {
                    // Lookup order: price-list category first, then the estimate's categories,
                    // then the untranslated USR code. A code matching none of these adds nothing.
                    string catCode = translator.CatCodeFromDisplay(row.Code);
                    CategoryDoc catDoc;
                    if (Params._pl != null && Params._pl.PLDoc.Categories.Get(
                        catCode, out catDoc))
                    {
                        CategoryResult catResult = new CategoryResult()
                        {
                            CatResult = catDoc.Code,
                            CatDesc = catDoc.Desc,
                            SelResult = string.Empty
                        };
                        Params.CatResults.Add(catResult);
                    }
                    else if (!FillCatDataFromEst(catCode))
                    {
                        // Allow the category to be special category for USR items.
                        if(catCode == RS.USR_NOT_TRANSLATED)
                        {
                            CategoryResult catResult = new CategoryResult()
                            {
                                CatResult = catCode,
                                CatDesc = string.Empty,
                                SelResult = string.Empty
                            };
                            Params.CatResults.Add(catResult);
                        }
                    }
                }
            }

            // This calls Close.
            Close(Result.OK);
        }

        /// <summary>
        /// View uses the current row, not the selection. Estimate-only categories are converted to
        /// a price-list category document so the same form can show them.
        /// </summary>
        protected override void OnView()
        {
            CategoryRow row = CurrentItem as CategoryRow;
            if (row != null)
            {
                string catCode = Xm8State.Translator.CatCodeFromDisplay(row.Code);
                // The estimate branch also runs when _usePl is set but _pl is null.
                if (Params._usePl && Params._pl != null)
                {
                    CategoryDoc catDoc;
                    if (Params._pl.PLDoc.Categories.Get(catCode, out catDoc))
                        ShowPLCategoryForm(CategoryFormModel.CategoryFormMode.View, catDoc);
                }
                else
                {
                    Ixrerio.Data.ProjDoc.ProjectDoc projectDoc = Params._EDPL.ED;
                    Ixrerio.Data.ProjDoc.CategoryDoc catDoc;
                    if (projectDoc.Categories.Get(catCode, out catDoc))
                    {
                        CategoryDoc plCatDoc = new Ixrerio.Data.PLDoc.CategoryDoc();
                        Ixrerio.Busi.Transfer.TransferCategoryDoc trCatDoc = new Ixrerio.Busi.Transfer.TransferCategoryDoc();
                        trCatDoc.FillFromProjCat(catDoc);
                        trCatDoc.FillPLCat(Params._pl, plCatDoc);
                        ShowPLCategoryForm(CategoryFormModel.CategoryFormMode.View, plCatDoc);
                    }
                }
            }
        }

        protected override void OnCancel()
        {
            Close(Result.Cancel);
        }

        /// <summary>
        /// Without a CloseForm subscriber the result is discarded.
        /// </summary>
        protected void Close(Result dialogResult)
        {
            if (CloseForm != null)
                CloseForm(dialogResult);
        }

        // Purpose: If category exists in item codes of estimate, return all those item
        // codes.  Note that caller should verify there isn't a special case involved.  For
        // example, "MIL" was added to some estimates before it should have been in the master
        // PL.  Therefore, it was allowed even though it didn't validate.  But it's a special
        // category.
        private bool FillCatDataFromEst(string key)
        {
            // key may be a display or an internal code; it is translated again before lookup.
            key = Params._EDPL.ED.Translator.CatCodeFromDisplay(key);

            Ixrerio.Data.ProjDoc.CategoriesDoc cats = Params._EDPL.ED.Categories;

            Ixrerio.Data.ProjDoc.CategoryDoc catDoc;
            // The return value is ignored; catDoc being non-null decides the result.
            cats.Get(key, out catDoc);
            if (catDoc != null)
            {
                CategoryResult catResult = new CategoryResult();
                catResult.CatResult = catDoc.Code;
                catResult.CatDesc = catDoc.Desc;
                catResult.SelResult = string.Empty;

                Params.CatResults.Add(catResult);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Creates the transfer container on first use, then appends one item priced with its
        /// default activity. Calling it twice for the same item adds it twice.
        /// </summary>
        private void AddToTransferItem([NotNull]ItemDoc itmDoc)
        {
            if (Params._tr == null)
                Params._tr = new TransferContainerDoc();

            string activity = Params._EDPL.GetDefaultActivity(itmDoc);

            // Step 2: Fill some transfer information based on the estimate. The info requires that we
            // go outside the scope of this doc.
            EstData ed = Params._EDPL.ED;
            TransferItemDoc trItm = TransferItemDoc.Create();
            trItm.GetFromPLAsUsedInEstimate(ed.Xm8State, ed, Params._pl, Params._grpID,
                itmDoc, activity, ItemFlags.PLItem /* the full price-list item fill; 091 has no IsFlatPLData */);
            Params._tr.AddItem(trItm);
        }

        /// <summary>
        /// This is called from GetData implementations and saves some typing.
        /// </summary>
        protected void GetDataHelper(CategoryList catList, [NotNull]Action<IEnumerable<SmartListRow>> OnComplete)
        {
            // YQA0000413N6S - Hide "USR" from User
            if (Params._hideUSR)
            {
                // Removes only the first matching entry; the break also keeps the index valid
                // after RemoveAt.
                for (int i = 0; i < catList.Count; ++i)
                {
                    if (catList[i].Code == MiscStrings.MILCategoryCode)
                    {
                        catList.RemoveAt(i);
                        break;
                    }
                }
            }

            // Fill all categories.
            IEnumerable<SmartListRow> rowList = (
              from catInfo in catList
              orderby catInfo.DisplayCode
              select
                  new CategoryRow(
                      catInfo.DisplayCode,
                      catInfo.DisplayDesc)).Cast<SmartListRow>().ToList();

            OnComplete(rowList);
        }

        /// <summary>
        /// Only an accepted PLCategoryFormModel changes state; cancelling leaves the price list and
        /// selection untouched.
        /// </summary>
        private void CatFormClosed(CategoryFormModel model)
        {
            PLCategoryFormModel foo = model as PLCategoryFormModel;
            if (foo != null && foo.DialogAccepted)
            {
                // We replaced the PL in this model with the new one, so sync the EDPL with the new PL
                Params._pl = foo.PL;
                Params._EDPL.PL = foo.PL;
                Params._EDPL.ResetValidCategoriesCache();

                // Put proper category in selected keys so it shows up selected. Fixes bug 18938
                string catCode = foo.DispCatCode;
                // Preselects the edited category by display code, the list's key column.
                SelectedKeys = new List<object[]>() { new object[] { catCode } };

                // Causes the cat to be selected after we refresh list.
                SetSelectKeys();
            }
        }

        #endregion

        #region Private Member Variables

        private bool _fromPriceListModule;

        #endregion Private Member Variables
    }
}
