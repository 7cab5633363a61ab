/*
 * Builds the category rows shown in a misc search list and turns an activated row into a new misc
 * line item in the estimate. The constructor stores the EDPL object, turns off dragging and fills
 * the rows at once through RefreshData. RefreshData reads categories from one of two sources: the
 * price list's category document, or a list of lists handed to a callback. On activation, the
 * first selected row's code and description become a transfer item. That item is inserted at the
 * quick entry presenter's insertion index. The presenter is fetched by sending a message through
 * the estimate's messenger and reading back what a handler set on it.
 */
namespace Ixrerio.MP.EWD.ViewModel.Search
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Threading;

    using global::Core.Sys;
    
    using Ixrerio.Busi.EDPL;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Busi.Transfer;
    using Ixrerio.Interface.ITables;
    using Ixrerio.MP.EWD.Model.Search;
    using Ixrerio.MP.EWD.Presenter;

    public class MiscSearchResultsViewModel : SearchResultsBaseViewModel<MiscSearchResultRow>
    {
        /// <summary>
        /// Set only by the constructor; every later method reads ED, PL and Translator from it.
        /// </summary>
        public EDPL EDPL { get; private set; }

        public MiscSearchResultsViewModel([NotNull] EDPL edpl, bool isMIL, Dispatcher dispatcher)
            : base(dispatcher)
        {
            EDPL = edpl;

            AllowDrag = false;

            // Rows are built during construction, so the list has data before it is first shown;
            // calling RefreshData again rebuilds them from the chosen source.
            RefreshData(isMIL);
        }

        public void RefreshData(bool isMil)
        {
            if (isMil)
            {
                CreateMILMiscRows();
            }
            else
            {
                CreateMiscRows();
            }
        }

        /// <summary>
        /// SetRows is reached on every path, so the old rows are replaced, by an empty list when
        /// EDPL, PL or Translator is missing.
        /// </summary>
        public void CreateMiscRows()
        {
            List<MiscSearchResultRow> rows = new List<MiscSearchResultRow>();
            if (EDPL != null && EDPL.PL != null && EDPL.Translator != null)
            {
                Translator translator = EDPL.Translator;
                Data.PLDoc.CategoriesDoc categoriesDoc = EDPL.PL.PLDoc.Categories;
                Data.PLDoc.CategoryDoc categoryDoc;

                // The do/while handles the category GetFirst returned, then advances with GetNext
                // until it reports false; nothing is added when GetFirst fails.
                if (categoriesDoc.GetFirst(out categoryDoc))
                {
                    do
                    {
                        var key = translator.CatCodeToDisplay(categoryDoc.Code);
                        var desc = translator.CatDescToDisplay(categoryDoc.Code, categoryDoc.Desc);
                        // A category is kept only when both its raw code and its translated
                        // display code are non-empty; for example, a code that translates to an
                        // empty string is dropped.
                        if (!string.IsNullOrEmpty(categoryDoc.Code) && !string.IsNullOrEmpty(key))
                        {
                            rows.Add(new MiscSearchResultRow(categoryDoc.Code, key, desc));
                        }
                    }
                    while (categoriesDoc.GetNext(ref categoryDoc));
                }
            }

            SetRows(rows);
        }

        /// <summary>
        /// The nested lists from the callback are flattened into one row list, and SetRows runs
        /// inside the callback, so the rows change only when the callback is invoked.
        /// </summary>
        public void CreateMILMiscRows()
        {
            List<MiscSearchResultRow> rows = new List<MiscSearchResultRow>();
            if (EDPL != null && EDPL.Translator != null)
            {
                var translator = EDPL.Translator;
                EDPL.GetXactContentsCatList((xcCatDescListList, milGroupCount) =>
                {
                    foreach (var xcCatDescList in xcCatDescListList)
                    {
                        foreach (var catDesc in xcCatDescList)
                        {
                            // Null entries and empty codes are skipped before any translation is
                            // attempted.
                            if (catDesc != null && !string.IsNullOrEmpty(catDesc.Code))
                            {
                                var key = translator.CatCodeToDisplay(catDesc.Code);
                                var desc = translator.CatDescToDisplay(catDesc.Code, catDesc.Desc);
                                if (!string.IsNullOrEmpty(key))
                                {
                                    rows.Add(new MiscSearchResultRow(catDesc.Code, key, desc));
                                }
                            }
                        }
                    }
                    SetRows(rows);
                });
            }
        }

        /// <summary>
        /// The category becomes the item's category with the fixed "MISC" code; the description is
        /// assigned after creation, so it replaces whatever the fill delegate set.
        /// </summary>
        private void AddMiscItem(string category, string desc)
        {
            var ed = EDPL.ED;
            TransferItemDoc transferItemDoc = TransferItemDoc.Create();
            TransferItemDoc.MiscItem(ed.Info.LastModifiedUser, ed.Info.User, transferItemDoc, FillMiscItemDelegate, EDPL.PL, category, "MISC");
            transferItemDoc.Desc = desc;

            if (transferItemDoc != null)
            {
                // The message starts empty, and its QuickEntryPresenter is read right after Send,
                // so a handler must fill it in during Send.
                var quickEntryPresenterMessage = new GetQuickEntryPresenterMessage();
                EstimateMessenger
                    .GetMessenger(ed)
                    .Send(quickEntryPresenterMessage);
                QuickEntryPresenter quickEntryPresenter = quickEntryPresenterMessage.QuickEntryPresenter;
                int index = quickEntryPresenter.InsertionIndex;
                LineItemData lineItemData = new LineItemData(EDPL);
                lineItemData.InsertItem(ed.EstItemsGroupMarks, index, transferItemDoc);
                // AcceptItem receives the presenter's ItemsUpdated member so the quick entry view
                // can react once the item is accepted.
                lineItemData.AcceptItem(false, quickEntryPresenter.ItemsUpdated);
            }
        }

        private void FillMiscItemDelegate(TransferItemDoc transferItemDoc)
        {
            var ed = EDPL.ED;
            // Indexes the first group mark, so the estimate must have at least one.
            ed.FillMiscTransferItem(transferItemDoc, ed.EstItemsGroupMarks[0], false);
        }

        protected override void OnRowActivated()
        {
            if (SelectedRows != null)
            {
                // Only the first selected row is added, even when several are selected.
                MiscSearchResultRow searchRow = SelectedRows.FirstOrDefault();
                if (searchRow != null)
                {
                    AddMiscItem(searchRow.Code, searchRow.Description);
                }
            }
        }

        protected override bool RowMatchEvaluator(string searchString, object row)
        {
            MiscSearchResultRow searchRow = row as MiscSearchResultRow;
            if (searchRow != null)
            {
                string desc = searchRow.Description;
                string code = searchRow.Code;
                // Case-insensitive substring match in the current culture on either field; for
                // example "pai" matches a description of "Paint". Null fields never match.
                return (desc != null && desc.IndexOf(searchString, System.StringComparison.CurrentCultureIgnoreCase) != -1)
                    || (code != null && code.IndexOf(searchString, System.StringComparison.CurrentCultureIgnoreCase) != -1);
            }

            return false;
        }
    }

    /// <summary>
    /// Carrier object: it holds no presenter until a message handler assigns one.
    /// </summary>
    class GetQuickEntryPresenterMessage
    {
        public QuickEntryPresenter QuickEntryPresenter { get; set; }
    }
}
