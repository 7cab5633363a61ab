/*
 * Builds a room, category, item and activity tree from an estimate's QR data and rolls RCV,
 * depreciation and ACV totals up through every level, and separately groups the estimate's QR
 * questions. QRItemAccum.Accumulate walks the group documents and passes each one to QRRoomList,
 * which finds or creates the room and walks that group's items. QRCategoryList looks up each
 * item's transfer item, in the original estimate for removed items and the current one otherwise,
 * and files it by category. QRItemList keeps one QRItemInfo per line item ID, which sums its
 * activity amounts. Each level adds the returned contribution to its own totals and passes the
 * same amount upward. One QrAccumEstData is shared by every level, so the original estimate and
 * the virtualizors are created at most once.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

using Core.Sys;
using Core.Data;
using Core.Data.Estimation;

using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;

namespace Ixrerio.Busi.ProjAccum
{
    /// <summary>
    /// Accumulate must run before Rooms and Totals hold anything other than their empty defaults;
    /// Accumulated is set to true only after the walk over all groups finishes.
    /// </summary>
    public class QRItemAccum
    {
        private QRRoomList _rooms;
        private QRAccumTotals _totals;
        /// <summary>
        /// Handed to every room, category and item built below, so they all share one lazily loaded
        /// original estimate and one pair of virtualizors.
        /// </summary>
        private readonly QrAccumEstData _qrEstData;

        public QRItemAccum(EstData estData)
        {
            _qrEstData = new QrAccumEstData(estData);
        }

        public bool Accumulated { get; private set; }

        public QRRoomList Rooms
        {
            get
            {
                if (_rooms == null)
                {
                    _rooms = new QRRoomList();
                }

                return _rooms;
            }
        }

        public QRAccumTotals Totals
        {
            get
            {
                if (_totals == null)
                {
                    _totals = new QRAccumTotals(0.00, 0.00, 0.00);
                }

                return _totals;
            }
        }

        /// <summary>
        /// Resets the grand totals to zero, so after the walk they equal the sum of what each
        /// Rooms.Add call returned on this run. The room list itself is not cleared. A group
        /// already present reuses its room, and item IDs that room already holds add zero (see
        /// QRItemList.Add).
        /// </summary>
        public void Accumulate()
        {
            _totals = new QRAccumTotals(0.00, 0.00, 0.00);

            var qrData = _qrEstData.CurrentEstData.QrData;
            var groups = qrData.Groups;

            QrDataGroupDoc groupDoc;

            // GetFirst/GetNext iterate the group documents; an estimate with no groups leaves all
            // totals at zero.
            if (groups.GetFirst(out groupDoc))
            {
                do
                {
                    _totals.Add(Rooms.Add(_qrEstData, groupDoc));
                }
                while (groups.GetNext(ref groupDoc));
            }

            this.Accumulated = true;
        }
    }

    // This class provides the means to get at QR Estimate data that
    // is both the ORIGINAL actual data as well as the CURRENT actual data.
    // This is used primarily so we can report on QR estimate info that
    // is represented as the "remove and replace" situation in order to
    // tie the details into the report.
    public class QrAccumEstData
    {
        /// <summary>
        /// Stays null until OriginalEstData is first read.
        /// </summary>
        private EstData _origEstData;
        /// <summary>
        /// Both virtualizors are created on first read and cached; the original one needs
        /// OriginalEstData, so reading it also loads the original estimate.
        /// </summary>
        private LaborMinimumVirtualizor _currLmVirtualizor;
        private LaborMinimumVirtualizor _origLmVirtualizor;

        [NotNull]
        public EstData CurrentEstData { get; private set; }
        public QrAccumEstData([NotNull] EstData estData)
        {
            this.CurrentEstData = estData;
        }

        [NotNull]
        public EstData OriginalEstData
        {
            get
            {
                if (_origEstData == null)
                {
                    // Built with the current estimate's Xm8State and loaded from the document that
                    // Info.OrigDoc names; the first read pays for the load and later reads reuse
                    // the cached instance.
                    _origEstData = new EstData(CurrentEstData.Xm8State);
                    _origEstData.Load(this.CurrentEstData.Info.OrigDoc, false);
                }
                return _origEstData;
            }
        }

        [NotNull]
        public LaborMinimumVirtualizor CurrentVirtualizor
        {
            get
            {
                return _currLmVirtualizor ?? (_currLmVirtualizor = new LaborMinimumVirtualizor(CurrentEstData));
            }
        }

        [NotNull]
        public LaborMinimumVirtualizor OriginalVirtualizor
        {
            get
            {
                return _origLmVirtualizor ?? (_origLmVirtualizor = new LaborMinimumVirtualizor(OriginalEstData));
            }
        }
    }

    /// <summary>
    /// Rooms stay in the order first seen in the list, and the dictionary maps a group reference ID
    /// to its list index, so a lookup by ID needs no scan.
    /// </summary>
    public class QRRoomList
    {
        private readonly Dictionary<int, int> _idToIdxLookup = new Dictionary<int, int>();
        private readonly List<QRRoomInfo> _roomInfoList = new List<QRRoomInfo>();

        public int Count
        {
            get { return _roomInfoList.Count; }
        }

        public QRAccumTotals Add(QrAccumEstData qrEstData, QrDataGroupDoc groupDoc)
        {
            // Holds only the amounts added by this call, not the room's running totals, so the
            // caller can sum it into the grand total without counting anything twice.
            QRAccumTotals accum = new QRAccumTotals(0.00, 0.00, 0.00);
            QRRoomInfo info;
            int groupRefID = groupDoc.GroupReferenceID;

            // A group ID seen before reuses its room, so repeated group documents merge into one
            // room. The room's action type stays that of the first document.
            if (!GetByGroupID(groupRefID, out info))
            {
                info = new QRRoomInfo(groupRefID, groupDoc.DataActionType, qrEstData);
                _roomInfoList.Add(info);
                // The index is Count - 1 right after the append, e.g. the third room stored gets
                // index 2.
                _idToIdxLookup.Add(groupRefID, _roomInfoList.Count - 1);
            }

            QrDataGroupDoc items = groupDoc;
            QrDataItemDoc itemDoc;

            // The group document itself iterates its item documents.
            if (items.GetFirst(out itemDoc))
            {
                do
                {
                    accum.Add(info.Add(itemDoc));
                }
                while (items.GetNext(ref itemDoc));
            }

            return accum;
        }

        public bool GetByIndex(int index, out QRRoomInfo roomInfo)
        {
            // Only the upper bound is tested, so callers pass indices from 0 upward.
            if (index < _roomInfoList.Count)
            {
                roomInfo = _roomInfoList[index];
                return true;
            }

            roomInfo = null;
            return false;
        }

        public bool GetByGroupID(int grpID, out QRRoomInfo roomInfo)
        {
            int idx;

            if (_idToIdxLookup.TryGetValue(grpID, out idx))
            {
                // Entries are never removed from either collection, so an index found in the
                // dictionary is always within the list.
                return GetByIndex(idx, out roomInfo);
            }

            roomInfo = null;
            return false;
        }
    }

    public class QRRoomInfo
    {
        private readonly int _grpRefID;
        private QRCategoryList _cats;
        private QRAccumTotals _totals;
        private readonly QRDataActionType _actionType;
        private readonly QrAccumEstData _qrEstData;

        public QRRoomInfo(int groupReferenceID, QRDataActionType actionType, QrAccumEstData qrEstData)
        {
            _grpRefID = groupReferenceID;
            _actionType = actionType;
            _qrEstData = qrEstData;
        }

        public int GroupReferenceID { get { return _grpRefID; } }
        public QRDataActionType ActionType { get { return _actionType; } }

        public QRCategoryList Categories
        {
            get
            {
                if (_cats == null)
                {
                    _cats = new QRCategoryList();
                }

                return _cats;
            }
        }

        public QRAccumTotals Totals
        {
            get
            {
                if (_totals == null)
                {
                    _totals = new QRAccumTotals(0.00, 0.00, 0.00);
                }

                return _totals;
            }
        }

        /// <summary>
        /// Adds this item's contribution to the room totals and returns that same contribution, so
        /// QRRoomList.Add can sum it one level higher.
        /// </summary>
        public QRAccumTotals Add(QrDataItemDoc itemDoc)
        {
            QRAccumTotals accum = this.Categories.Add(_qrEstData, itemDoc);

            this.Totals.Add(accum);

            return accum;
        }

        public string GetRoomDescription()
        {
            // A removed room takes its group path from the original estimate; every other action
            // type uses the current estimate.
            LaborMinimumVirtualizor virtualizor = _actionType == QRDataActionType.Removed
                ? _qrEstData.OriginalVirtualizor
                : _qrEstData.CurrentVirtualizor;

            // The parts of the group path are joined with two spaces, a hyphen and two spaces.
            string roomDesc = virtualizor.BuildGroupPath(this.GroupReferenceID, true, false, "  -  ");
            return roomDesc;
        }
    }

    public class QRCategoryList
    {
        /// <summary>
        /// Keyed by category code. Get(int) reads Values by position, so index order follows this
        /// list's key order.
        /// </summary>
        private readonly SysSortedList<string, QRCategoryInfo> _catInfoList = new SysSortedList<string, QRCategoryInfo>();

        public int Count
        {
            get { return _catInfoList.Count; }
        }

        public QRAccumTotals Add(QrAccumEstData qrEstData, QrDataItemDoc itemDoc)
        {
            // A removed item is resolved in the original estimate and any other item in the
            // current one.
            var virtualizor = itemDoc.Removed ? qrEstData.OriginalVirtualizor : qrEstData.CurrentVirtualizor;
            TransferItemDoc trItem;

            // An item with no matching transfer item contributes zero and creates no category
            // entry.
            if (!virtualizor.GetTransferItem(itemDoc, out trItem))
            {
                return new QRAccumTotals(0.00, 0.00, 0.00);
            }

            string cat = trItem.Cat ?? string.Empty;
            QRCategoryInfo catInfo;

            // A null category code is kept under the empty code, so such items share one
            // category.
            if (!Get(cat, out catInfo))
            {
                catInfo = new QRCategoryInfo(cat, qrEstData);
                _catInfoList.Add(cat, catInfo);
            }

            return catInfo.Add(trItem, itemDoc);
        }

        /// <summary>
        /// A null code never matches here, while Add stores null codes under the empty string.
        /// </summary>
        public bool Get(string catCode, out QRCategoryInfo catInfo)
        {
            if (catCode != null && _catInfoList.TryGetValue(catCode, out catInfo))
            {
                return true;
            }

            catInfo = null;
            return false;
        }

        public bool Get(int index, out QRCategoryInfo catInfo)
        {
            if (index < this.Count)
            {
                catInfo = _catInfoList.Values[index];
                return true;
            }

            catInfo = null;
            return false;
        }
    }

    public class QRCategoryInfo
    {
        private QRItemList _items;
        private QRAccumTotals _totals;
        private readonly QrAccumEstData _qrEstData;

        public QRCategoryInfo(string categoryCode, QrAccumEstData qrEstData)
        {
            this.CategoryCode = categoryCode;
            _qrEstData = qrEstData;
        }

        public string CategoryCode { get; private set; }

        public QRItemList Items
        {
            get
            {
                if (_items == null)
                {
                    _items = new QRItemList();
                }

                return _items;
            }
        }

        public QRAccumTotals Totals
        {
            get
            {
                if (_totals == null)
                {
                    _totals = new QRAccumTotals(0.00, 0.00, 0.00);
                }

                return _totals;
            }
        }

        /// <summary>
        /// Same pattern as QRRoomInfo.Add: the item list returns the contribution, which is added
        /// to the category totals and then returned upward.
        /// </summary>
        public QRAccumTotals Add(TransferItemDoc trItem, QrDataItemDoc itemDoc)
        {
            QRAccumTotals accum = this.Items.Add(trItem, itemDoc, _qrEstData);

            this.Totals.Add(accum);

            return accum;
        }

        public string GetCategoryDescription()
        {
            string catDesc;

            // Get the description for this category from the
            // current estimate, if possible. If not, then we
            // attempt to get it from the original estimate:
            if (!_qrEstData.CurrentVirtualizor.GetCategoryDescription(this.CategoryCode, out catDesc))
            {
                // Called only when the current estimate gives no description; catDesc keeps
                // whatever this lookup outputs.
                _qrEstData.OriginalVirtualizor.GetCategoryDescription(this.CategoryCode, out catDesc);
            }

            // The translator runs only on a non-empty description; a null or empty one goes to the
            // resource string unchanged.
            if (!string.IsNullOrEmpty(catDesc))
            {
                catDesc = _qrEstData.CurrentEstData.Translator.CatDescToDisplay(this.CategoryCode, catDesc);
            }

            // The code is translated for display whether or not a description was found.
            string catCodeToDisplay = _qrEstData.CurrentEstData.Translator.CatCodeToDisplay(this.CategoryCode);
            return RS.ITEM_AVAILABLE_UPDATED(catCodeToDisplay, catDesc);
        }
    }

    public class QRItemList
    {
        private readonly Dictionary<int /* Item ID */, int /* Idx */> _idToIdxLookup = new Dictionary<int, int>();
        private readonly List<QRItemInfo> _itemInfoList = new List<QRItemInfo>();

        public int Count
        {
            get { return _itemInfoList.Count; }
        }

        public QRAccumTotals Add(TransferItemDoc trItem, QrDataItemDoc itemDoc, QrAccumEstData qrEstData)
        {
            QRItemInfo info;
            int itemID = itemDoc.LineItemReferenceID;

            // Only the first document with a given LineItemReferenceID builds a QRItemInfo. A
            // later document with the same ID adds nothing and returns zero totals.
            if (!GetByItemID(itemID, out info))
            {
                info = new QRItemInfo(trItem, itemDoc, qrEstData);
                _itemInfoList.Add(info);
                _idToIdxLookup.Add(itemID, _itemInfoList.Count - 1);
                // Returns the item's own Totals object, not a copy. Callers only read it when
                // adding it into their own totals; changing it would change the item's totals.
                return info.Totals;
            }

            // This is a removed item.
            return new QRAccumTotals(0.00, 0.00, 0.00);
        }

        public bool GetByIndex(int index, out QRItemInfo itemInfo)
        {
            if (index < _itemInfoList.Count)
            {
                itemInfo = _itemInfoList[index];
                return true;
            }

            itemInfo = null;
            return false;
        }

        public bool GetByItemID(int itemID, out QRItemInfo itemInfo)
        {
            int idx;

            if (_idToIdxLookup.TryGetValue(itemID, out idx))
            {
                return GetByIndex(idx, out itemInfo);
            }

            itemInfo = null;
            return false;
        }
    }

    public class QRItemInfo
    {
        /// <summary>
        /// Maps each activity code to its QRItemActInfo in insertion order, so an activity can be
        /// read either by code or by position.
        /// </summary>
        private readonly OrderedDictionary _itemActs = new OrderedDictionary();
        private QRAccumTotals _totals;
        private readonly QrAccumEstData _qrEstData;
        private readonly bool _removed;

        public QRItemInfo(TransferItemDoc trItem, QrDataItemDoc qrItem, QrAccumEstData qrEstData)
        {
            _qrEstData = qrEstData;
            // Decides whether GetFullDescription expands the text against the original estimate or
            // the current one.
            _removed = qrItem.Removed;
            this.LineItemID = trItem.RefItemID;
            this.GroupingID = trItem.RefGrpID;
            this.LineNumber = trItem.LineNumber;
            this.Category = trItem.Cat;
            this.Selector = trItem.Sel;
            this.Description = trItem.Desc;
            this.Calculation = trItem.Calc;
            // An "&" activity on the transfer item marks remove-and-replace, which adds an a/b
            // suffix to each activity's line number.
            bool isRemoveAndReplace = (trItem.Act == "&");

            QrDataItemActDoc itemAct;

            if (qrItem.GetFirst(out itemAct))
            {
                do
                {
                    string actCode = itemAct.Activity;

                    // Duplicate activity entries are ignored; only the first one is kept.
                    if (_itemActs.Contains(actCode) == false)
                    {
                        _itemActs.Add(actCode, new QRItemActInfo(itemAct, this.LineNumber, isRemoveAndReplace));

                        // Sums the amounts of each activity that is kept. For example, activities
                        // of 100/20/80 and 50/0/50 give RCV 150, depreciation 20 and ACV 130, each
                        // split by sign in QRAccumAmounts.
                        Totals.Add(new QRAccumTotals(itemAct.RCV, itemAct.Depreciation, itemAct.ACV));
                    }
                }
                while (qrItem.GetNext(ref itemAct));
            }
        }

        public int LineItemID { get; private set; }
        public int GroupingID { get; private set; }

        public int LineNumber { get; set; }
        public string Category { get; set; }
        public string Selector { get; set; }
        public string Description { get; set; }
        public string Calculation { get; private set; }

        public int ActivityCount
        {
            get { return _itemActs.Count; }
        }

        public QRAccumTotals Totals
        {
            get
            {
                if (_totals == null)
                {
                    _totals = new QRAccumTotals(0.00, 0.00, 0.00);
                }

                return _totals;
            }
        }

        /// <summary>
        /// Reads by position in the ordered dictionary; only the upper bound is tested.
        /// </summary>
        public bool Get(int idx, out QRItemActInfo qrItemActInfo)
        {
            qrItemActInfo = null;

            if (idx < this.ActivityCount)
            {
                qrItemActInfo = _itemActs[idx] as QRItemActInfo;
            }

            return (qrItemActInfo != null);
        }

        public bool Get(string actCode, out QRItemActInfo qrItemActInfo)
        {
            qrItemActInfo = null;

            if (_itemActs.Contains(actCode))
            {
                qrItemActInfo = _itemActs[actCode] as QRItemActInfo;
            }

            return (qrItemActInfo != null);
        }

        public string GetFullDescription()
        {
            // A removed item is expanded against the original estimate and any other item against
            // the current one.
            var estData = _removed ? _qrEstData.OriginalEstData : _qrEstData.CurrentEstData;
            // The line number is formatted with "n0", giving no decimals and the current culture's
            // group separators, e.g. 1234 becomes "1,234" under an English culture.
            string desc = GetFullItemDescription(estData,
                                                 this.Category,
                                                 this.Selector,
                                                 this.Description,
                                                 this.Calculation,
                                                 this.GroupingID,
                                                 this.GetActivityCode(),
                                                 this.LineNumber.ToString("n0"));
            
            return desc;
        }

        public string GetFullItemActDescription(QRItemActInfo actInfo)
        {
            // Picks the estimate from this activity's action type rather than from the item's
            // removed flag.
            EstData estData = actInfo.ActionType == QRDataActionType.Removed ? _qrEstData.OriginalEstData : _qrEstData.CurrentEstData;
            return GetFullItemDescription(estData,
                                          this.Category,
                                          this.Selector,
                                          this.Description,
                                          this.Calculation,
                                          this.GroupingID,
                                          actInfo.Activity,
                                          actInfo.LineNumber);
        }

        /// <summary>
        /// The result is the line number and a period, then the translated activity description,
        /// then the expanded item description, all separated by single spaces.
        /// </summary>
        private static string GetFullItemDescription(
            [NotNull] EstData estData,
             string catCode, 
             string selCode, 
             string itemDesc,
             [NotNull] string calc,
             int grpID, 
             string actCode, 
             string lineNum)
        {
            string expDesc;
            // ExpandDesc receives the translated item description, the calculation and the
            // grouping ID, and writes the expanded text to expDesc.
            estData.ExpandDesc(grpID, estData.Translator.ItemDescToDisplay(catCode, selCode, itemDesc), calc, 0.00, DeprecUse.Normal, null, out expDesc);

            string actSlDesc = estData.Translator.ActDescToDisplay(actCode, Act.GetActivityDescription(actCode));
            return String.Format("{0}. {1} {2}", lineNum, actSlDesc, expDesc);
        }

        /// <summary>
        /// More than one activity gives "&amp;", exactly one activity gives its own code, and none
        /// gives "+".
        /// </summary>
        public string GetActivityCode()
        {
            if (this.ActivityCount > 1)
            {
                return "&";
            }
            else
            {
                QRItemActInfo itemActInfo;

                if (this.Get(0, out itemActInfo))
                {
                    return itemActInfo.Activity;
                }

                return "+";
            }
        }
    }

    public class QRItemActInfo
    {
        public QRItemActInfo(QrDataItemActDoc qrItemAct, int itemLineNum, bool isRemoveAndReplace)
        {
            this.Activity = qrItemAct.Activity;
            string lineNumSuffix = isRemoveAndReplace ? this.Activity == "-" ? "a" : "b" : string.Empty;
            this.LineNumber = itemLineNum.ToString("n0") + lineNumSuffix;
            this.RCV = qrItemAct.RCV;
            this.Depreciation = qrItemAct.Depreciation;
            this.ACV = qrItemAct.ACV;
            this.Reason = qrItemAct.Reason;
            this.ActionType = qrItemAct.DataActionType;
        }

        public string LineNumber { get; private set; }
        public string Activity { get; private set; }
        public double RCV { get; private set; }
        public double Depreciation { get; private set; }
        public double ACV { get; private set; }
        public QRDataActionType ActionType { get; private set; }
        public int Reason { get; private set; }
    }

    public class QRAccumTotals
    {
        public QRAccumTotals(double rcv, double depreciation, double acv)
        {
            this.RCV = new QRAccumAmounts(rcv);
            this.Depreciation = new QRAccumAmounts(depreciation);
            this.ACV = new QRAccumAmounts(acv);
        }

        public void Add(QRAccumTotals peer)
        {
            this.RCV.Add(peer.RCV);
            this.Depreciation.Add(peer.Depreciation);
            this.ACV.Add(peer.ACV);
        }

        public QRAccumAmounts RCV { get; private set; }
        public QRAccumAmounts Depreciation { get; private set; }
        public QRAccumAmounts ACV { get; private set; }
    }

    /// <summary>
    /// Keeps the non-negative and negative parts of an amount apart, so report totals can show both
    /// sides.
    /// </summary>
    public class QRAccumAmounts
    {
        public QRAccumAmounts(double amount)
        {
            // Zero and positive amounts, as SysMath.CompareDoubles judges them, go to Overwrite
            // and negative amounts go to Underwrite; the other side stays 0.
            if (SysMath.CompareDoubles(amount, 0.00) >= 0)
            {
                this.Overwrite = amount;
            }
            else
            {
                this.Underwrite = amount;
            }
        }

        /// <summary>
        /// Adds each side only to its own side, so positive and negative amounts never cancel each
        /// other out.
        /// </summary>
        public void Add(QRAccumAmounts peer)
        {
            this.Overwrite += peer.Overwrite;
            this.Underwrite += peer.Underwrite;
        }

        public double Overwrite { get; private set; }
        public double Underwrite { get; private set; }

        public double All
        {
            // Sums magnitudes, e.g. Overwrite 100 and Underwrite -40 give 140 rather than 60.
            get { return Math.Abs(this.Overwrite) + Math.Abs(this.Underwrite); }
        }
    }

    /// <summary>
    /// Questions grouped by their group ID, with key -1 collecting questions whose group has no
    /// entry.
    /// </summary>
    public class QRQuestionAccum : SysSortedList<int, QuestionsByGroup>
    {
        public bool Accumulated { get; private set; }

        public void Accumulate(QrDataDoc qrData)
        {
            // Clearing first means that a repeated call rebuilds the list from this QR data alone.
            this.Clear();

            // Load the groups first...
            QrDataQuestionGroupDoc groupDoc;
            QrDataQuestionGroupsDoc groups = qrData.QuestionGroups;

            if (groups.GetFirst(out groupDoc))
            {
                do
                {
                    base.Add(groupDoc.ID, new QuestionsByGroup(groupDoc));
                }
                while (groups.GetNext(ref groupDoc));
            }

            // Next, insert the ungrouped questions GROUPPOINT...
            var ungrouped = new QuestionsByGroup(new QrDataQuestionGroupDoc { ID = -1 });
            // The -1 entry gets a group document built here with ID -1, since no question group
            // document backs it.
            this.Add(-1, ungrouped);

            // Now, insert the questions into the pre-created groups,
            // or the ungrouped GROUPPOINT...
            QrDataQuestionDoc questionDoc;
            QrDataQuestionsDoc questions = qrData.Questions;

            if (questions.GetFirst(out questionDoc))
            {
                do
                {
                    int gID = questionDoc.Group;
                    QuestionsByGroup quests;

                    // A question whose group ID is -1 also reaches the ungrouped entry through
                    // this lookup.
                    if (this.TryGetValue(gID, out quests))
                    {
                        quests.Add(questionDoc);
                    }
                    else
                    {
                        ungrouped.Add(questionDoc);
                    }
                }
                while (questions.GetNext(ref questionDoc));
            }
            
            // Finally, trash the empty GROUPPOINT (e.g. we went through a dataset with
            // groups, but some were empty and some weren't and we only wanted the ones
            // that had questions)...
            for (int idx = this.Count - 1; idx >= 0; idx--)
            {
                QuestionsByGroup quests;

                // The loop runs from the end so that removing an entry does not shift the indices
                // still to be visited. Empty groups are dropped, including an empty ungrouped
                // entry.
                if (this.GetByIndex(idx, out quests) && quests.QuestionCount == 0)
                {
                    this.RemoveAt(idx);
                }
            }

            this.Accumulated = true; // So that we don't keep coming back for more...
        }
    }

    public class QuestionsByGroup
    {
        private readonly QrDataQuestionGroupDoc _group;
        private readonly List<QrDataQuestionDoc> _questions = new List<QrDataQuestionDoc>();

        public QuestionsByGroup(QrDataQuestionGroupDoc group)
        {
            _group = group;
        }

        public QrDataQuestionGroupDoc Group { get { return _group; } }
        public int QuestionCount { get { return _questions.Count; } }

        public void Add(QrDataQuestionDoc question)
        {
            _questions.Add(question);
        }

        /// <summary>
        /// Questions are returned in the order they were added; only the upper bound is tested.
        /// </summary>
        public bool GetNthQuestion(int index, out QrDataQuestionDoc question)
        {
            if (index < _questions.Count)
            {
                question = _questions[index];
                return true;
            }

            question = null;
            return false;
        }
    }
}
