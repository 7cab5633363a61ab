/*
 * Declares callback shapes and a small VarInfo record on the partial EstData class, and defines
 * helper types used around an estimate. SumComparer orders item IDs by their displayed codes.
 * DuplicateCodes keeps a keyed record of action codes and rejects combinations that clash. A
 * family of comparers sorts one group's line items by category, division, trade, line number,
 * total or a named tag. They share ItemComparerBase, which records the group's item order once in
 * its constructor; derived comparers handle only pairs where both items are summary references and
 * fall back to that recorded order otherwise, so a comparer should be built after the group's
 * items are in place.
 */
using ItemDoc = Ixrerio.Data.ProjDoc.ItemDoc;
using System;
using System.IO;
using System.IO.Compression;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data;
using Core.Data;
using Core.Sys;
using Core.Busi;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.Res;
using Ixrerio.Busi.XssCache;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Monetary;
using Core.Data.Res;
using Core.Busi.SmartObjects;
using Core.Trail;
using Sketch.Interface;

namespace Ixrerio.Busi.EstimateData
{
    public partial class EstData : EstimateDoc, IJewelryInformationProvider
    {
        /// <summary>
        /// Callback shape for visiting a summary assembly: otherData passes input in, outData
        /// passes a result back, and the bool return is the callback's own verdict.
        /// </summary>
        private delegate bool ActionOnSumAsmWithSptIDFunc(SumAssemblyDoc sumAsm, Object otherData, out Object outData);

        #region public delegates
        public delegate void Callback();
        public delegate void CategoryRemovedEventHandler(string catCode);

        public delegate bool GetZipGMTOffsetHandler(EstData estDoc, IXm8State xm8State, out string gmtOffset, out bool tzApply);

        #endregion
        #region VarInfo
        public struct VarInfo
        {
            public string Variable;
            public int Start;
            public int Length;
            public bool NeedsSpace;
        }
        #endregion

    }

    #region Comparer classes
    #region Summary Item comparer
    /// <summary>
    /// Compares two sorted item tables
    /// </summary>
    internal class SumComparer : IComparer<int>
    {
        private EstData _estData;

        public SumComparer(EstData estData)
        {
            _estData = estData;
        }

        /// <summary>
        /// Each ID is turned into its item code through EstData and then into display form by the
        /// translator read from Xm8State on every call. The codes are ordered with string.Compare,
        /// which is culture-sensitive, so the result follows the codes users see rather than the
        /// numeric IDs.
        /// </summary>
        public int Compare(int id1, int id2)
        {
            Translator trans = _estData.Xm8State.Translator;

            string code1 = trans.ItemCodeToDisplay(_estData.GetItemCodeFromItemID(id1));
            string code2 = trans.ItemCodeToDisplay(_estData.GetItemCodeFromItemID(id2));

            return string.Compare(code1, code2);
        }
    }
    #endregion

    #region Events and event args
    public class ItemsChangedEventArgs : EventArgs
    {
        public ItemsChangedEventArgs(int groupId, int itemCountChange)
        {
            GroupId = groupId;
            ItemCountChange = itemCountChange;
        }
        public int ItemCountChange { get; private set; }

        public int GroupId {get; private set;}
    }
    #endregion

    #region Duplicate codes class
    public class DuplicateCodes
    {
        /// <summary>
        /// Maps a key to the actions recorded for it. Each action is wrapped in pipes, so "+" then
        /// "M" is stored as "|+||M|".
        /// </summary>
        private Dictionary<string, string> _usedCodes = new Dictionary<string, string>();

        /// <summary>
        /// Matching the act with pipes on both sides makes it a whole-token test, so looking for
        /// "M" does not match inside a longer act such as "MX".
        /// </summary>
        private static bool HasAct(string list, string act)
        {
            return list.Contains("|" + act + "|");
        }

