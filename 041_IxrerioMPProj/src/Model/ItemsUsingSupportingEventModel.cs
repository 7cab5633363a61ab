/*
 * Builds a view-only grid of the summary items whose summary assemblies use one supporting event.
 * The constructor stores the EDPL and the event document, then builds the list. That step trims
 * the context menu, hides the panels, defines five columns, collects rows and passes them to the
 * base list. Rows come from walking the estimate's assemblies that use the event's ID and taking
 * each assembly's summary item, with one row per item ID. Rate is read from the event afterwards,
 * using the estimate's labor efficiencies type.
 */
namespace Ixrerio.MP.Proj.Model
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Core.Data;
    using Core.MP.Model;
    using Core.Sys;
    using Ixrerio.Busi.EDPL;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Data.Res;

    /// <summary>
    /// Model for modal to view items that use a supporting event
    /// </summary>
    public class ItemsUsingSupportingEventModel : SmartListModel
    {
        /// <summary> ctor </summary>
        /// <param name="edpl"> edpl </param>
        /// <param name="suppEventDoc"> supporting event </param>
        public ItemsUsingSupportingEventModel(EDPL edpl, SuppEventDoc suppEventDoc)
        {
            // Both fields are set before InitializeSmartList, because FillSmartList and
            // AddToSummaryList read them while building rows.
            _edpl = edpl;
            _suppEventDoc = suppEventDoc;
            this.InitializeSmartList();

            this.Rate = suppEventDoc.GetRate(edpl.ED.LaborEfficienciesType);
        }

        void InitializeSmartList()
        {
            // Copy, cut, paste and duplicate are removed from the row menu, and the delete key is
            // turned off below, which leaves the rows for viewing only.
            RemoveOptions(new List<ContextMenuController> { CopyMni, CutMni, PasteMni, DuplicateMni });

            // as no search need to be done if no record exists , so button panel not required
            ShowButtonsPanel = false;
            ShowSearchPanel = false;
            DeleteKeyEnabled = false;

            // HideSortDeletedRowsOption is set to because no backgrounds task is running which changes the data silently.
            this.Flags = SLFlags.SL_NONE; // SLF (AllowRecDel, ShowSN, HideSortDeleteOptions) binds nowhere; 196's SLFlags has no flag of these meanings
            // Each column is keyed by one of the row class's COL_ constants, the same names its
            // GetColVal switches on.
            this.InitializeSmartListColumns();

            List<SmartListRow> rows = new List<SmartListRow>();

            // add the options
            IEnumerable<ItemUsingSupportingEventRow> data = this.FillSmartList();

            // The derived rows are copied into a List<SmartListRow>, the type handed to
            // SetListData.
            foreach (ItemUsingSupportingEventRow row in data)
            {
                rows.Add(row);
            }

            // set the new data
            base.SetListData(rows);
        }

        private void InitializeSmartListColumns()
        {
            // The ID column is always hidden. It holds the summary item ID, which is also the
            // row's key column.
            ColumnsList.Add(new SmartListColumn(ItemUsingSupportingEventRow.COL_ID, "Key", typeof(int), false, false, false, false, false, true) { AlwaysHidden = true });
            ColumnsList.Add(new SmartListColumn(ItemUsingSupportingEventRow.COL_CAT, RS.CAT_COL, typeof(string), true, false, false, true, true, true) { MinWidth = 45 });
            ColumnsList.Add(new SmartListColumn(ItemUsingSupportingEventRow.COL_SEL, RS.SEL_COL, typeof(string), true, false, false, true, true, true) { MinWidth = 75 });
            ColumnsList.Add(new SmartListColumn(ItemUsingSupportingEventRow.COL_ACT, RS.ACT_COL, typeof(string), true, false, false, true, true, true) { MinWidth = 40 });
            ColumnsList.Add(new SmartListColumn(ItemUsingSupportingEventRow.COL_DESC, RS.IXRERIO_DESC, typeof(string), true, false, false, true, true, true) { MinWidth = 200, Width = 325 });
        }

        /// <summary>
        /// Set once in the constructor from the event's GetRate for the estimate's labor
        /// efficiencies type.
        /// </summary>
        internal double Rate { get; private set; }

        internal EstimateUIDoc UIDoc
        {
            get
            {
                return this._edpl.ED.UI;
            }
        }

        internal string SuppEventCode
        {
            get
            {
                return _suppEventDoc.Code;
            }
        }

        private IEnumerable<ItemUsingSupportingEventRow> FillSmartList()
        {
            EstData est = _edpl.ED;
            int suppEventID = _suppEventDoc.ID;
            ObservableCollection<ItemUsingSupportingEventRow> summaryList = new ObservableCollection<ItemUsingSupportingEventRow>();

            SumAssemblyDoc sumDoc;
            // When no assembly uses the event, the first lookup returns false and an empty list is
            // returned. Otherwise the do-while processes the current assembly before asking for
            // the next one after it.
            if (est.GetFirstSumAsmUsingSpt(suppEventID, out sumDoc))
            {
                SumItemDoc sumItem = null;
                do
                {
                    // An assembly without a summary item adds nothing.
                    if (sumDoc.GetSumItem(out sumItem))
                        AddToSummaryList(sumItem, summaryList);

                } while (est.GetNextSumAsmUsingSpt(suppEventID, sumDoc, out sumDoc));
            }

            return summaryList;
        }

        private void AddToSummaryList(SumItemDoc sumItem, IList<ItemUsingSupportingEventRow> summaryList)
        {
            int SumDocID = sumItem.ID;

            // This linear scan skips duplicates. For example, if two assemblies both yield summary
            // item 7, only the first one adds a row for 7.
            for (int i = 0; i < summaryList.Count; i++)
            {
                ItemUsingSupportingEventRow row = summaryList[i];

                if (row.ID == SumDocID)
                    return;
            }

            var t = _edpl.Translator;
            // The category, selector, activity and description all use the ToDisplay
            // conversions.
            string catCodeDisplay = t.CatCodeToDisplay(sumItem.Cat);
            string selCodeDisplay = t.SelCodeToDisplay(sumItem.Cat, sumItem.Sel);
            SumItemDoc mstItemDoc;
            string actCodeDisplay = null, descCodeDisplay = null;

            // Category and selector come from the summary item itself, but activity and
            // description come from the item looked up again by ID. If that lookup fails, those
            // two stay null.
            if (_edpl.ED.Get(sumItem.ID, out mstItemDoc))
            {
                actCodeDisplay = t.ActCodeToDisplay(mstItemDoc.Act);
                descCodeDisplay = t.ItemDescToDisplay(mstItemDoc.Cat, mstItemDoc.Sel, mstItemDoc.Desc);
            }

            ItemUsingSupportingEventRow row1 = new ItemUsingSupportingEventRow(SumDocID,
                catCodeDisplay, selCodeDisplay, actCodeDisplay, descCodeDisplay);

            summaryList.Add(row1);
        }

        EDPL _edpl;
        SuppEventDoc _suppEventDoc;
    }
}
