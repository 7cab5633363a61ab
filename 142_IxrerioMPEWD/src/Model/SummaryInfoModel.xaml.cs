/*
 * Keeps a grid of grouping rows in step with the line items attached to one summary item. Each row
 * shows the calc, quantity and depreciation of that summary's line items in its group. On
 * construction the summary item is loaded and every row is filled from the quick-lookup links of
 * `_summaryID`, either recursively for a tree or in order for a flat list. A calc edit is checked
 * by `IsCalcValid`, then applied by `CalcEditEnded`, which appends, modifies or deletes the line
 * item. After that `UpdateRow` refreshes the row and its group subtotal. `NeedsDefaultCalc` must
 * run before `AddItem` for expert calcs, because it caches the evaluated transfer item whose
 * variables `AddItem` copies. `_summaryID` can change after a modify, so it is re-read from the
 * line item before rows are refreshed.
 */
using System;
using Core.Sys;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.MP;
using static Core.Sys.NumberFormats;
using Sketch.Interface;
using Ixrerio.Busi.EDPL;
using Sketch.MP.Settings;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.Data;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.Dim;
using Core.Data.Estimation;
using Ixrerio.Data.Res;
using System.Windows.Threading;


namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// The summary group data function.
    /// </summary>
    public class SummaryInfoModel : GroupingControlModel
    {
        /// <summary>
        /// Upper bound on an evaluated quantity; `GetCalc` rejects anything larger, so 10000000
        /// fails while 9999999.99 passes.
        /// </summary>
        private const double MaxQty = 9999999.99;

        /// <summary>
        /// Written by `NeedsDefaultCalc` and read by `AddItem`. The flag is reset on every
        /// `NeedsDefaultCalc` call, but `_defCalcTrItem` keeps its last value until the next expert
        /// default calc.
        /// </summary>
        private bool _lastDefCalcWasXpert;
        private TransferItemDoc _defCalcTrItem;
        /// <summary>
        /// Loaded only when a summary id is given; while it is null, `SetRowValues` makes every
        /// single-item calc read-only.
        /// </summary>
        private SumItemDoc _sumItem;

        /// <summary>
        /// Notifies when the summary edit total changes.
        /// </summary>
        public event Action<int> SummaryEditTotalChanged;

        /// <summary>
        /// Text placed in the calc and depreciation cells when a group holds more than one line
        /// item.
        /// </summary>
        readonly string _szMult = RS.EWD2_MULTI;

        /// <summary>
        /// Summary mode is on only for a summary id above -1, and the base class receives that id.
        /// The model is read-only if the caller asks or the estimate itself has a read-only status.
        /// </summary>
        public SummaryInfoModel([NotNull] Dispatcher dispatcher, [NotNull] EDPL edpl,
                                                        LineItemData lineItemData, int summaryID, bool readOnly, bool isExpressView) :
                                                        base(dispatcher, edpl, lineItemData, summaryID > -1, summaryID, isExpressView)
        {
            // setup the screen with defined settings
            IsReadOnly = readOnly || edpl.ED.IsReadOnlyStatus();

            if (_summaryID > -1)
                edpl.ED.Get(_summaryID, out _sumItem);

            // Runs after `_sumItem` is loaded, because `SetRowValues` reads it to decide whether
            // calcs are editable.
            SetupInfoFromSumID();
        }

        internal bool IsSummaryMode
        {
            get { return _isSummaryMode; }
        }

        internal bool IsReadOnly { get; private set; }


        /// <summary>
        /// Writes the row's transfer item, which carries the edited depreciation, back to the
        /// group's line item. Returns false when the group has no line item or the modify fails,
        /// and refreshes the row only on success.
        /// </summary>
        public bool DeprecEditEnded([NotNull] SummaryGroupingFilterInfo groupingInfo)
        {
            int linID = GetLinID(groupingInfo.ID);
            if (linID == -1)
                return false;
            if (!EdPL.LIN_ModifyItemIgnoreSplit(linID, groupingInfo.TransferItem, false))
                return false;

            // The modify can move the line item to another summary reference, so the id is
            // refreshed before `UpdateRow` looks up links by `_summaryID`.
            FixSumIDAfterModify(linID);

            UpdateRow(groupingInfo);

            return true;
        }

        /// <summary>
        /// Only validates: an empty entry is accepted, since it means either deleting the line or
        /// adding nothing. The computed quantity is thrown away, and only `errorMsg` reaches the
        /// caller.
        /// </summary>
        public bool IsCalcValid([CanBeNull] string newDisplayCalc, [NotNull] SummaryGroupingFilterInfo groupingInfo, out string errorMsg)
        {
            errorMsg = null;

            if (string.IsNullOrEmpty(newDisplayCalc))
            {
                return true;
            }

            var trItem = GetTrItemForCalcCheck(groupingInfo);
            int linID = GetLinID(groupingInfo.ID);
            // A group without a line item yet is evaluated with line id 0, the same value
            // `AddItem` passes.
            if (linID == -1)
                linID = 0;

            // The display form is translated back to internal calc syntax, trimmed and stripped of
            // group separators before comparing, so a calc that differs from the stored one only
            // by surrounding spaces counts as unchanged.
            string newCalc = CalcFromDisplay(newDisplayCalc);

            string currentCalc = trItem.Calc;
            if (currentCalc == newCalc)
            {
                return true;
            }

            double qty;
            if (!GetCalc(groupingInfo.ID, trItem, newCalc, linID, out qty, out errorMsg))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A row with no transfer item has no line item in its group, so a non-empty calc appends
        /// one; otherwise the existing line is changed or deleted.
        /// </summary>
        public bool CalcEditEnded([NotNull] SummaryGroupingFilterInfo groupingInfo)
        {
            bool valid;
            if (groupingInfo.TransferItem == null) // add
            {
                valid = AddItem(groupingInfo);
            }
            else
            {
                valid = EditItem(groupingInfo);
            }
            if (valid)
            {
                UpdateRow(groupingInfo);
            }

            return valid;
        }

        /// <summary>
        /// Copies the presenter's first item option and SKU onto the line item. The modify result
        /// is ignored and the row is refreshed either way.
        /// </summary>
        public void UpdatbrimeRelOptions([NotNull] ItemPropertiesPresenter presenter, [NotNull] TransferItemDoc trItem, SummaryGroupingFilterInfo groupingInfo)
        {
            int linId = GetLinID(groupingInfo.ID);
            trItem.SketchOptions = presenter.ItemOptions[0]; // summary only has one option
            trItem.SKU = presenter.SKU;

            EdPL.LIN_ModifyItemIgnoreSplit(linId, trItem, false);
            
            UpdateRow(groupingInfo);
        }

        /// <summary>
        /// Returns true with a starting calc only when the group has no line item yet. The calc is
        /// "1" for component summaries or when the price list lacks the item; otherwise it is the
        /// price-list calculation, with empty mapped to "1". An expert calc that fails or evaluates
        /// as invalid against a freshly built transfer item falls back to "1".
        /// </summary>
        public bool NeedsDefaultCalc([NotNull] SummaryGroupingFilterInfo groupingInfo, out string defaultCalc)
        {
            defaultCalc = null;
            _lastDefCalcWasXpert = false;

            if (GetLinID(groupingInfo.ID) >= 0)
                return false;


            SumItemDoc sumItem;
            if (!ED.Get(_summaryID, out sumItem))
                return false;

            defaultCalc = "1";
            if (sumItem.FromComponent)
                return true;

            // Without a price list this returns false even though `defaultCalc` already holds "1".
            if (PL == null)
                return false;

            Ixrerio.Data.PLDoc.ItemDoc plItem;
            if (!PL.GetItem(sumItem.Cat, sumItem.Sel, out plItem))
                return true;

            defaultCalc = plItem.Calculation;
            if (defaultCalc.Length == 0)
                defaultCalc = "1";

            if (Item.IsCalcXpert(defaultCalc))
            {
                _lastDefCalcWasXpert = true;

                // Kept in a field so that `AddItem` can copy the expert variables this evaluation
                // fills in.
                _defCalcTrItem = TransferItemDoc.Create();
                _defCalcTrItem.GetFromPLAsUsedInEstimate(ED.Xm8State, ED, this.PL, 0,
                                                sumItem.Cat, sumItem.Sel, sumItem.Act,
                                                ItemFlags.UseSummaryMultiplier
                                                | ItemFlags.UseDefaultCalcIfNone
                                                | ItemFlags.UseDefaultSketchIfNone
                                                | ItemFlags.AllowMobileItems);
                double qty;
                bool unused;
                string xpErrorMessage;
                if (!ED.EvaluateCalculationAndFormula(null, _defCalcTrItem, defaultCalc, 0, 0,
                                                            out qty, out unused, false, false,
                                                            out xpErrorMessage, false) || unused)
                {
                    defaultCalc = "1";
                }
            }
            return true;
        }

        /// <summary>
        /// Re-reads the summary's links for just this group. With no links the row is blanked; then
        /// only this group is marked, and its subtotal is recomputed.
        /// </summary>
        private void UpdateRow(SummaryGroupingFilterInfo groupingInfo)
        {

            var list = CreateSumIDQLListForGroup(_summaryID, groupingInfo.ID);
            if (list.Count > 0)
            {
                SetRowValues(groupingInfo, list);
            }
            else
                ClearRowValues(groupingInfo);

            var groupMarks = new GroupMarks();
            groupMarks.Mark(groupingInfo.ID);
            UpdateGroupSubtotal(groupMarks);
        }

        /// <summary>
        /// Follows the line item's summary reference; if the item or reference cannot be read,
        /// `_summaryID` is left as it was.
        /// </summary>
        private void FixSumIDAfterModify(int linID)
        {
            ItemDoc item;
            ItemSummaryRefDoc summaryRef;
            if (EdPL.ED.Get(linID, out item) && item.GetSummaryRef(out summaryRef))
            {
                _summaryID = summaryRef.SumRef;
            }
        }

        /// <summary>
        /// Evaluates `newCalc` in the context of the group and line. It returns false with a user
        /// message when the group is missing, evaluation fails or is flagged invalid, the quantity
        /// exceeds `MaxQty`, or the quantity is negative.
        /// </summary>
        private bool GetCalc(int grpID, TransferItemDoc trItem, string newCalc, int linID, out double qty, out string errorMsg)
        {
            qty = 0.0;
            errorMsg = null;
            GroupingDoc grpDoc;
            if (!ED.Get(grpID, out grpDoc))
            {
                errorMsg = RS.EWD2_UNABLE_TO_EDIT_ITEM;
                return false;
            }
            bool isLevelGroup = IsLevelGroup(grpDoc);
            bool isInvalid;
            string xpErrorMessage;

            if (!ED.EvaluateCalculationAndFormula(null, trItem, newCalc, grpDoc.ID, linID,
                                                    out qty, out isInvalid, true, true,
                                                        out xpErrorMessage, false) || isInvalid)
            {
                // A failure with no message from the evaluator gets the generic formula message
                // only for level groups; other groups pass an empty detail into the wrapper
                // message.
                if (xpErrorMessage.Length == 0)
                {
                    if (isLevelGroup)
                    {
                        xpErrorMessage = RS.EWD2_FORMULA_NOT_VALID;
                    }
                }
                errorMsg = RS.EWD2_POWER_GRID_ERROR_IN_CALC(xpErrorMessage);
                return false;
            }
            if (qty > MaxQty)
            {
                errorMsg = RS.EWD2_QTY_CANT_BE_GREATER_THAN(MaxQty);
                return false;
            }
            if (SysMath.IsNegative(qty))
            {
                errorMsg = RS.EWD2_QTY_CANT_BE_NEGATIVE;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Translates a display calc back to internal calc syntax, trims it, and removes the
        /// number group separator so DIM calculations entered as expressions can be evaluated.
        /// </summary>
        private string CalcFromDisplay(string display)
        {
            string calc = ED.Translator.CalcFromDisplay(display).Trim();
            // For example, with "," as group separator, a display entry " 1,250 " becomes "1250".
            return calc.Replace(NumFmt.NumberGroupSeparator, "");
        }

        /// <summary>
        /// An empty calc, or a summary that cannot be read, returns true without appending
        /// anything. The new line item starts from the summary, takes sketch options from the
        /// price-list item, and is appended under the group at the next available line id.
        /// </summary>
        [NotNull]
        private bool AddItem(SummaryGroupingFilterInfo groupingInfo)
        {
            string calc = groupingInfo.Calc;

            if (string.IsNullOrEmpty(calc))
                return true;

            calc = CalcFromDisplay(calc);

            SumItemDoc sumDoc;
            var itemDoc = TransferItemDoc.Create();
            itemDoc.Recoverable = true; // doesn't matter what this is as long as it's not NA or L
            if (!ED.Get(_summaryID, out sumDoc)) return true;
            itemDoc.GetFromSum(this.ED, sumDoc);
            var plItemDoc = TransferItemDoc.Create();
            plItemDoc.GetFromPriceList(EdPL.PL, itemDoc.Cat, itemDoc.Sel, itemDoc.Act, ItemFlags.UsePLSketchOptionIfNone, ED.LaborEfficienciesType);
            itemDoc.SketchOptions = plItemDoc.SketchOptions;

            double qty;
            string errorMsg;
            if (!GetCalc(groupingInfo.ID, itemDoc, calc, 0, out qty, out errorMsg))
                return false;
            itemDoc.Qty = qty;
            itemDoc.Calc = calc;

            // Carries over variables from the expert default calc that `NeedsDefaultCalc`
            // evaluated, so the appended line matches what was previewed.
            if (_lastDefCalcWasXpert)
            {
                itemDoc.LinXpertVars = _defCalcTrItem.LinXpertVars;
            }
            return ED.LIN_AppendItem(groupingInfo.ID, ED.NextAvailLinID, itemDoc, 0);
        }

        /// <summary>
        /// Builds the same kind of item as `AddItem` when the row has none. Unlike `AddItem`, it
        /// still returns an item if the summary cannot be read.
        /// </summary>
        private TransferItemDoc GetTrItemForCalcCheck([NotNull] SummaryGroupingFilterInfo groupingInfo)
        {
            if (groupingInfo.TransferItem != null)
                return groupingInfo.TransferItem;

            TransferItemDoc trItem = TransferItemDoc.Create();
            trItem.Recoverable = true; // doesn't mater what this is as long as it's not NA or L
            SumItemDoc sumItemDoc;
            if (ED.Get(_summaryID, out sumItemDoc))
                trItem.GetFromSum(this.ED, sumItemDoc);
            var plItemDoc = TransferItemDoc.Create();
            plItemDoc.GetFromPriceList(EdPL.PL, trItem.Cat, trItem.Sel, trItem.Act, ItemFlags.UsePLSketchOptionIfNone, ED.LaborEfficienciesType);
            trItem.SketchOptions = plItemDoc.SketchOptions;

            return trItem;
        }

        /// <summary>
        /// An unchanged calc succeeds without touching the estimate. An emptied calc deletes the
        /// group's line item, and anything else is re-evaluated and saved through the modify call.
        /// </summary>
        private bool EditItem([NotNull] SummaryGroupingFilterInfo groupingInfo)
        {
            var trItem = groupingInfo.TransferItem;
            if (trItem == null)
                return false;

            string newCalc = CalcFromDisplay(groupingInfo.Calc);

            string currentCalc = trItem.Calc;
            if (currentCalc == newCalc)
            {
                return true;
            }

            int linID = GetLinID(groupingInfo.ID);
            if (linID == -1)
                return false;


            if (string.IsNullOrEmpty(newCalc))
            {
                // The restore point is taken before deleting, so a failed delete can pop it again
                // instead of leaving an empty undo step.
                EdPL.SaveRestorePoint(RS.LIN_LIST_UNTO_DELETE);
                if (!ED.LIN_ObjectDel(linID, false, true, false))
                {
                    ED.UIExchange.EDCommPopUndo();
                    return false;
                }
                return true;
            }

            double qty;
            string errorMsg;
            if (!GetCalc(groupingInfo.ID, trItem, newCalc, linID, out qty, out errorMsg))
            {
                return false;
            }
            trItem.Qty = qty;
            trItem.Calc = newCalc;
            if (!EdPL.LIN_ModifyItemIgnoreSplit(linID, trItem, false))
                return false;

            FixSumIDAfterModify(linID);

            return true;
        }


        /// <summary>
        /// Sources at or beyond `LevelsOfDetail` count as level groups only when `Count` is above
        /// zero. Earlier sources also count when the group has no dimension.
        /// </summary>
        private static bool IsLevelGroup(GroupingDoc grpDoc)
        {
            return grpDoc.Source >= GroupingSource.LevelsOfDetail ? grpDoc.Count > 0 : grpDoc.Dim.Count == 0 || grpDoc.Count > 0;
        }

        /// <summary>
        /// Linear scan of the summary's line links; returns the first link in the group, or -1 when
        /// none exists.
        /// </summary>
        private int GetLinID(int grpID)
        {
            int linID = -1;
            var qls = ED.QuickLookup.GetQLSum(_summaryID);
            int linCount = qls.LinLinkCount;
            for (int i = 0; i < linCount; i++)
            {
                var link = qls.GetNthLinLink(i);
                if (link.GrpID == grpID)
                {
                    linID = link.LinID;
                    break;
                }
            }
            return linID;
        }

        /// <summary>
        /// Groups every line link of the summary by group id, keeping link order inside each list;
        /// used for the full fill.
        /// </summary>
        [NotNull]
        private Dictionary<int, List<QLLinItem>> CreateSumIDQLList(int sumID)
        {
            var qls = EdPL.ED.QuickLookup;
            var list = new Dictionary<int, List<QLLinItem>>();
            int count = qls.GetSumNumLinLinks(sumID);
            for (int i = 0; i < count; i++)
            {
                QLLinItem link = qls.GetSumNthLinLink(sumID, i);
                if (list.ContainsKey(link.GrpID))
                {
                    list[link.GrpID].Add(link);
                }
                else
                {
                    var newList = new List<QLLinItem> { link };
                    list.Add(link.GrpID, newList);
                }
            }

            return list;
        }

        /// <summary>
        /// Same scan as `CreateSumIDQLList`, but keeps only the links of one group, for refreshing
        /// a single row.
        /// </summary>
        private List<QLLinItem> CreateSumIDQLListForGroup(int sumID, int grpID)
        {
            var qls = EdPL.ED.QuickLookup;
            var list = new List<QLLinItem>();
            int count = qls.GetSumNumLinLinks(sumID);
            for (int i = 0; i < count; i++)
            {
                QLLinItem link = qls.GetSumNthLinLink(sumID, i);
                if (link.GrpID == grpID)
                {
                    list.Add(link);
                }
            }
            return list;
        }

        [NotNull]
        public static string GetDeprStr([NotNull] QLLinItem ql)
        {
            // A null link yields an empty string, not an empty bracketed value.
            if (ql == null)
            {
                return String.Empty;
            }

            return GetDeprStr(ql.DeprecType, ql.Age, ql.Deprec, ql.Recoverable);
        }

        /// <summary>
        /// Gets the quick look up depreciation display string.
        /// </summary>
        /// <param name="type">Depreciation type to convert to a string.</param>
        /// <param name="age">Age to be displayed.</param>
        /// <param name="deprec">Depreciation value to be displayed.</param>
        /// <param name="recoverable">True if the item is recoverable.</param>
        /// <returns>The depreciation display string.</returns>
        [NotNull]
        public static string GetDeprStr(DeprecType type, double age, double deprec, bool recoverable)
        {
            string deprStr = "";

            switch (type)
            {
                case DeprecType.Age:
                    deprStr = age.ToString("n2") + " " + RS.EWD_YEAR;
                    break;
                case DeprecType.Amount:
                    deprStr = deprec.ToString("c2");
                    break;
                case DeprecType.Percent:
                    deprStr = (deprec / 100).ToString("p2");
                    break;
            }

            if (recoverable)
            {
                deprStr = "(" + deprStr + ")";
            }
            else
            {
                deprStr = "<" + deprStr + ">";
            }
            return deprStr;
        }

        /// <summary>
        /// Returns null outside summary mode. Otherwise it loads the group's existing line item, or
        /// falls back to the summary item when the group has none.
        /// </summary>
        [CanBeNull]
        private TransferItemDoc GetTrItem(int grpID, out int linID)
        {
            TransferItemDoc trItem = null;
            linID = -1;
            if (IsSummaryMode)
            {
                trItem = TransferItemDoc.Create();
                linID = GetLinID(grpID);
                if (linID != -1)
                {
                    trItem.GetFromLinObj(this.ED, linID);
                }
                else
                {
                    trItem.GetFromSum(this.ED, _summaryID);
                }
            }
            return trItem;
        }

        /// <summary>
        /// Quantity is the sum over all links. A single link fills in its calc, depreciation and
        /// properties. Several links show the multi text and no line item, because no one calc
        /// represents them.
        /// </summary>
        private void SetRowValues([NotNull] SummaryGroupingFilterInfo dataRow, [NotNull] List<QLLinItem> list)
        {
            double tq = 0;
            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
                QLLinItem link = list[i];
                tq += link.Qty;
            }

            if (count == 1)
            {
                QLLinItem link = list[0];
                bool isCalcXpert = Item.IsCalcXpert(link.Calc);
                string displayCalcString = link.Calc;

                // The calc is editable only with a loaded summary item, a writable model and a
                // calc that is not an expert calc.
                dataRow.IsCalcReadOnly = _sumItem == null || IsReadOnly ? true : isCalcXpert;
                dataRow.Calc = ED.Translator.CalcToDisplay(displayCalcString);
                dataRow.Quantity = tq;
                dataRow.DepreciationDisplay = GetDeprStr(link);
                int unused;
                TransferItemDoc trItem = GetTrItem(dataRow.ID, out unused);
                dataRow.SetSummaryProperties(trItem, ED);
                dataRow.IsDepreciationReadOnly = IsReadOnly;
                if (IsSummaryMode)
                {
                    // The line item is exposed only when its transfer item has sketch options.
                    dataRow.LineItem = !string.IsNullOrEmpty(trItem.SketchOptions) ? link : null;
                    // Raised with the group id each time a single-item row is filled in summary
                    // mode.
                    if (SummaryEditTotalChanged != null)
                        SummaryEditTotalChanged(dataRow.ID);
                }
                else
                {
                    dataRow.LineItem = null;
                }
            }
            else
            {

                dataRow.Calc = _szMult;
                dataRow.Quantity = tq;
                dataRow.DepreciationDisplay = _szMult;
                dataRow.LineItem = null;
                dataRow.SetSummaryProperties(null, ED);
            }
        }

        /// <summary>
        /// Fills every row from one pass over the summary's links. It does nothing outside summary
        /// mode, or when the first row is not a summary row.
        /// </summary>
        internal void SetupInfoFromSumID()
        {
            SummaryGroupingFilterInfo info = GroupingFilterInfoData[0] as SummaryGroupingFilterInfo;
            if (!_isSummaryMode || info == null)
                return;
            var list = CreateSumIDQLList(_summaryID);
            if (IsTreeView)
            {
                SetupInfoFromSumID(info, list);
            }
            else
            {
                foreach (var item in from item in GroupingFilterInfoData select item as SummaryGroupingFilterInfo)
                {
                    // The flat fill stops at the first entry that is not a summary row, so later
                    // rows are left untouched.
                    if (item == null)
                        break;
                    int grpID = item.ID;
                    if (list.ContainsKey(grpID))
                    {
                        SetRowValues(item, list[grpID]);
                    }
                    else
                        ClearRowValues(item);
                }
            }
        }

        /// <summary>
        /// With no line item, depreciation is locked. The calc stays editable unless the model is
        /// read-only, so a value can be typed to add one.
        /// </summary>
        private void ClearRowValues([NotNull] SummaryGroupingFilterInfo info)
        {
            info.LineItem = null;
            info.Calc = null;
            info.Quantity = null;
            info.DepreciationDisplay = null;
            info.LineItem = null;
            info.IsCalcReadOnly = IsReadOnly;
            info.IsDepreciationReadOnly = true;
            info.SetSummaryProperties(null, ED);
        }

        /// <summary>
        /// Recursive depth-first fill of a row and all its summary sub-groups; a null row ends that
        /// branch.
        /// </summary>
        private void SetupInfoFromSumID([CanBeNull] SummaryGroupingFilterInfo row, Dictionary<int, List<QLLinItem>> list)
        {
            if (row == null)
                return;
            int grpID = row.ID;
            // Set first so that `ClearRowValues` or `SetRowValues` can then override it for rows
            // with or without line items.
            row.IsCalcReadOnly = IsReadOnly;
            if (list.ContainsKey(grpID))
                SetRowValues(row, list[grpID]);
            else
                ClearRowValues(row);

            foreach (var subGroup in row.SubGroups.OfType<SummaryGroupingFilterInfo>())
            {
                SetupInfoFromSumID(subGroup, list);
            }
        }
    }
}