        /// <summary>
        /// The first act for a code is always accepted. After that, "+" clashes with an existing
        /// "+", "M" or "I"; "M" or "I" clashes with "+" or with itself; "&amp;" clashes with "+",
        /// "-", "M" or "I"; any other act clashes only with itself. On a clash the method returns
        /// false and the stored entry is left unchanged. Example: "M" gives "|M|", then "I" gives
        /// "|M||I|", then "+" returns false.
        /// </summary>
        public bool Add(string sumCode, string act)
        {
            string strActs;
            if (_usedCodes.TryGetValue(sumCode, out strActs))
            {
                if (act == "+")
                {
                    if (HasAct(strActs, "+") ||
                        HasAct(strActs, "M") ||
                        HasAct(strActs, "I"))
                    {
                        return false; // DUPLICATE CODES
                    }
                    // Recorded like any other act, so a later "M", "I" or "&" for this code is
                    // rejected.
                    strActs += "|+|";
                }
                else if (
                    act == "M" ||
                    act == "I")
                {
                    if (HasAct(strActs, "+") ||
                        HasAct(strActs, act))
                    {
                        return false; // DUPLICATE CODES
                    }
                    strActs = strActs + "|" + act + "|";
                }
                else if (act == "&")
                {
                    if (HasAct(strActs, "+") ||
                        HasAct(strActs, "-") ||
                        HasAct(strActs, "M") ||
                        HasAct(strActs, "I"))
                    {
                        return false; // DUPLICATE
                    }
                    // "&" is stored as both "+" and "-", so a later "+", "-", "M", "I" or "&" is
                    // rejected for this code.
                    strActs += "|+|-|";
                }
                else
                {
                    if (HasAct(strActs, act))
                    {
                        return false; // DUPLICATE CODES
                    }
                    strActs = strActs + "|" + act + "|";
                }
            }
            else if (act == "&")
            {
                // A first "&" is stored as "+" and "-" for the same reason as in the clash branch.
                strActs = "|+|-|";
            }
            else
            {
                strActs = "|" + act + "|";
            }
            // Reached only when the act was accepted; rejected acts return before this point.
            _usedCodes[sumCode] = strActs;
            return true;
        }

        /// <summary>
        /// The key comes from Item.BuildCode, so the same category and selection always map to the
        /// same entry.
        /// </summary>
        public bool Add(string cat, string sel, string act)
        {
            string sumCode = Item.BuildCode(cat, sel);
            return this.Add(sumCode, act);
        }

        /// <summary>
        /// The " AP: " suffix gives each attach point its own entry. act may hold several
        /// comma-separated actions, and each is trimmed and tried in turn. A failure does not stop
        /// the loop, so later actions are still recorded and the result is false if any one
        /// clashed. Example: "+, M" records "+" and then rejects "M".
        /// </summary>
        public bool Add(string cat, string sel, string act, string sketchAttachPoint)
        {
            string sumCode = Item.BuildCode(cat, sel) + " AP: " + sketchAttachPoint;
            bool isValid = true;
            var acts = act.Split(',');
            for (int i = 0; i < acts.Length; i++)
            {
                if (!Add(sumCode, acts[i].Trim()))
                    isValid = false;
            }
            return isValid;
        }

        /// <summary>
        /// The three IDs, joined with spaces, form the key. The stored value holds no acts, so any
        /// repeat of the same triple is rejected, whatever act rules apply to code keys.
        /// </summary>
        public bool Add(decimal groupID, decimal storeID, decimal itemID)
        {
            string ids = groupID.ToString() + " " + storeID.ToString() + " " + itemID.ToString();
            string strActs;
            if (_usedCodes.TryGetValue(ids, out strActs))
            {
                return false; // DUPLICATE CODES
            }
            _usedCodes[ids] = "";
            return true;
        }
        /// <summary>
        /// The prefix marks note keys in the dictionary that code keys also use. Repeating the same
        /// note text returns false.
        /// </summary>
        public bool Add(string note)
        {
            string noteText = "_ _NOTE:" + note;
            string strActs;
            if (_usedCodes.TryGetValue(noteText, out strActs))
            {
                return false; // DUPLICATE CODES
            }
            _usedCodes[noteText] = "";
            return true;
        }
    }
    #endregion

    #region comparer base class
    internal partial class ItemComparerBase : IComparer
    {
        /// <summary>
        /// Used by the derived comparers to look up summary items, prices, tags and trade codes.
        /// </summary>
        protected EstData _estData;
        /// <summary>
        /// Maps a summary-reference line number to the item's position among only those items that
        /// have a summary reference.
        /// </summary>
        protected SysSortedList<int, int> _origPos = new SysSortedList<int, int>();
        /// <summary>
        /// Maps each item ID to its zero-based position in the group's current item order.
        /// </summary>
        private readonly Dictionary<int, int> _origItemPos = new Dictionary<int, int>();

        /// <summary>
        /// Positions are recorded once, here. Items added or reordered later are not reflected, and
        /// an item missing from the maps reads as position 0.
        /// </summary>
        public ItemComparerBase(EstData estData, int grpID)
        {
            _estData = estData;
            FillOrigPosition(grpID);
        }

