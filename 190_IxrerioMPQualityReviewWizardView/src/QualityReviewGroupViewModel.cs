/*
 * Builds and maintains the quality review results tree shown in a grid. The tree holds room rows
 * containing category, line item and activity rows, then one bold subtotal row holding the nonzero
 * BSC, sales tax, overhead and profit rows, then whichever total rows exist. Each row carries a
 * selectable reason. When the user changes the selected row's reason, the change is pushed down to
 * descendants and reconciled upward, so each parent shows its children's common reason or a blank
 * marker. Validation tints rows missing a required reason and reports through
 * AreResultsValidAction. IsUpdatedAndSaveControl later writes the reasons into EstData.QrData, and
 * IsDataChanged reports whether any stored reason differed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Media;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.QualityReviewWizard.ViewModel;

namespace Ixrerio.MP.QualityReviewWizard.ViewModel
{
    /// <summary>
    /// Holds the data for a Main Group for a Quality Review process.
    /// </summary>
    public class QualityReviewGroupViewModel : QualityReviewViewModelBase
    {
        /// <summary>
        /// Pack URIs of the row icons. AddRowToGroup and ReplaceTopRow choose one from a row's
        /// action type, and any other action leaves the icon path empty.
        /// </summary>
        public const string RemovedImageString = "/Ixrerio.UI.QualityReviewWizard;component/Resources/Deleted.png";
        public const string AddedImageString = "/Ixrerio.UI.QualityReviewWizard;component/Resources/Added.png";
        public const string MatchedImageString = "/Ixrerio.UI.QualityReviewWizard;component/Resources/Replaced.png";

        private readonly IXm8State _xm8State;
        private readonly QrRulesDoc _qrRulesDoc;
        /// <summary>
        /// Each entry is a pair. Element 0 is the integer reason id stored in the data. Element 1
        /// is the string that GetReasonDesc localizes, and the one that English descriptions from
        /// GetEnglishReasonDesc are matched against when saving.
        /// </summary>
        private readonly List<object[]> _qrReasons;
        private readonly EstData _origData;
        /// <summary>
        /// Built by AddGroupItems and reused only when it has already accumulated.
        /// </summary>
        private QRItemAccum _itemAccum;
        /// <summary>
        /// Culture passed to every reason description lookup. Any US English code is normalized to
        /// "en-US" in the constructor.
        /// </summary>
        private readonly string _culture;

        /// <summary>
        /// Quality Review step where the results are presented. This
        /// is in a separate step so that when comping to it, we'll know
        /// whether to regenerate the results or not.
        /// </summary>
        public Action<Tasks, bool> AreResultsValidAction;

        /// <summary>
        /// Set only when a save step actually alters a stored reason: an activity reason in
        /// UpdateLinData, or a subtotal reason accepted by UpdateTotalData. IsDataChanged returns
        /// it, and nothing here clears it.
        /// </summary>
        private bool _changed;

        /// <summary>
        /// Initializes a new instance of the QualityReviewGroupViewModel class.
        /// </summary>
        public QualityReviewGroupViewModel(EstData estData, QrRulesDoc qrRulesDoc, List<object[]> qrReasons)
            : base(estData)
        {
            _xm8State = estData.Xm8State;
            _qrRulesDoc = qrRulesDoc;
            _qrReasons = qrReasons;
            _origData = new EstData(_xm8State);
            _origData.Load(estData.Info.OrigDoc, false);
            // MainGroupItems must exist before PopulateGrid, which appends every top-level row to
            // it.
            MainGroupItems = new ObservableCollection<QrResultsRow>();
            // The culture must be resolved before PopulateGrid, because building activity rows and
            // reason lists already looks up descriptions with it.
            _culture = _xm8State.CultureCode;
            if (SysLang.IsEnglishUS(_culture))
            {
                _culture = "en-US";
            }
            
            PopulateGrid();
        }

        private void PopulateGrid()
        {
            // The call order fixes the grid layout: room rows first, then the subtotal row with
            // its children, then the totals. AddSubTotals relies on its own row being the last one
            // in MainGroupItems when it attaches children.
            AddGroupItems();
            AddSubTotals();
            AddTotals();
        }

        private void AddGroupItems()
        {
            // In the constructor _itemAccum is still null, so a fresh accumulation always runs
            // there. Later calls reuse a completed one.
            if (_itemAccum == null || !_itemAccum.Accumulated)
            {
                _itemAccum = new QRItemAccum(EstData);
                _itemAccum.Accumulate();
            }
            // With no rooms, the grid starts directly with the subtotal row.
            if (_itemAccum.Rooms.Count > 0)
            {
                FillDetailGrid(_itemAccum.Rooms);
            }
        }

        /// <summary>
        /// Rows are read from _itemAccum.Rooms, the same list AddGroupItems passes in. Each room
        /// becomes a bold top-level Group row whose Id is the room's GroupReferenceID in invariant
        /// digits. UpwardCheck and IsUpdatedAndSaveControl later parse that Id back into a group
        /// id.
        /// </summary>
        private void FillDetailGrid(QRRoomList rooms)
        {
            var roomInfo = default(QRRoomInfo);
            for (int i = 0, count = rooms.Count; i < count; i++)
            {
                _itemAccum.Rooms.GetByIndex(i, out roomInfo);
                var roomDesc = roomInfo.GetRoomDescription();
                var topRow = AddRowToGroup(roomInfo.GroupReferenceID.ToString(CultureInfo.InvariantCulture), QRDataResultType.Group, roomDesc, roomInfo.ActionType, roomInfo.Totals.RCV.All, roomInfo.Totals.Depreciation.All, roomInfo.Totals.ACV.All, new KeyValuePair<int, string>(-1, null), true);
                // A null ParentGroup marks a top-level row, and UpwardCheck and
                // UpwardReasonChangeUpdate stop climbing there.
                topRow.ParentGroup = null;
                topRow.ReasonValidation = OnReasonValidation;
                if (roomInfo.Categories.Count > 0)
                {
                    // Children are built before the room row is added to MainGroupItems. Their
                    // ParentGroup links are already set, though, so UpwardCheck calls made during
                    // building can climb to this row.
                    FillDetailGrid(roomInfo.Categories, topRow);
                }
                MainGroupItems.Add(topRow);
            }
        }

        /// <summary>
        /// Category rows get the fixed Id "0" and action 0, so saving never uses a category id;
        /// only their children matter.
        /// </summary>
        private void FillDetailGrid(QRCategoryList categories, QrResultsRow groupAddingTo)
        {
            var categoryInfo = default(QRCategoryInfo);
            for (int i = 0; i < categories.Count; i++)
            {
                categories.Get(i, out categoryInfo);
                var categoryDescription = categoryInfo.GetCategoryDescription();
                var cateogoryGroup = AddRowToGroup("0", QRDataResultType.Category, categoryDescription, 
                    0, categoryInfo.Totals.RCV.All, categoryInfo.Totals.Depreciation.All, categoryInfo.Totals.ACV.All,
                    new KeyValuePair<int, string>(-1, null), false);
                cateogoryGroup.ReasonValidation = OnReasonValidation;
                // ParentGroup is assigned before recursing into items, so ancestor links are
                // complete when activity rows call UpwardCheck. This row joins
                // groupAddingTo.SubItems only after its own children are built, so during building
                // a parent's SubItems holds only the rows added so far.
                cateogoryGroup.ParentGroup = groupAddingTo;
                if (categoryInfo.Items.Count > 0)
                {
                    FillDetailGrid(categoryInfo.Items, cateogoryGroup);
                }
                groupAddingTo.SubItems.Add(cateogoryGroup);
            }
        }

        private void FillDetailGrid(QRItemList items, QrResultsRow categoryGroup)
        {
            var itemInfo = default(QRItemInfo);
            for (int i = 0; i < items.Count; i++)
            {
                QRItemList itemList = items;
                itemList.GetByIndex(i, out itemInfo);
                var itemName = itemInfo.GetFullDescription();
                // Line rows use the line item id as Id. UpwardCheck and UpdateLinData parse it
                // back with SysConvert.StringToInt to locate the item document.
                var itemGroup = AddRowToGroup(itemInfo.LineItemID.ToString(CultureInfo.InvariantCulture),
                    QRDataResultType.Line, itemName,
                    0, itemInfo.Totals.RCV.All, itemInfo.Totals.Depreciation.All, itemInfo.Totals.ACV.All,
                    new KeyValuePair<int, string>(-1, null), false);
                itemGroup.ReasonValidation = OnReasonValidation;
                itemGroup.ParentGroup = categoryGroup;
                if (itemInfo.ActivityCount > 0) // No more sub-grouping after this. 
                {
                    FillDetailGrid(itemInfo, itemGroup);
                }
                categoryGroup.SubItems.Add(itemGroup);
            }
        }

        /// <summary>
        /// Activity rows are the leaves of the tree. Each starts with its stored reason id and that
        /// id's localized description, so an activity without a reason (-1) shows an empty
        /// selection.
        /// </summary>
        private void FillDetailGrid(QRItemInfo itemInfo, QrResultsRow linItemGroup)
        {
            var activityInfo = default(QRItemActInfo);
            for (int i = 0; i < itemInfo.ActivityCount; i++)
            {
                itemInfo.Get(i, out activityInfo);
                var itemActDescription = itemInfo.GetFullItemActDescription(activityInfo);
                var activity = AddRowToGroup(activityInfo.Activity, QRDataResultType.Activity,
                    itemActDescription, activityInfo.ActionType, activityInfo.RCV, activityInfo.Depreciation,
                    activityInfo.ACV, new KeyValuePair<int, string>(activityInfo.Reason, GetReasonString(activityInfo.Reason)), false);
                activity.ReasonValidation = OnReasonValidation;
                activity.ParentGroup = linItemGroup;
                linItemGroup.SubItems.Add(activity);
                // Calling UpwardCheck as each activity is added writes its reason back through
                // UpdateLinData. It also recomputes the line's reason from the activities added so
                // far. After the last activity of a line, the line shows the common reason of all
                // of them, or the blank marker when they differ.
                UpwardCheck(activity);
            }
        }

        /// <summary>
        /// Maps a stored reason id to its localized description by a linear search of _qrReasons.
        /// An id of -1, an id not in the list, or an empty list all give an empty string. Example:
        /// with an entry (7, key), id 7 returns GetReasonDesc(key, _culture).
        /// </summary>
        private string GetReasonString(int reasonId)
        {
            if (reasonId == -1)
            {
                return string.Empty;
            }
            if (_qrReasons.Count > 0)
            {
                foreach (var qrReason in _qrReasons)
                {
                    if (reasonId == (int)qrReason[0])
                    {
                        return _qrRulesDoc.QrReasonRefs.GetReasonDesc((string)qrReason[1], _culture);
                    }
                }
            }
            return string.Empty;
        }

        private void AddSubTotals()
        {
            // Placeholder subtotal row with zero amounts. If the totals contain a SubTotal entry,
            // ReplaceTopRow overwrites its values; otherwise it stays at zero.
            MainGroupItems.Add(AddRowToGroup("0", QRDataResultType.SubTotal, RS.GLOBAL_SUBTOTALS, 0, 0, 0, 0,
                    new KeyValuePair<int, string>(-1, null), true));
            QrDataTotalDoc subTotalDoc;
            // GetFirst and GetNext walk all total entries. Types other than the five subtotal
            // kinds are skipped here and handled by AddTotals.
            if (EstData.QrData.Totals.GetFirst(out subTotalDoc))
            {
                do
                {
                    var resultsDataType = subTotalDoc.ID;
                    if (IsSubTotalType(resultsDataType))
                    {
                        if (resultsDataType == QRDataResultType.SubTotal)
                        {
                            ReplaceTopRow(QRDataResultType.SubTotal, "0", RS.GLOBAL_SUBTOTALS, 0, subTotalDoc.RCV,
                                subTotalDoc.Depreciation, subTotalDoc.ACV, new KeyValuePair<int, string>(-1, null));
                        }
                        else
                        {
                            // BSC, sales tax, overhead and profit rows appear only when at least
                            // one amount differs from zero under SysMath.CompareDoubles, so an
                            // all-zero profit entry adds no row.
                            if (SysMath.CompareDoubles(subTotalDoc.RCV, 0) != 0
                                || SysMath.CompareDoubles(subTotalDoc.Depreciation, 0) != 0
                                || SysMath.CompareDoubles(subTotalDoc.ACV, 0) != 0)
                            {
                                // The Id is the enum's integer value. The initial reason text
                                // comes from QrDataTotalDoc and is turned back into a value on
                                // save by GetSubtotalReasonValue.
                                var subItem = AddRowToGroup(((int)resultsDataType).ToString(CultureInfo.InvariantCulture),
                                    resultsDataType, GetDataResultDesc(resultsDataType), 0,
                                    subTotalDoc.RCV, subTotalDoc.Depreciation, subTotalDoc.ACV,
                                    new KeyValuePair<int, string>(subTotalDoc.Reason, QrDataTotalDoc.GetSubtotalReasonDesc(resultsDataType, subTotalDoc.Reason)), false);
                                subItem.ReasonValidation = OnReasonValidation;
                                // The last top-level row is the subtotal row added at the start of
                                // this method, since nothing else is appended in between.
                                MainGroupItems[MainGroupItems.Count - 1].SubItems.Add(subItem);
                            }
                        }
                    }
                }
                while (EstData.QrData.Totals.GetNext(ref subTotalDoc));
            }
        }

        /// <summary>
        /// The five kinds that belong under the subtotal row; AddTotals handles the remaining total
        /// types.
        /// </summary>
        private bool IsSubTotalType(QRDataResultType type)
        {
            return type == QRDataResultType.SubTotal || type == QRDataResultType.BSC
                || type == QRDataResultType.SalesTax || type == QRDataResultType.Overhead
                || type == QRDataResultType.Profit;
        }

        /// <summary>
        /// Overwrites every top-level row of the given type in place, keeping the reason options
        /// and bold flag it was created with. The icon is picked inside the loop but depends only
        /// on action, so every matching row gets the same one.
        /// </summary>
        private void ReplaceTopRow(QRDataResultType type, string id, string code, QRDataActionType action, double rcv, double dep, double acv, KeyValuePair<int, string> reason)
        {
            foreach (var topRow in MainGroupItems)
            {
                var replacementString = string.Empty;
                switch (action)
                {
                    case QRDataActionType.Added:
                        replacementString = AddedImageString;
                        break;
                    case QRDataActionType.Removed:
                        replacementString = RemovedImageString;
                        break;
                    case QRDataActionType.Matched:
                        replacementString = MatchedImageString;
                        break;
                }
                if (topRow.Type == type)
                {
                    topRow.Id = id;
                    topRow.GroupName = code;
                    topRow.IconImageString = replacementString;
                    // Amounts are reformatted by type, so a SubTotal row shows absolute currency
                    // values.
                    topRow.Rcv = FormatValueInCell(type, rcv);
                    topRow.Depreciation = FormatValueInCell(type, dep);
                    topRow.Acv = FormatValueInCell(type, acv);
                    topRow.SelectedReason = reason;
                }
            }
        }

        /// <summary>
        /// Each total is added only when the totals hold an entry of that type. The fixed order is
        /// overwrites, underwrites, changes, original estimate total, then error, and absent types
        /// leave no row.
        /// </summary>
        private void AddTotals()
        {
            QrDataTotalDoc totalDoc;
            var resultsDataType = QRDataResultType.Overwrites;
            if (EstData.QrData.Totals.GetTotalData(resultsDataType, out totalDoc))
            {
                AddTotalData(totalDoc);
            }
            resultsDataType = QRDataResultType.Underwrites;
            if (EstData.QrData.Totals.GetTotalData(resultsDataType, out totalDoc))
            {
                AddTotalData(totalDoc);
            }
            resultsDataType = QRDataResultType.Changes;
            if (EstData.QrData.Totals.GetTotalData(resultsDataType, out totalDoc))
            {
                AddTotalData(totalDoc);
            }
            resultsDataType = QRDataResultType.OrigEstTotal;
            if (EstData.QrData.Totals.GetTotalData(resultsDataType, out totalDoc))
            {
                AddTotalData(totalDoc);
            }
            resultsDataType = QRDataResultType.Error;
            if (EstData.QrData.Totals.GetTotalData(resultsDataType, out totalDoc))
            {
                AddTotalData(totalDoc);
            }
        }

        private void AddTotalData(QrDataTotalDoc doc)
        {
            var type = doc.ID;
            // Total rows are bold, top-level and start with no reason. They use the same
            // integer-type Id scheme as subtotal children.
            MainGroupItems.Add(AddRowToGroup(((int)type).ToString(CultureInfo.InvariantCulture), type, GetDataResultDesc(type), 0, doc.RCV,
                doc.Depreciation, doc.ACV, new KeyValuePair<int, string>(-1, null), true));
        }

        /// <summary>
        /// Get group result description from enum.
        /// </summary>
        /// <param name="type">The enum value representing the group result row.</param>
        private string GetDataResultDesc(QRDataResultType type)
        {
            // Types without a case, such as Group or Line, give an empty string, since callers
            // pass their own description for those.
            switch (type)
            {
                case QRDataResultType.BSC:
                    return RS.EWD2_BSC;
                case QRDataResultType.SalesTax:
                    return RS.PL_CONTROLS_ABBREV_SALES_TAX;
                case QRDataResultType.Overhead:
                    return RS.REP_UI_PROP_OVERHEAD;
                case QRDataResultType.Profit:
                    return RS.REP_UI_PROP_PROFIT;
                case QRDataResultType.Overwrites:
                    return RS.QR_TOTAL_OVERWRITES;
                case QRDataResultType.Underwrites:
                    return RS.QR_TOTAL_UNDERWRITES;
                case QRDataResultType.Changes:
                    return RS.QR_TOTAL_CHANGES;
                case QRDataResultType.OrigEstTotal:
                    return RS.QR_TOTAL_EST_ORIGINAL;
                case QRDataResultType.Error:
                    return RS.QR_TOTAL_ERROR_PERCENT;
                default:
                    return string.Empty;
            }
        }

        /// <param name="type">Type to Enum value type.</param>
        /// <param name="action">Type to QRDataActionType.</param>
        /// <param name="reason">Uses -1 as a default value.</param>
        private QrResultsRow AddRowToGroup(string id, QRDataResultType type, string code, QRDataActionType action, double rcv,
            double depreciation, double acv, KeyValuePair<int, string> reason, bool rowIsBolded)
        {
            var iconImageString = string.Empty;
            switch (action)
            {
                case QRDataActionType.Added:
                    iconImageString = AddedImageString;
                    break;
                case QRDataActionType.Removed:
                    iconImageString = RemovedImageString;
                    break;
                case QRDataActionType.Matched:
                    iconImageString = MatchedImageString;
                    break;
            }
            var executionGroup = new QrResultsRow
            {
                Type = type,
                Id = id,
                GroupName = code,
                Rcv = FormatValueInCell(type, rcv),
                Depreciation = FormatValueInCell(type, depreciation),
                Acv = type == QRDataResultType.Error && !_xm8State.IsAvailable(AvailableEnum.QRACVError)
                         ? string.Empty
                         : FormatValueInCell(type, acv),
                SelectedReason = reason,
                ReasonsOptions = FillComboboxWithReasons(type),
                IconImageString = iconImageString,
                IsBold = rowIsBolded
            };
            return executionGroup;
        }

        /// <summary>
        /// Each subtotal kind gets two fixed choices with its own keys. Room, category, line and
        /// activity rows get every configured reason whose localized description is non-empty,
        /// keyed by the reason id. Other types, such as totals, fall through to the placeholder
        /// below.
        /// </summary>
        private ObservableCollection<KeyValuePair<int, string>> FillComboboxWithReasons(QRDataResultType type)
        {
            var reasons = new ObservableCollection<KeyValuePair<int, string>>();
            switch (type)
            {
                case QRDataResultType.BSC:
                    reasons.Add(new KeyValuePair<int, string>(1000, RS.QR_BSC_MODIFICATION));
                    reasons.Add(new KeyValuePair<int, string>(1001, RS.QR_EST_CHANGES));
                    break;
                case QRDataResultType.SalesTax:
                    reasons.Add(new KeyValuePair<int, string>(2000, RS.QR_SALES_TAX_MODIFICATION));
                    reasons.Add(new KeyValuePair<int, string>(2001, RS.QR_EST_CHANGES));
                    break;
                case QRDataResultType.Overhead:
                    reasons.Add(new KeyValuePair<int, string>(3000, RS.QR_OVERHEAD_MODIFICATION));
                    reasons.Add(new KeyValuePair<int, string>(3001, RS.QR_EST_CHANGES));
                    break;
                case QRDataResultType.Profit:
                    reasons.Add(new KeyValuePair<int, string>(4000, RS.QR_PROFIT_MODIFICATION));
                    reasons.Add(new KeyValuePair<int, string>(4001, RS.QR_EST_CHANGES));
                    break;
                case QRDataResultType.Activity:
                case QRDataResultType.Line:
                case QRDataResultType.Category:
                case QRDataResultType.Group:
                    if (_qrReasons.Count > 0)
                    {
                        foreach (var qrReason in _qrReasons)
                        {
                            var reasonDescription = _qrRulesDoc.QrReasonRefs.GetReasonDesc((string)qrReason[1], _culture);
                            if (reasonDescription.Length > 0)
                            {
                                reasons.Add(new KeyValuePair<int, string>((int)qrReason[0], reasonDescription));
                            }
                        }
                    }
                    break;
            }
            // Styles won't trigger anything if the collection is empty. So we'll add an empty item.
            if (reasons.Count == 0)
            {
                reasons.Add(new KeyValuePair<int, string>(-1, string.Empty));
            }
            return reasons;
        }

        private string FormatValueInCell(QRDataResultType type, double value)
        {
            string formattedString;
            // Activity amounts carry an explicit sign via PlusMinusFormat, the error row is a
            // percentage, and every other row shows the absolute currency value.
            switch (type)
            {
                case QRDataResultType.Activity:
                    formattedString = PlusMinusFormat(value);
                    break;
                case QRDataResultType.Error:
                    // The stored value is a percentage number: 12.5 becomes 0.125, which "p2"
                    // renders as twelve and a half percent with two decimals in the current
                    // culture.
                    formattedString = (value/100).ToString("p2");
                    break;
                default:
                    formattedString = AbsoluteFormat(value);
                    break;
            }
            return formattedString;
        }

        /// <summary>
        /// Strips whatever negative notation the current culture's currency format uses,
        /// parentheses or a minus sign, then adds the sign inverted. For example, 25 becomes "-"
        /// plus the formatted 25.00, and -25 becomes "+" plus the same text. A value equal to zero
        /// under SysMath.CompareDoubles gets no sign.
        /// </summary>
        private string PlusMinusFormat(double value)
        {
            var formattedString = value.ToString("c2");
            formattedString = formattedString.Replace("(", "");
            formattedString = formattedString.Replace(")", "");
            formattedString = formattedString.Replace("-", "");
            var sign = SysMath.CompareDoubles(value, 0);
            if (sign > 0)
            {
                formattedString = "-" + formattedString;
            }
            if (sign < 0) //LESS_THAN
            {
                formattedString = "+" + formattedString;
            }
            return formattedString;
        }

        /// <summary>
        /// Used for rows whose sign is not shown, so -40 and 40 both print as 40.00 in currency
        /// form.
        /// </summary>
        private string AbsoluteFormat(double value)
        {
            return Math.Abs(value).ToString("c2");
        }

        /// <summary>
        /// Recursively checks the whole tree and colors every row, without stopping at the first
        /// failure, so all missing reasons are highlighted at once. Only activity rows and the four
        /// subtotal kinds require a reason. An empty or null description counts as missing, so an
        /// activity with no stored reason fails.
        /// </summary>
        private bool ValidateRows(IEnumerable<QrResultsRow> groupCollection)
        {
            var areAllValid = true;
            foreach (var group in groupCollection)
            {
                if (group.Type == QRDataResultType.Activity || group.Type == QRDataResultType.BSC || group.Type == QRDataResultType.SalesTax
                    || group.Type == QRDataResultType.Overhead || group.Type == QRDataResultType.Profit)
                {
                    if (string.IsNullOrEmpty(group.SelectedReason.Value))
                    {
                        group.BackgroundColor = new SolidColorBrush(Color.FromArgb(255, 255, 182, 193)); // LightPink. Based on GroupColors.xaml.
                        areAllValid = false;
                    }
                    else
                    {
                        group.BackgroundColor = new SolidColorBrush(Colors.White);
                    }
                }
                else
                {
                    group.BackgroundColor = new SolidColorBrush(Colors.White);
                }
                if (group.SubItems.Count > 0)
                {
                    if (!ValidateRows(group.SubItems))
                    {
                        areAllValid = false;
                    }
                }
            }
            return areAllValid;
        }

        /// <summary>
        /// UpdateTotalData reports whether the stored value changed, and only then is the data
        /// marked as changed.
        /// </summary>
        private void UpdateSubTotalData(QRDataResultType resultType, int reasonValue)
        {
            if (EstData.QrData.Totals.UpdateTotalData(resultType, reasonValue))
            {
                _changed = true;
            }
        }

        /// <summary>
        /// Walks the subtree of a room row. Line rows pass their parsed line item id to the
        /// overload that handles their activities. Any other row, such as a category, is descended
        /// further with only the group id.
        /// </summary>
        private void UpdateLinData(QrResultsRow subItem, int groupId)
        {
            foreach (var item in subItem.SubItems)
            {
                if (item.Type == QRDataResultType.Line)
                {
                    int lineItemId;
                    var id = item.Id;
                    SysConvert.StringToInt(id, out lineItemId);
                    UpdateLinData(item, groupId, lineItemId);
                }
                else
                {
                    UpdateLinData(item, groupId);
                }
            }
        }

        /// <summary>
        /// For each activity under a line, the displayed localized reason text is turned back into
        /// its English description. The next overload matches that description against _qrReasons
        /// to recover the id.
        /// </summary>
        private void UpdateLinData(QrResultsRow subItem, int groupId, int itemId)
        {
            foreach (var activity in subItem.SubItems)
            {
                if (activity.Type == QRDataResultType.Activity)
                {
                    var reason = _qrRulesDoc.QrReasonRefs.GetEnglishReasonDesc(activity.SelectedReason.Value, _culture);
                    var selfId = activity.Id;
                    UpdateLinData(groupId, itemId, selfId, reason);
                }
            }
        }

        /// <summary>
        /// An empty description stores -1. Otherwise the first _qrReasons entry whose string equals
        /// the description supplies the id, and a non-empty description with no match changes
        /// nothing.
        /// </summary>
        private void UpdateLinData(int groupId, int itemId, string activity, string reason)
        {
            if (string.IsNullOrEmpty(reason))
            {
                UpdateLinData(groupId, itemId, activity, -1);
            }
            foreach (var qrReason in _qrReasons)
            {
                if ((string)qrReason[1] == reason)
                {
                    UpdateLinData(groupId, itemId, activity, (int)qrReason[0]);
                    break; // There shouldn't be two identical string descriptions.
                }
            }
        }

        /// <summary>
        /// Looks up the group, item and activity documents in turn, and does nothing if any of them
        /// is missing. The reason is written, and the data marked as changed, only when it differs
        /// from the stored one.
        /// </summary>
        private void UpdateLinData(int groupId, int itemId, string activity, int reason)
        {
            QrDataGroupDoc groupDoc;
            QrDataItemDoc itemDoc;
            QrDataItemActDoc activityDoc;
            if (EstData.QrData.Groups.GetGroupByID(groupId, out groupDoc))
            {
                if (groupDoc.GetItemByID(itemId, out itemDoc))
                {
                    if (itemDoc.GetItemActDoc(activity, out activityDoc))
                    {
                        if (activityDoc.Reason != reason)
                        {
                            activityDoc.Reason = reason;
                            _changed = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counts the childless rows below the given row, not counting the row itself. A category
        /// with no items counts as a leaf. For a room with one category holding two lines of three
        /// activities each, the result is 6.
        /// </summary>
        private int LeafCount(QrResultsRow row)
        {
            var leaves = 0;
            foreach (var subRow in row.SubItems)
            {
                if (subRow.SubItems == null || subRow.SubItems.Count == 0)
                {
                    leaves++;
                }
                else
                {
                    leaves += LeafCount(subRow);
                }
            }
            return leaves;
        }

        /// <summary>
        /// Acts only on changes to the currently selected row; a change reported for any other row
        /// is ignored. In every branch, the overall validity is reported afterwards.
        /// </summary>
        private void OnReasonValidation(QrResultsRow changedGroup)
        {
            if (changedGroup == SelectedRow)
            {
                switch (changedGroup.Type)
                {
                    case QRDataResultType.Activity:
                        UpwardCheck(changedGroup);
                        break;
                    case QRDataResultType.Line:
                    case QRDataResultType.Category:
                    case QRDataResultType.Group:
                        var num = LeafCount(changedGroup);
                        // With more than one leaf below, the user confirms before the reason
                        // overwrites all of them. With exactly one leaf, it is applied without
                        // asking.
                        if (num > 1)
                        {
                            // Do a popup.
                            AskYesNoQuestion(RS.APPLY_QR_REASON_CHANGED, delegate(bool yesNoAnswer)
                                {
                                    if (!yesNoAnswer)
                                    {
                                        // Declining rebuilds this row's reason from its children
                                        // by running the upward check from its first child. That
                                        // puts back their common reason, or the blank marker if
                                        // they differ.
                                        UpwardCheck(changedGroup.SubItems[0]);
                                    }
                                    else
                                    {
                                        // Descendant rows change only on screen here. Their stored
                                        // activity reasons are written later by
                                        // IsUpdatedAndSaveControl.
                                        ReplaceAllSubitemSelectedReasons(changedGroup);
                                        UpwardCheck(changedGroup);
                                        // Validity is reported again inside the callback so that
                                        // it reflects the reasons just pushed down.
                                        SysAction.RunAction(AreResultsValidAction, Tasks.Results,
                                            ValidateRows(MainGroupItems));
                                    }
                                }
                            );
                        }
                        else if (num > 0)
                        {
                            ReplaceAllSubitemSelectedReasons(changedGroup);
                            UpwardCheck(changedGroup);
                        }
                        else
                        {
                            // A group with no rows below it only has its parents reconciled.
                            UpwardCheck(changedGroup);
                        }
                        break;
                }
                SysAction.RunAction(AreResultsValidAction, Tasks.Results, ValidateRows(MainGroupItems));
            }
        }

        /// <summary>
        /// Copies the group's selection to every descendant, depth first.
        /// </summary>
        private void ReplaceAllSubitemSelectedReasons(QrResultsRow currentGroup)
        {
            foreach (var subItem in currentGroup.SubItems)
            {
                subItem.SelectedReason = currentGroup.SelectedReason;
                ReplaceAllSubitemSelectedReasons(subItem);
            }
        }

        /// <summary>
        /// Reconciles one level. An edited activity first has its reason written to the data. The
        /// parent then receives the reason shared by all its children, or the blank marker
        /// (Int32.MinValue, empty) when they differ, and UpwardReasonChangeUpdate continues from
        /// there. Children are compared by description text, not by id. A top-level row has nothing
        /// to reconcile.
        /// </summary>
        private void UpwardCheck(QrResultsRow editedGroup)
        {
            var upwardCheckBaseCaseHit = editedGroup.ParentGroup == null;

            if (!upwardCheckBaseCaseHit)
            {
                var reason = editedGroup.SelectedReason;
                if (editedGroup.Type == QRDataResultType.Activity)
                {
                    // This is an activity row. Hit the LIN XactDoc.
                    //   (3 levels up to the LIN XactDoc from an activity. Line, Category, then Room XactDocs.)
                    // QRDataResultType.Line || Category || Group
                    var linNode = editedGroup.ParentGroup.ParentGroup.ParentGroup;
                    if (linNode.Type == QRDataResultType.Group)
                    {
                        int groupId;
                        SysConvert.StringToInt(linNode.Id, out groupId);
                        var linItemNode = editedGroup.ParentGroup;
                        int linItemId;
                        SysConvert.StringToInt(linItemNode.Id, out linItemId);
                        var activityId = editedGroup.Id;
                        // The localized selection is mapped to its English description, because
                        // UpdateLinData matches English strings against _qrReasons.
                        var reasonToUse = _qrRulesDoc.QrReasonRefs.GetEnglishReasonDesc(reason.Value, _culture);
                        UpdateLinData(groupId, linItemId, activityId, reasonToUse);
                    }
                }
                
                // Set the parent reason.
                QrResultsRow parentRow = editedGroup.ParentGroup;
                var areAllSelectedWithSameReason = true;
                foreach (var subRow in parentRow.SubItems)
                {
                    var subRowReason = subRow.SelectedReason;
                    if (subRowReason.Value != reason.Value)
                    {
                        areAllSelectedWithSameReason = false;
                        break;
                    }
                }
                if (!areAllSelectedWithSameReason)
                {
                    reason = new KeyValuePair<int, string>(Int32.MinValue, string.Empty);
                    // A parent already showing an empty description is left as it is, and the
                    // climb stops. Example: siblings with reasons A, A and B give the parent the
                    // blank marker, unless it was blank already.
                    if (parentRow.SelectedReason.Value == reason.Value)
                    {
                        upwardCheckBaseCaseHit = true;
                    }
                }
                if (!upwardCheckBaseCaseHit)
                {
                    parentRow.SelectedReason = reason;
                    UpwardReasonChangeUpdate(parentRow, reason);
                }
            }
        }

        /// <summary>
        /// Carries a parent's new reason further up. An empty description is copied to every
        /// ancestor without checking siblings. A real reason climbs only as long as all siblings
        /// share it. At the first level where siblings differ, that parent gets the blank marker,
        /// which then spreads to every ancestor above it; if that parent was already blank, the
        /// climb ends instead.
        /// </summary>
        private void UpwardReasonChangeUpdate(QrResultsRow currentGroup, KeyValuePair<int, string> reason)
        {
            if (reason.Value.Length == 0) // Nothing was selected.
            {
                if (currentGroup.ParentGroup != null)
                {
                    currentGroup.ParentGroup.SelectedReason = reason;
                    UpwardReasonChangeUpdate(currentGroup.ParentGroup, reason);
                }
            }
            else // Something was selected. Check the siblings.
            {
                var areAllSelectedWithSameReason = true;
                if (currentGroup.ParentGroup != null)
                {
                    foreach (var siblingRow in currentGroup.ParentGroup.SubItems)
                    {
                        var siblingRowReason = siblingRow.SelectedReason;
                        if (siblingRowReason.Value != reason.Value) // This sibling hasn't been selected.
                        {
                            areAllSelectedWithSameReason = false;
                            break;
                        }
                    }
                }
                else
                {
                    return;
                }
                if (currentGroup.ParentGroup != null)
                {
                    if (!areAllSelectedWithSameReason)
                    {
                        reason = new KeyValuePair<int, string>(Int32.MinValue, string.Empty);
                        // Stop if the parent was already comboed.
                        if (currentGroup.ParentGroup.SelectedReason.Value == reason.Value)
                        {
                            return;
                        }
                    }
                    currentGroup.ParentGroup.SelectedReason = reason;
                    UpwardReasonChangeUpdate(currentGroup.ParentGroup, reason);
                }
            }
        }

        /// <summary>
        /// Recolors every row and reports through AreResultsValidAction whether all required
        /// reasons are chosen.
        /// </summary>
        public void ValidateControl()
        {
            SysAction.RunAction(AreResultsValidAction, Tasks.Results, ValidateRows(MainGroupItems));
        }

        /// <summary>
        /// Writes the on-screen reasons back into EstData.QrData. Activity reasons under each room
        /// row go through UpdateLinData, and each subtotal child's reason text is converted back to
        /// its value through QrDataTotalDoc. Total rows are not touched, and any stored value that
        /// actually changes sets _changed.
        /// </summary>
        public void IsUpdatedAndSaveControl()
        {
            foreach (var group in MainGroupItems)
            {
                if (group.Type == QRDataResultType.Group)
                {
                    int groupId;
                    SysConvert.StringToInt(group.Id, out groupId);
                    UpdateLinData(group, groupId);
                }
                if (group.Type == QRDataResultType.SubTotal)
                {
                    if (group.SubItems.Count > 0)
                    {
                        foreach (var subItem in group.SubItems)
                        {
                            var resultType = subItem.Type;
                            var reasonText = subItem.SelectedReason.Value;
                            var reasonValue = QrDataTotalDoc.GetSubtotalReasonValue(resultType, reasonText);
                            UpdateSubTotalData(resultType, reasonValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stays true once any save step has changed stored data.
        /// </summary>
        public bool IsDataChanged()
        {
            return _changed;
        }

        /// <summary>
        /// Top-level rows in display order: rooms, then the subtotal row, then totals. Each row
        /// holds its children in SubItems.
        /// </summary>
        public ObservableCollection<QrResultsRow> MainGroupItems { get; private set; }
        /// <summary>
        /// OnReasonValidation acts only on changes to this row.
        /// </summary>
        public QrResultsRow SelectedRow { get; set; }
    }
}
