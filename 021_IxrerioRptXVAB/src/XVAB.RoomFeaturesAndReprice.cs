/*
 * Builds report answers from an estimate: the XVAB part walks the project's grouping tree
 * depth-first through GetFirst/GetNext to count rooms and bathrooms, number rooms and label them,
 * and hands per-room section lookups to GetSingleDescriptionFromSections. XVRepriceInfoArray
 * collects reprice results and keeps running before and after totals as items are added.
 * XVRepriceAB answers questions from that array: totals need no filter, while per-estimate
 * questions need a FILTER_ARRAY_INDEX filter whose value picks the item. GetNextValue supplies
 * those index values one by one, so enumeration of the filter question drives the per-item
 * answers.
 */
using System;
using System.Collections.Generic;
using Core.Rpt.Data;
using Core.Data.Estimation;
using Core.Sys;
using Core.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Rpt.ProjAB;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.XVRes;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Rpt.XVAB
{
    public partial class XVAB : AnswerBase
    {
        /// <summary>
        /// Holds one result row with every column, costs included, kept as display text.
        /// </summary>
        private struct ABResultItem
        {
            public string Name;
            public string Quantity;
            public string OriginalItem;
            public string OriginalCost;
            public string ReplacementItem;
            public string ReplacementCost;
        }

        /// <summary>
        /// Tells GetSingleDescriptionFromSections how to show a section's values; counters use
        /// Percent and the other room lookups here use Number.
        /// </summary>
        private enum ValueType
        {
            Percent,
            Number,
            None
        }

        /// <summary>
        /// Recursive preorder walk that adds one to counts[GetRoomSize(grp)] for each group of
        /// grpType, the starting group included, so the caller's array must cover every size
        /// GetRoomSize can return.
        /// </summary>
        private void GetRoomCountAndSizes(GroupingType grpType, GroupingDoc grp, ref int[] counts)
        {
            if (grp.Type == grpType)
            {
                int size = GetRoomSize(grp);
                counts[size]++;
            }
            GroupingDoc child;
            if (grp.GetFirst(out child))
            {
                do
                {
                    GetRoomCountAndSizes(grpType, child, ref counts);
                } while (grp.GetNext(ref child));
            }
        }

        /// <summary>
        /// Lists 1.5 baths first, then full, 3/4 and half, skipping zero counts; counts {1,0,2,0}
        /// give "2 - FULL_BATH, 1 - _1_2_BATH" and all zeros give NONE.
        /// </summary>
        private string GetBathroomCountAndSizes()
        {
            int[] counts = new int[4];
            GroupingDoc root = ((ProjectDoc)_estData).RootGroup;
            GetBathroomCountAndSizes(root, ref counts);
            string res = "";
            if (counts[3] > 0)
                res += counts[3] + " - " + XVRS._1DOT5_BATH;
            if (counts[2] > 0)
            {
                // The separator is added only once some text exists, so the first listed kind
                // never gets a leading comma.
                if (res.Length > 0)
                    res += ", ";
                res += counts[2] + " - " + XVRS.FULL_BATH;
            }
            if (counts[1] > 0)
            {
                if (res.Length > 0)
                    res += ", ";
                res += counts[1] + " - " + XVRS._3_4_BATH;
            }
            if (counts[0] > 0)
            {
                if (res.Length > 0)
                    res += ", ";
                res += counts[0] + " - " + XVRS._1_2_BATH;
            }
            if (res.Length == 0)
                res = XVRS.NONE;
            return res;
        }

        /// <summary>
        /// Maps half to slot 0, 3/4 to 1, full to 2 and 1.5 to 3; groups of other types add
        /// nothing, but their children are still walked.
        /// </summary>
        private static void GetBathroomCountAndSizes(GroupingDoc grp, ref int[] counts)
        {
            switch (grp.Type)
            {
                case GroupingType.BathHalf: counts[0]++; break;
                case GroupingType.Bath3Q: counts[1]++; break;
                case GroupingType.BathFull: counts[2]++; break;
                case GroupingType.Bath_1_5: counts[3]++; break;
            }
            GroupingDoc child;
            if (grp.GetFirst(out child))
            {
                do
                {
                    GetBathroomCountAndSizes(child, ref counts);
                } while (grp.GetNext(ref child));
            }
        }

        /// <summary>
        /// Every bath subtype shares one label and every garage subtype uses the Garage name,
        /// matching how GetNumRoomsOfTypeAppearingBefore counts them.
        /// </summary>
        private string GetRoomTypeName(GroupingType grpType)
        {
            if (GroupingRoutines.IsBathType(grpType))
                return XVRS.BATH;
            GroupingRoutines routines = new GroupingRoutines();
            if (GroupingRoutines.IsGarageType(grpType))
                return (Translate(routines.GetUIName(GroupingType.Garage)));
            return (Translate(routines.GetUIName(grpType)));
        }

        /// <summary>
        /// The number is the count of same-kind groups met earlier in the preorder walk; a bath
        /// preceded by two other baths of any subtype becomes "#3".
        /// </summary>
        private string GetRoomName(GroupingDoc grp)
        {
            GroupingType type = grp.Type;
            int num = GetNumRoomsOfTypeAppearingBefore(type, grp.ID);
            num++;      // convert from 0-based to 1-based

            return GetRoomTypeName(type) + " #" + num;
        }

        /// <summary>
        /// If grpID is not in the tree, the walk finishes and the count covers every matching
        /// group.
        /// </summary>
        private int GetNumRoomsOfTypeAppearingBefore(GroupingType type, int grpID)
        {
            GroupingDoc grp = ((ProjectDoc)_estData).RootGroup;
            int cnt = 0;
            GetNumRoomsOfTypeAppearingBefore(grp, type, grpID, ref cnt);
            return cnt;
        }

        // returns true if done else false if group w/ grpID encountered
        private static bool GetNumRoomsOfTypeAppearingBefore(GroupingDoc grp, GroupingType type, int grpID, ref int count)
        {
            // The ID is checked before counting, so the target group never counts itself.
            if (grpID == grp.ID)
                return false;           // done
            GroupingType curGrpType = grp.Type;
            // Bath and garage kinds match any subtype: when numbering a full bath, an earlier half
            // bath still adds one.
            if (GroupingRoutines.IsBathType(type) && GroupingRoutines.IsBathType(curGrpType))
                count++;
            else if (GroupingRoutines.IsGarageType(type) && GroupingRoutines.IsGarageType(curGrpType))
                count++;
            else
                if (type == curGrpType)
                    count++;
            GroupingDoc child;
            if (grp.GetFirst(out child))
            {
                do
                {
                    // A false result passes straight up, so sibling groups after the target are
                    // not counted at any level.
                    if (!GetNumRoomsOfTypeAppearingBefore(child, type, grpID, ref count))
                        return false;           // aleady found grpID somewhere in children
                } while (grp.GetNext(ref child));
            }
            return true;
        }

        private string GetRoomNameSizeGrade(GroupingDoc grp)
        {
            GroupingType grpType = grp.Type;
            // Gives text shaped as "Type - Size (Grade)".
            string res = GetRoomTypeName(grpType) + " - " + GetRoomSizeString(grp) + " (" + GetGradeRoom(grp) + ")";
            return res;
        }

        private string GetRoomFixtures(GroupingDoc grp)
        {
            // Passes the same arguments as GetBathFixturesFeatures.
            return GetSingleDescriptionFromSections(grp, "BF", false, ValueType.Number);
        }
		
        private string GetRoomCounters(GroupingDoc grp)
        {
            // Counters are the only lookup here that shows values as percentages.
            return GetSingleDescriptionFromSections(grp, COUNTERS_SECTION, false, ValueType.Percent);
        }
		
        private string GetRoomCabinetsVanityFeatures(GroupingDoc grp)
        {
            return GetSingleDescriptionFromSections(grp, CABINETS_VANITY_FEATURES_SECTION, false, ValueType.Number);
        }

        private string GetRoomKitchenAppliances(GroupingDoc grp)
        {
            return GetSingleDescriptionFromSections(grp, KITCHEN_APPLIANCES_SECTION, false, ValueType.Number);
        }

        private string GetRoomFeatures(GroupingDoc grp)
        {
            return GetSingleDescriptionFromSections(grp, INTERIOR_ROOM_FEATURES_SECTION, false, ValueType.Number);
        }

        private string GetBathFixturesFeatures(GroupingDoc grp)
        {
            return GetSingleDescriptionFromSections(grp, "BF", false, ValueType.Number);
        }

        private string GetSportsCourtRoomFeatures(GroupingDoc grp)
        {
            return GetSingleDescriptionFromSections(grp, SPORTS_COURT_FEATURES_SECTION, false, ValueType.Number);
        }
    }

    /// <summary>
    /// One estimate's reprice outcome: the amounts before and after repricing, a result flag and
    /// notes.
    /// </summary>
    public class XVRepriceInfo
    {
        public string estCode;
        public string insured;
        public string policyNum;
        public double before;
        public double after;
        public string notes;
        public bool result;
    }

    public class XVRepriceInfoArray
    {
        /// <summary>
        /// Totals are summed at Add time, so changing an item's amounts after adding it leaves
        /// BeforeAmt and AfterAmt unchanged.
        /// </summary>
        public void Add(XVRepriceInfo info)
        {
            BeforeAmt += info.before;
            AfterAmt += info.after;
            _list.Add(info);
        }

        public XVRepriceInfo this[int n] { get { return _list[n]; } }
        public int Count { get { return _list.Count; } }
        public double BeforeAmt { get; private set; }
        public double AfterAmt { get; private set; }
        /// <summary>
        /// With 1000 before and 1200 after this gives 200; a drop in price gives a negative value.
        /// </summary>
        public double NetChangeAmt { get { return AfterAmt - BeforeAmt; } }

        private List<XVRepriceInfo> _list = new List<XVRepriceInfo>();
    }

    public class XVRepriceAB : AnswerBase
    {
        private XVRepriceInfoArray _infoArray;

        /// <summary>
        /// Keeps a reference to the caller's array, so items added to it later are visible here.
        /// </summary>
        public XVRepriceAB(XVRepriceInfoArray infoArray)
        {
            _infoArray = infoArray;
        }

        protected override bool AllowNullFilter
        {
            get
            {
                // QuestionID 123 is used as a filter for the total array of XVRepriceInfo.
                // So, a null filter is allowed.
                return true;
            }
        }

        protected override Core.Sys.ABStatus GetValue([NotNull] Core.Sys.ABPair filter)
        {
            switch (QuestionID)
            {
                // The three totals ignore the filter and are answered whatever it holds.
                case ABID.TOTAL_BEFORE_AMT: _answer = _infoArray.BeforeAmt; break;
                case ABID.TOTAL_AFTER_AMT: _answer = _infoArray.AfterAmt; break;
                case ABID.TOTAL_NET_CHANGE_AMT: _answer = _infoArray.NetChangeAmt; break;

                default:
                    // Per-item answers need one specific index, so a filter asking for all answers
                    // is rejected.
                    if (filter.Answer.AllAnswers)
                        return ABStatus.Error;       // currently, every question except for FILTER_ARRAY_INDEX requires a

                    if (filter.Question.QuestionID != (int)ABID.FILTER_ARRAY_INDEX)
                        return ABStatus.Error;

                    // The filter value is a 0-based position in the list, as produced by
                    // GetNextValue.
                    int index = filter.Answer.GetInt();
                    XVRepriceInfo info = _infoArray[index];
                    switch (this.QuestionID)
                    {
                        // The displayed index is 1-based, so position 0 shows as 1.
                        case ABID.INDEX: _answer = index + 1; break;
                        case ABID.POINTER_ESTCODE: _answer = info.estCode; break;
                        case ABID.CUSTOMER_ONLY_NAME: _answer = info.insured; break;
                        case ABID.POINTER_POLICY_NO: _answer = info.policyNum; break;
                        case ABID.ESTIMATE_BEFORE_AMT: _answer = info.before; break;
                        case ABID.ESTIMATE_AFTER_AMT: _answer = info.after; break;
                        // Worked out per item the same way NetChangeAmt is for the totals.
                        case ABID.ESTIMATE_NET_CHANGE_AMT: _answer = info.after - info.before; break;
                        case ABID.REPRICE_RESULT: _answer = info.result; break;
                        case ABID.REPRICE_NOTES: _answer = info.notes; break;
                        default: return ABStatus.Error;
                    }
                    break;
            }
            return ABStatus.OK;
        }

        protected override Core.Sys.ABStatus GetNextValue([NotNull] Core.Sys.ABPair filter)
        {
            // Since this is a single level, this can only return one item.
            if (QuestionID != ABID.FILTER_ARRAY_INDEX)            // FILTER_ARRAY_INDEX is the array used by this class
                return ABStatus.Error;
            // ItemNum is the enumerator's position; each OK step hands out that position as the
            // answer, and an empty array reaches EndOfList at once.
            if (_abEnum.ItemNum >= _infoArray.Count)
                return ABStatus.EndOfList;
            else
            {
                _answer = _abEnum.ItemNum;
                return ABStatus.OK;
            }
        }
    }
}