        #region Private Functions
        // grab the original positions for the items in order to break ties (when 2 items are considered to be at the 
        // same "position" in a SummaryItem-sorted list
        private void FillOrigPosition(int grpID)
        {
            GroupingDoc grpDoc;
            // When the group is not found, both maps stay empty, so every position reads 0 and the
            // base Compare returns 0 for every pair.
            if (!_estData.Get(grpID, out grpDoc))
                return;

            ItemDoc linDoc;
            if (grpDoc.Items.GetFirst(out linDoc))
            {
                int count = 0;
                do
                {
                    _origItemPos[linDoc.ID] = _origItemPos.Count;
                    ItemSummaryRefDoc sumRefDoc;
                    if (linDoc.GetSummaryRef(out sumRefDoc))
                        _origPos.Add(sumRefDoc.LineNumber, count++);
                } while (grpDoc.Items.GetNext(ref linDoc));
            }
        }
        #endregion Private Functions

        // if the 2 TransferItems passed in are at the same position in a SummaryItemList sort, 
        // break the tie based on original order of the line items
        // return: LESS_THAN if order(x)<order(y), GREATER_THAN if order(y)<order(x)
        // Use it only when x.ParentGroupID == y.ParentGroupID
        protected int BreakTieWithOrder([NotNull]TransferItemDoc trItem1, [NotNull]TransferItemDoc trItem2)
        {
            // Line numbers are read from the transfer items and looked up in the map built from
            // the group's summary references.
            int lineNumber1 = trItem1.LineNumber;
            int lineNumber2 = trItem2.LineNumber;
            int pos1;
            _origPos.TryGetValue(lineNumber1, out pos1);

            int pos2;
            _origPos.TryGetValue(lineNumber2, out pos2);

            // Returns 0 when both positions are equal. A missing line number reads as position 0,
            // so it ties with the first item and sorts ahead of the rest.
            return pos1.CompareTo(pos2);
        }

        /// <summary>
        /// Items that a derived comparer does not order keep the order they had in the group.
        /// </summary>
        public virtual int Compare(object x, object y)
        {
            // Both arguments are cast to ItemDoc, so any other object type throws
            // InvalidCastException.
            int pos1;
            _origItemPos.TryGetValue(((ItemDoc)x).ID, out pos1);
            int pos2;
            _origItemPos.TryGetValue(((ItemDoc)y).ID, out pos2);
            return pos1.CompareTo(pos2);
        }
    }
    #endregion

    #region comparer for category property
    internal sealed class ItemComparerByCategory : ItemComparerBase
    {
        public ItemComparerByCategory(EstData estData, int grpID)
            : base(estData, grpID)
        { }

        /// <summary>
        /// Only a pair where both items are summary references is ordered by SumItemDoc.Compare. A
        /// mixed pair, or a pair of other item types, keeps the group order from the base class.
        /// </summary>
        public override int Compare(object x, object y)
        {
            ItemDoc linDoc1 = (ItemDoc)x;
            ItemDoc linDoc2 = (ItemDoc)y;

            if (linDoc1.Type == linDoc2.Type && linDoc1.Type == Ixrerio.Data.ProjDoc.ItemType.SummaryRef)
            {
                SumItemDoc sumItem1;
                // An item whose summary item cannot be found sorts after one that has it. Two
                // items without one keep the base comparison's order.
                if (!_estData.SumItems.GetFromID(_estData.GetSumIDFromLinID(linDoc1.ID), out sumItem1))
                    return _estData.SumItems.GetFromID(_estData.GetSumIDFromLinID(linDoc2.ID), out _) ? 1 : base.Compare(x, y);
                SumItemDoc sumItem2;
                if (!_estData.SumItems.GetFromID(_estData.GetSumIDFromLinID(linDoc2.ID), out sumItem2))
                    return -1;

                return sumItem1.Compare(sumItem2);
            }
            else
            {
                return base.Compare(x, y);
            }
        }
    }
    #endregion

    #region comparer for division property
    internal sealed class ItemComparerByDivision : ItemComparerBase
    {
        public ItemComparerByDivision(EstData estData, int grpID)
            : base(estData, grpID)
        { }

        /// <summary>
        /// Uses the same pattern and missing-item rules as the category comparer, but orders found
        /// summary items with CompareByDivision.
        /// </summary>
        public override int Compare(object x, object y)
        {
            ItemDoc linDoc1 = (ItemDoc)x;
            ItemDoc linDoc2 = (ItemDoc)y;

            if (linDoc1.Type == linDoc2.Type && linDoc1.Type == Ixrerio.Data.ProjDoc.ItemType.SummaryRef)
            {
                SumItemDoc sumItem1;
                if (!_estData.SumItems.GetFromID(_estData.GetSumIDFromLinID(linDoc1.ID), out sumItem1))
                    return _estData.SumItems.GetFromID(_estData.GetSumIDFromLinID(linDoc2.ID), out _) ? 1 : base.Compare(x, y);
                SumItemDoc sumItem2;
                if (!_estData.SumItems.GetFromID(_estData.GetSumIDFromLinID(linDoc2.ID), out sumItem2))
                    return -1;

                return sumItem1.CompareByDivision(sumItem2);
            }
            else
            {
                return base.Compare(x, y);
            }
        }
    }
    #endregion

    #region comparer for trade property
    internal sealed class ItemComparerByTrade : ItemComparerBase
    {
        public ItemComparerByTrade(EstData estData, int grpID)
            : base(estData, grpID)
        { }

        /// <summary>
        /// Uses the same pattern and missing-item rules as the category comparer. Each summary
        /// item's trade code is resolved through EstData and passed to CompareByTrade along with
        /// the items.
        /// </summary>
        public override int Compare(object x, object y)
        {
            ItemDoc linDoc1 = (ItemDoc)x;
            ItemDoc linDoc2 = (ItemDoc)y;

            if (linDoc1.Type == linDoc2.Type && linDoc1.Type == Ixrerio.Data.ProjDoc.ItemType.SummaryRef)
            {
                SumItemDoc sumItem1;
                if (!_estData.SumItems.GetFromID(_estData.GetSumIDFromLinID(linDoc1.ID), out sumItem1))
                    return _estData.SumItems.GetFromID(_estData.GetSumIDFromLinID(linDoc2.ID), out _) ? 1 : base.Compare(x, y);
                SumItemDoc sumItem2;
                if (!_estData.SumItems.GetFromID(_estData.GetSumIDFromLinID(linDoc2.ID), out sumItem2))
                    return -1;

                return sumItem1.CompareByTrade(sumItem2, _estData.GetTradeCodeFromSummaryItem(sumItem1), _estData.GetTradeCodeFromSummaryItem(sumItem2));
            }
            else
            {
                return base.Compare(x, y);
            }
        }
    }
    #endregion

    #region comparer for line property
    internal sealed class ItemComparerByLine : ItemComparerBase
    {
        public ItemComparerByLine(EstData estData, int grpID)
            : base(estData, grpID)
        { }

        /// <summary>
        /// Summary-reference items are ordered by the line number of their summary reference; other
        /// pairs keep the group order.
        /// </summary>
        public override int Compare(object x, object y)
        {
            ItemDoc linDoc1 = (ItemDoc)x;
            ItemDoc linDoc2 = (ItemDoc)y;

            if (linDoc1.Type == linDoc2.Type && linDoc1.Type == Ixrerio.Data.ProjDoc.ItemType.SummaryRef)
            {
                ItemSummaryRefDoc sumRefDoc1;
                // An item without a summary reference sorts after one that has it. Two such items
                // compare as equal.
                bool hasRef1 = linDoc1.GetSummaryRef(out sumRefDoc1);
                ItemSummaryRefDoc sumRefDoc2;
                bool hasRef2 = linDoc2.GetSummaryRef(out sumRefDoc2);
                if (!hasRef1 || !hasRef2)
                    return (hasRef1 == hasRef2) ? 0 : (hasRef1 ? -1 : 1);

                return checked(sumRefDoc1.LineNumber - sumRefDoc2.LineNumber);
            }
            else
            {
                return base.Compare(x, y);
            }
        }
    }
    #endregion

    #region comparer for total property
    internal sealed class ItemComparerByTotal : ItemComparerBase
    {
        public ItemComparerByTotal(EstData estData, int grpID)
            : base(estData, grpID)
        { }

        /// <summary>
        /// Builds a transfer item for each line and compares extended prices computed from the
        /// item's act and quantity, rounded to the estimate's unit-price decimal places.
        /// </summary>
        public override int Compare(object x, object y)
        {
            ItemDoc linDoc1 = (ItemDoc)x;
            ItemDoc linDoc2 = (ItemDoc)y;

            if (linDoc1.Type == linDoc2.Type && linDoc1.Type == Ixrerio.Data.ProjDoc.ItemType.SummaryRef)
            {
                TransferItemDoc item1 = TransferItemDoc.Create();
                TransferItemDoc item2 = TransferItemDoc.Create();
                item1.GetFromLinObj(_estData, linDoc1);
                item2.GetFromLinObj(_estData, linDoc2);

                int unitPriceDecimals = _estData.QuickLookup.UnitPriceDecPlaces;

                double total1 = item1.GetExtendedPrice(item1.Act, item1.Qty, unitPriceDecimals);
                double total2 = item2.GetExtendedPrice(item2.Act, item2.Qty, unitPriceDecimals);

                // When CompareDoubles reports the totals equal, the result is 0 without consulting
                // the group order, so the final order of equal totals is left to the sorting
                // routine.
                if (SysMath.CompareDoubles(total1, total2) == 0)
                    return 0;

                return (total1 > total2) ? 1 : -1;
            }
            else
            {
                return base.Compare(x, y);
            }
        }
    }

    #endregion

    #region comparer for a tag property
    internal sealed class ItemComparerByTag : ItemComparerBase
    {
        #region private fields
        private readonly string _tagName;
        #endregion

        #region constructors
        public ItemComparerByTag(EstData estData, int grpID, string tagName)
            : base(estData, grpID)
        {
            _tagName = tagName;
        }
        #endregion

        #region public methods
        /// <summary>
        /// Tag values are read from transfer items built from each line, so the tag named in the
        /// constructor is looked up on every comparison.
        /// </summary>
        public override int Compare(object x, object y)
        {
            ItemDoc linDoc1 = (ItemDoc)x;
            ItemDoc linDoc2 = (ItemDoc)y;

            if (linDoc1.Type == linDoc2.Type && linDoc1.Type == Ixrerio.Data.ProjDoc.ItemType.SummaryRef)
            {
                // get transfer items
                TransferItemDoc trItem1 = TransferItemDoc.Create();
                TransferItemDoc trItem2 = TransferItemDoc.Create();
                trItem1.GetFromLinObj(_estData, linDoc1);
                trItem2.GetFromLinObj(_estData, linDoc2);

                // get values of the tag which is compared
                Tag tag1;
                // An item that lacks the tag sorts after one that has it. If neither has it, the
                // original order decides.
                bool hasTag1 = trItem1.Tags.GetTagByName(_tagName, out tag1);
                Tag tag2;
                bool hasTag2 = trItem2.Tags.GetTagByName(_tagName, out tag2);
                if (!hasTag1 || !hasTag2)
                    return (hasTag1 == hasTag2) ? BreakTieWithOrder(trItem1, trItem2) : (hasTag1 ? -1 : 1);

                // When the two tags have different types, their string forms are compared instead
                // of their typed values.
                if (tag1.Type != tag2.Type)
                    return String.Compare(tag1.TagStringValue, tag2.TagStringValue);

                int cmpRes;
                switch ( tag1.Type )
                {
                    case TagTypeEnum.Date:
                    case TagTypeEnum.DateTime:
                        cmpRes = CompareXWDates( (XWDateTime)tag1.GetValue(), (XWDateTime)tag2.GetValue() );
                        break;
                    case TagTypeEnum.Number:
                        // The unboxing casts need GetValue to return boxed XWDateTime for date
                        // tags and boxed double for number tags; any other runtime type throws
                        // InvalidCastException.
                        cmpRes = SysMath.CompareDoubles((double)tag1.GetValue(), (double)tag2.GetValue());
                        break;
                    default:
                        cmpRes = String.Compare(tag1.TagStringValue, tag2.TagStringValue);
                        break;
                }
                // handle break-ties stuff only if cmRes == 0
                return (cmpRes != 0) ? cmpRes : BreakTieWithOrder( trItem1, trItem2 );
            }
            else
            {
                return base.Compare(x, y);
            }
        }
        #endregion

        #region privated helpers
        /// <summary>
        /// Relies on the == and &gt; operators that XWDateTime defines, and returns only -1, 0 or
        /// 1.
        /// </summary>
        static int CompareXWDates(XWDateTime d1, XWDateTime d2)
        {
            if (d1 == d2)
                return 0;

            return (d1 > d2 ? 1 : -1);
        }
        #endregion
    }
    #endregion

    #endregion

    /// <summary>
    /// Holds a note's text and whether it is attached. Both can be changed after construction, and
    /// a null text passed in is kept as null.
    /// </summary>
    public class NoteInfo
    {
        private string _noteTxt = string.Empty;
        public NoteInfo(string noteTxt, bool attached)
        {
            _noteTxt = noteTxt;
            Attached = attached;
        }

        public string NoteText
        {
            get { return _noteTxt; }
            set { _noteTxt = value; }
        }

        public bool Attached { get; set; }
    }
}
