/*
 * Decides, for each transfer item of an estimate, whether it passes a user-built set of filters,
 * and remembers each verdict by item ID. ItemFitsFilter walks ActiveFilters and reads the matching
 * criteria sets and lists. It combines the results either as all-must-pass or any-may-pass,
 * according to IsPassAllFilter. ValueFitsRelationalItems and ItemFitsTagFilters apply the same
 * combining rule one level down, and both end in WithinRange or FitsTextComparison. Price-based
 * filters share one lazily built calculator and one per-item price record through
 * SetupExtendedPriceData. Changing the criteria leaves earlier verdicts in place until Enabled is
 * set or RefreshFilter is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.Busi.EstimateData
{
    /// <summary>
    /// The constructor gives every criteria set and list an empty instance, which callers then fill
    /// directly through the public properties.
    /// </summary>
    public class FilterOptions : ICloneable
    {
        /// <summary>
        /// Estimate used to look up sessions for the LastModifiedByUser filter; it is also handed
        /// to the price calculator and to clones.
        /// </summary>
        private EstData _ed;
        private bool _enabled;
        /// <summary>
        /// Price record for the item being tested. ItemFitsFilter clears it at the start of each
        /// uncached test, so the TotalRCV, depreciation amount and depreciation percentage filters
        /// fill it at most once per item.
        /// </summary>
        private ProjExtendedPriceData _extendedPriceData;
        /// <summary>
        /// Built on first use by SetupExtendedPriceData and kept across items. Setting Enabled
        /// drops it, so the next price-based test builds a fresh one from _ed.
        /// </summary>
        private ProjExtendedPriceCalculator _eepc;
        /// <summary>
        /// IDs that pass: verdicts cached by ItemFitsFilter plus entries from AddFilterException.
        /// It is checked before _filteredOutItemIds, so an exception added for an item already
        /// cached as filtered out still wins.
        /// </summary>
        private HashSet<int> _fitsFilterItemIDs;
        /// <summary>
        /// IDs cached as failing; ItemFitsFilter adds to it only in all-must-pass mode.
        /// </summary>
        private HashSet<int> _filteredOutItemIds;

        //form data
        public bool IsPassAllFilter { get; set; }
        /// <summary>
        /// Filters tested per item, in the set's enumeration order; an empty set lets every item
        /// pass.
        /// </summary>
        public HashSet<Filter> ActiveFilters { get; set; }
        [NotNull]
        public HashSet<string> LastModifiedByUsers { get; set; }
        [NotNull]
        public HashSet<string> Categories { get; set; }
        [NotNull]
        public HashSet<string> Selectors { get; set; }
        [NotNull] 
        public HashSet<string> Coverages { get; set; }
        [NotNull]
        public HashSet<string> PricedBy { get; set; }
        [NotNull]
        public HashSet<string> AddedBy { get; set; }
        [NotNull]
        public HashSet<string> DepreciationChangedBy { get; set; }
        [NotNull]
        public HashSet<string> Activities { get; set; }
        [NotNull]
        public HashSet<CustomStatusEnum> Statuses { get; set; }
        /// <summary>
        /// Ranges for the Quantity filter, combined by the same IsPassAllFilter rule as
        /// ActiveFilters; an empty list passes every item.
        /// </summary>
        public List<RelationalItem> Quantity { get; set; }
        public List<RelationalItem> Age { get; set; }
        public List<RelationalItem> TotalRCV { get; set; }
        public List<RelationalItem> Depreciation { get; set; }
        /// <summary>
        /// Compared against a ratio, not a percent figure: depreciation before add-ons divided by
        /// its base, rounded to two places.
        /// </summary>
        public List<RelationalItem> DepreciationPercentage { get; set; }
        public List<TagFilter> TagFilters { get; set; }
        /// <summary>
        /// Value that item.Taxable must equal under the Taxable filter; with the default of true,
        /// that filter keeps only taxable items.
        /// </summary>
        public bool Taxable { get; set; }
        public bool Replacement { get; set; }

        public bool Enabled
        {
            get { return _enabled; }
            // Any assignment, even of the same value, clears both verdict caches, including
            // AddFilterException entries, and drops the calculator.
            set
            {
                _enabled = value;
                _eepc = null;
                RefreshFilter();
            }
        }

        /// <summary>
        /// ItemFitsFilter has a case for each value from Category through LastModifiedByUser;
        /// Undefined and every value after LastModifiedByUser fall through and count as a match.
        /// </summary>
        public enum Filter // this lists all the filtering options
        {
            Undefined,
            Category,
            Selector,
            Coverage,
            Quantity,
            Age,
            TotalRCVAmount,
            DepreciationAmount,
            DepreciationPercentage,
            Taxable,
            Replacement,
            PricedItems,
            PricedBy,
            SkippedItems,
            AddedBy,
            DepreciationChanged,
            DepreciationChangedBy,
            Status,
            Tag,
            Activity,
            LastModifiedByUser,
            // Named by PropertyRelationalItem, which compares an item's unit price and reported cost.
            UnitPrice,
            ReportedCost,
            // Named by 142 (Ixrerio.MP.EWD: the view filter dialog's rule cards), which no version of the enum held; added at the end, no number moved.
            XactnetContext,
            ExcludeXactnetContext,
            IncludeUsers,
            ExcludeUsers,
            ExcludePriceListItem,
            IncludePriceListItem,
            LinObjExists,
            CanNoLongerBePriceListed,
            Reserve,
            Overhead,
            ExtPrice,
            Labor,
            TotalActivityHours,
            // Named by 142 (Ixrerio.MP.EWD: the contents view's quick filters), which no version of the enum held; added at the end, no number moved.
            UnPriced,
            HaveBeenPricedForAnyOption,
            ZeroAge,
            ZeroUnitCost,
            ZeroDepreciation,
            UncategorizedItems,
            // Named by 149 (Ixrerio.UI.EWD: the filter tab order's left-over filters and its ConvertBack), which no version of the enum held; added at the end, no number moved.
            Lefover,
            Allestimates,
        };

        /// <summary>
        /// Each value selects one of item.Custom1 to Custom4 in the Status filter.
        /// </summary>
        public enum CustomStatusEnum
        {
            CUSTOM_1,
            CUSTOM_2,
            CUSTOM_3,
            CUSTOM_4,
        }

        /// <summary>
        /// The cache sets must exist before Enabled is assigned, because its setter calls
        /// RefreshFilter, which clears them. Defaults are: both flags true, all-must-pass mode,
        /// filtering off.
        /// </summary>
        public FilterOptions(EstData estData)
        {
            _ed = estData;

            _fitsFilterItemIDs = new HashSet<int>();
            _filteredOutItemIds = new HashSet<int>();

            ActiveFilters = new HashSet<Filter>();

            LastModifiedByUsers = new HashSet<string>();
            Categories = new HashSet<string>();
            Selectors = new HashSet<string>();
            Coverages = new HashSet<string>();
            PricedBy = new HashSet<string>();
            AddedBy = new HashSet<string>();
            DepreciationChangedBy = new HashSet<string>();
            Activities = new HashSet<string>();
            Statuses = new HashSet<CustomStatusEnum>();
            Quantity = new List<RelationalItem>();
            Age = new List<RelationalItem>();
            TotalRCV = new List<RelationalItem>();
            Depreciation = new List<RelationalItem>();
            DepreciationPercentage = new List<RelationalItem>();
            TagFilters = new List<TagFilter>();

            Taxable = true;
            Replacement = true;
            Enabled = false;
            IsPassAllFilter = true;
        }

        /// <summary>
        /// Forgets every cached verdict and every exception, so the next ItemFitsFilter call for
        /// each item runs the filters again.
        /// </summary>
        public void RefreshFilter()
        {
            _fitsFilterItemIDs.Clear();
            _filteredOutItemIds.Clear();
        }

        /// <summary>
        /// Makes the item with this RefItemID pass whenever filtering is on, until the next
        /// RefreshFilter or Enabled assignment.
        /// </summary>
        public void AddFilterException(int itemID)
        {
            _fitsFilterItemIDs.Add(itemID);
        }

        /// <summary>
        /// Off means true; otherwise cached verdicts decide first. In all-must-pass mode the first
        /// failing filter caches the item as filtered out; passing them all caches it as fitting.
        /// In any-may-pass mode the first passing filter caches it as fitting; if none passes the
        /// result is false and nothing is cached, so that item is rechecked on every call. Example:
        /// Category and Taxable active, item in a chosen category but not taxable: all-must-pass
        /// gives false, any-may-pass gives true.
        /// </summary>
        public bool ItemFitsFilter(TransferItemDoc item) // could be more efficient by ordering ifs so that common ones are checked first
        {
            if (!Enabled) { return true; }

            if (_fitsFilterItemIDs.Contains(item.RefItemID))
            {
                return true;
            }

            if (_filteredOutItemIds.Contains(item.RefItemID))
            {
                return false;
            }

            // Cleared so that price data from the previous item is not reused;
            // SetupExtendedPriceData refills it for this item on first need.
            _extendedPriceData = null;
             
            
            foreach (Filter litem in ActiveFilters)
            {
                // Filters with no case below keep this true, as do the price-based cases when
                // SetupExtendedPriceData returns false.
                bool fits = true;
                switch (litem)
                {
                    case Filter.Replacement:
                        fits = item.MarkedForReplacement == Replacement;
                        break;
                    case Filter.Taxable:
                        fits = item.Taxable == Taxable;
                        break;
                    case Filter.SkippedItems:
                        fits = item.Skipped;
                        break;
                    case Filter.PricedItems:
                        fits = item.Skipped == false;
                        break;
                    case Filter.Selector:
                        // All trailing +, -, > and < marks are stripped before lookup, so ABC+ or
                        // ABC>> matches an entry ABC; leading marks stay.
                        fits = Selectors.Contains(item.Sel.TrimEnd(new char[] { '+', '-', '>', '<' }));
                        break;
                    case Filter.Category:
                        fits = Categories.Contains(item.Cat);
                        break;
                    case Filter.Coverage:
                        // An entry matches either the item's coverage name exactly or, once
                        // trimmed, its sub-limit coverage name.
                        fits = Coverages.Where((a) => { return a == item.CoverageName || a.Trim() == item.SubLimitCoverageName; }).Count() > 0;
                        break;
                    case Filter.LastModifiedByUser:
                        SessionDoc sessDoc;
                        // The user comes from the session that last modified the item, looked up
                        // in the estimate by session ID.
                        _ed.Get(item.LastModifiedSessionID, out sessDoc);
                        fits = LastModifiedByUsers.Contains(sessDoc.UserID);
                        break;
                    case Filter.AddedBy:
                        fits = AddedBy.Contains(item.AddedByUser);
                        break;
                    case Filter.DepreciationChangedBy:
                        fits = false;
                        // One depreciation change in the history by a listed user is enough.
                        foreach (ModificationDoc history in item.History)
                        {
                            if (history.ModificationType == ModificationDoc.ModificationTypeEnum.depreciation && DepreciationChangedBy.Contains(history.User))
                            {
                                fits = true;
                                break;
                            }
                        }
                        break;
                    case Filter.PricedBy:
                        fits = false; // should only return if item was priced by one of person's is filtering by
                        // Same search as DepreciationChangedBy, but over price modifications.
                        foreach (ModificationDoc history in item.History)
                        {
                            if (history.ModificationType == ModificationDoc.ModificationTypeEnum.price && PricedBy.Contains(history.User))
                            {
                                fits = true;
                                break;
                            }
                        }
                        break;
                    case Filter.Age:
                        fits = ValueFitsRelationalItems(item.Age, Age);
                        break;
                    case Filter.Quantity:
                        fits = ValueFitsRelationalItems(item.Qty, Quantity);
                        break;
                    case Filter.TotalRCVAmount:
                        // The price record is built once per item and shared with the depreciation
                        // filters below.
                        if (SetupExtendedPriceData(item))
                        {
                            fits = ValueFitsRelationalItems(_extendedPriceData.GetRcvTotal(), TotalRCV);
                        }
                        break;
                    case Filter.DepreciationChanged:
                        fits = false;
                        // Unlike DepreciationChangedBy, a depreciation change by any user counts.
                        foreach (ModificationDoc history in item.History)
                        {
                            if (history.ModificationType == ModificationDoc.ModificationTypeEnum.depreciation)
                            {
                                fits = true;
                                break;
                            }
                        }
                        break;
                    case Filter.DepreciationPercentage:
                        if (SetupExtendedPriceData(item))
                        {
                            string codeName = item.Act;

                            // Math.Round rounds halves to even: 37.456 over 100 gives 0.37, and a
                            // ratio of 0.125 gives 0.12.
                            double depreciationPercentage = Math.Round(
                                _extendedPriceData.GetDepreciationBeforeAddons(_eepc, item, codeName) /
                                _extendedPriceData.GetDepreciationBase(_eepc, item, codeName), 2);
                            fits = ValueFitsRelationalItems(depreciationPercentage, DepreciationPercentage);
                        }
                        break;
                    case Filter.DepreciationAmount:
                        if (SetupExtendedPriceData(item))
                        {
                            double depreciationAmount = _extendedPriceData.GetDeprecTotal();
                            fits = ValueFitsRelationalItems(depreciationAmount, Depreciation);
                        }
                        break;
                    case Filter.Tag:
                        fits = ItemFitsTagFilters(item);
                        break;
                    case Filter.Activity:
                        fits = Activities.Contains(item.Act);
                        break;
                    case Filter.Status:
                        fits = false; // either filter using Custom1 to 4 together or not at all
                        // The chosen flags are ORed: with CUSTOM_1 and CUSTOM_3 selected, an item
                        // with only Custom3 set fits. With no status selected, this filter always
                        // fails.
                        if (Statuses.Contains(CustomStatusEnum.CUSTOM_1))
                        {
                            fits = item.Custom1;
                        }
                        if (Statuses.Contains(CustomStatusEnum.CUSTOM_2))
                        {
                            fits = fits || item.Custom2;
                        }
                        if (Statuses.Contains(CustomStatusEnum.CUSTOM_3))
                        {
                            fits = fits || item.Custom3;
                        }
                        if (Statuses.Contains(CustomStatusEnum.CUSTOM_4))
                        {
                            fits = fits || item.Custom4;
                        }
                        break;
                }

                // In all-must-pass mode one miss ends the test; in any-may-pass mode one hit does.
                // Otherwise the loop moves on to the next filter.
                if (!fits && IsPassAllFilter)
                {
                    _filteredOutItemIds.Add(item.RefItemID);
                    return false;
                }
                if (fits && !IsPassAllFilter)
                {
                    _fitsFilterItemIDs.Add(item.RefItemID);
                    return true;
                }
            }

            // Reached with no active filters, or when the loop ended without an early return; the
            // empty case passes without caching.
            if (ActiveFilters.Count == 0)
            {
                return true;
            }

            // All-must-pass mode, and every filter matched.
            if (IsPassAllFilter)
            {
                _fitsFilterItemIDs.Add(item.RefItemID);
                return true;
            }

            // Only any-may-pass mode gets here, so this returns false without adding the item to
            // _filteredOutItemIds.
            return IsPassAllFilter;
        }

        /// <summary>
        /// Builds the calculator on first use and, when _extendedPriceData is empty, fills it from
        /// the item and returns whether GetFromTransferItem succeeded. When the record is already
        /// set, it returns true without touching it. The message from msg is discarded.
        /// </summary>
        protected bool SetupExtendedPriceData(TransferItemDoc item)
        {
            if (_eepc == null)
            {
                _eepc = new ProjExtendedPriceCalculator(_ed);
            }

            if (_extendedPriceData == null)
            {
                _extendedPriceData = new ProjExtendedPriceData();
                string msg;
                if (_extendedPriceData.GetFromTransferItem(_eepc, item, out msg ))
                {
                    return true;
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Applies the IsPassAllFilter rule to the ranges. With ranges "less than 10" and "greater
        /// than 2", value 5 passes in both modes. Value 12 fails all-must-pass at the first range
        /// but passes any-may-pass at the second. An empty list passes.
        /// </summary>
        protected bool ValueFitsRelationalItems(double value, List<RelationalItem> relationalItems)
        {
            foreach (RelationalItem relationalItem in relationalItems)
            {
                // SecondValue matters only for Between.
                bool fits = WithinRange(value, relationalItem.RelationalOperator, relationalItem.FirstValue, relationalItem.SecondValue);
                if (!fits && IsPassAllFilter)
                {
                    return false;
                }
                if (fits && !IsPassAllFilter)
                {
                    return true;
                }
            }

            if (relationalItems.Count == 0)
            {
                return true;
            }

            return IsPassAllFilter;
        }



        /// <summary>
        /// Name matching is case-sensitive and ordinal; every tag with that name is returned, or an
        /// empty list when there is none.
        /// </summary>
        protected List<Core.Data.Tag> GetTagsOfNameFromItem(string tagName, TransferItemDoc item)
        {
            List<Core.Data.Tag> toReturn = new List<Core.Data.Tag>();
            foreach (Core.Data.Tag t in item.Tags)
            {
                if (String.Equals(tagName, t.Name))
                {
                    toReturn.Add(t);
                }
            }
            return toReturn;
        }

        /// <summary>
        /// Within one tag filter, the item matches if any of its tags with that name matches;
        /// across tag filters the IsPassAllFilter rule applies. In all-must-pass mode, an item
        /// lacking the named tag fails at once. With no tag filters the result is IsPassAllFilter
        /// itself: true for all-must-pass, false for any-may-pass.
        /// </summary>
        protected bool ItemFitsTagFilters(TransferItemDoc item)
        {
            bool fits = false;

            foreach (TagFilter tFilter in TagFilters)
            {
                fits = false;
                List<Core.Data.Tag> tagList = GetTagsOfNameFromItem(tFilter.TagName, item);
                if (IsPassAllFilter && tagList.Count == 0)
                {
                    return false;
                }
                foreach (Core.Data.Tag itemTag in tagList)
                {
                    switch (tFilter.TagType)
                    {
                        case TagTypeEnum.Number:
                        case TagTypeEnum.Currency:
                            // A missing second value becomes 0, which only matters for Between.
                            fits = fits || WithinRange((double)itemTag.GetValue(), tFilter.Comparison, (double)tFilter.FirstValue, (double)(tFilter.SecondValue ?? 0d));
                            break;
                        case TagTypeEnum.DateTime:
                        case TagTypeEnum.Date:
                            fits = fits || WithinRange((XWDateTime)itemTag.GetValue(), tFilter.Comparison, (XWDateTime)tFilter.FirstValue, (XWDateTime)tFilter.SecondValue);
                            break;
                        case TagTypeEnum.PickList:
                        case TagTypeEnum.Text:
                        case TagTypeEnum.MultipleSelection:
                            // Both sides are lowercased and trimmed, so case and surrounding
                            // spaces are ignored: a tag " Red Oak " with BeginsWith "red" matches.
                            fits = fits || FitsTextComparison(itemTag.TagStringValue.ToLower().Trim(), tFilter.Comparison, ((string)tFilter.FirstValue).ToLower().Trim());
                            break;
                        case TagTypeEnum.MultipleLineText:
                            // Containment runs from the filter to the tag: the tag's text must
                            // appear inside the filter's first value, with case kept.
                            fits = fits || ((string)tFilter.FirstValue).Contains(itemTag.TagStringValue);
                            break;
                    }
                }

                if (!fits && IsPassAllFilter)
                {
                    return false;
                }
                if (fits && !IsPassAllFilter)
                {
                    return true;
                }
            }

            return IsPassAllFilter;
        }

        /// <summary>
        /// LessThan and GreaterThan are strict, Between is inclusive at both ends and takes its
        /// bounds in either order, and any other comparison returns false. XWDateTime bounds widen
        /// to whole days.
        /// </summary>
        protected bool WithinRange<T>(T value, ComparisonEnum comparison, T firstComparisonValue, T secondComparisonValue)
            where T : IComparable<T>
        {
            // For a value type such as double this test is always false, so only reference types
            // such as XWDateTime can be turned away here.
            if (firstComparisonValue == null)
            {
                return false;
            }

            switch (comparison)
            {
                case ComparisonEnum.Between:
                    {
                        if (secondComparisonValue == null)
                        {
                            return false;
                        }

                        // The as casts give null unless T is XWDateTime, so numbers skip to the
                        // plain comparison further down.
                        XWDateTime start = (firstComparisonValue as XWDateTime);
                        XWDateTime end = (secondComparisonValue as XWDateTime);
                        
                        if (start != null && end != null)
                        {
                            XWDateTime tagDateTime = (value as XWDateTime);
                            if (tagDateTime == null)
                            {
                                return false;
                            }

                            // Reversed bounds swap roles: the later first value gets the
                            // end-of-day treatment and the earlier second value the start-of-day
                            // one.
                            if (firstComparisonValue.CompareTo(secondComparisonValue) > 0)
                            {
                                end = end.AddHours(-end.Hour).AddMinutes(-end.Minute).AddSeconds(-end.Second);
                                start = start.AddDays(1).AddHours(-start.Hour).AddMinutes(-start.Minute).AddSeconds(-start.Second - 1);
                                return tagDateTime.CompareTo(end) >= 0 && tagDateTime.CompareTo(start) <= 0;
                            }
                            else
                            {
                                // A start at 14:30:15 drops to 00:00:00 of its day. An end at
                                // 08:00:00 moves forward a day, down to midnight, then back one
                                // second to 23:59:59 of its own day.
                                start = start.AddHours(-start.Hour).AddMinutes(-start.Minute).AddSeconds(-start.Second);
                                end = end.AddDays(1).AddHours(-end.Hour).AddMinutes(-end.Minute).AddSeconds(-end.Second - 1);
                                return tagDateTime.CompareTo(start) >= 0 && tagDateTime.CompareTo(end) <= 0;
                            }
                        }

                        // Plain inclusive range in either order: bounds 10 and 5 accept 5, 7 and
                        // 10 but not 11.
                        if (firstComparisonValue.CompareTo(secondComparisonValue) > 0)
                        {
                            return value.CompareTo(secondComparisonValue) >= 0 && value.CompareTo(firstComparisonValue) <= 0;
                        }
                        else
                        {
                            return value.CompareTo(firstComparisonValue) >= 0 && value.CompareTo(secondComparisonValue) <= 0;
                        }
                    }
                case ComparisonEnum.LessThan:
                    return value.CompareTo(firstComparisonValue) < 0;
                case ComparisonEnum.Equals:
                    XWDateTime dateTime = firstComparisonValue as XWDateTime;
                    if (dateTime != null)
                    {
                        // The window runs from one second before midnight to the next midnight,
                        // both exclusive, so times from 00:00:00 through 23:59:59 on the filter's
                        // day pass.
                        XWDateTime start = dateTime.AddHours(-dateTime.Hour).AddMinutes(-dateTime.Minute).AddSeconds(-dateTime.Second - 1);
                        XWDateTime end = start.AddDays(1).AddSeconds(1);
                        XWDateTime tagDateTime = value as XWDateTime;
                        if (tagDateTime == null)
                        {
                            return false;
                        }
                        return tagDateTime.CompareTo(start) > 0 && tagDateTime.CompareTo(end) < 0;
                    }
                    else
                    {
                        // Non-date equality uses Equals, so for doubles it is exact: 0.1 and
                        // 0.10000001 differ.
                        return value.Equals(firstComparisonValue);
                    }
                case ComparisonEnum.GreaterThan:
                    return value.CompareTo(firstComparisonValue) > 0;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Callers pass both strings already lowercased and trimmed. BeginsWith, EndsWith and
        /// Equals use culture-sensitive comparison, while Contains is ordinal; any other
        /// comparison, such as Between, returns false.
        /// </summary>
        protected bool FitsTextComparison(string value, ComparisonEnum comparison, string comparisonValue)
        {
            switch (comparison)
            {
                case ComparisonEnum.BeginsWith:
                    return value.StartsWith(comparisonValue);
                case ComparisonEnum.EndsWith:
                    return value.EndsWith(comparisonValue);
                case ComparisonEnum.Contains:
                    return value.Contains(comparisonValue);
                case ComparisonEnum.Equals:
                    return String.Compare(value, comparisonValue) == 0;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Copies every criteria set and list into new instances over the same estimate. Cached
        /// verdicts, AddFilterException entries and the calculator are not carried over; the new
        /// instance starts with empty caches, and assigning Enabled last clears them again.
        /// </summary>
        public object Clone()
        {
            return new FilterOptions(_ed)
            {
                ActiveFilters = new HashSet<Filter>(ActiveFilters),
                Statuses = new HashSet<CustomStatusEnum>(Statuses),
                Categories = CloneStringHashSet(Categories),
                LastModifiedByUsers = CloneStringHashSet(LastModifiedByUsers),
                Activities = CloneStringHashSet(Activities),
                Selectors = CloneStringHashSet(Selectors),
                Coverages = CloneStringHashSet(Coverages),
                PricedBy = CloneStringHashSet(PricedBy),
                AddedBy = CloneStringHashSet(AddedBy),
                DepreciationChangedBy = CloneStringHashSet(DepreciationChangedBy),
                Quantity = CloneRelationalItemList(Quantity),
                Age = CloneRelationalItemList(Age),
                TotalRCV = CloneRelationalItemList(TotalRCV),
                Depreciation = CloneRelationalItemList(Depreciation),
                DepreciationPercentage = CloneRelationalItemList(DepreciationPercentage),
                TagFilters = CloneTagFilterList(TagFilters),
                Taxable = Taxable,
                Replacement = Replacement,
                IsPassAllFilter = IsPassAllFilter,
                Enabled = Enabled
            };
        }

        /// <summary>
        /// Each string is copied with String.Copy into a set using the default comparer, whatever
        /// comparer the source set had.
        /// </summary>
        static HashSet<string> CloneStringHashSet(HashSet<string> setToCopy)
        {
            HashSet<string> newSet = new HashSet<string>();
            foreach (string item in setToCopy)
            {
                newSet.Add(String.Copy(item));
            }

            return newSet;
        }

        /// <summary>
        /// Name, type and comparison are copied; FirstValue and SecondValue are assigned as they
        /// are, so a reference-type value is shared with the source filter.
        /// </summary>
        static List<TagFilter> CloneTagFilterList(List<TagFilter> listToCopy)
        {
            List<TagFilter> newList = new List<TagFilter>();
            foreach (TagFilter item in listToCopy)
            {
                TagFilter tagFilter = new TagFilter(item.TagName, item.TagType);
                tagFilter.Comparison = item.Comparison;
                tagFilter.FirstValue = item.FirstValue;
                tagFilter.SecondValue = item.SecondValue;
                newList.Add(tagFilter);
            }

            return newList;
        }

        /// <summary>
        /// Each range is rebuilt from its operator and its two values.
        /// </summary>
        static List<RelationalItem> CloneRelationalItemList(List<RelationalItem> listToCopy)
        {
            List<RelationalItem> newList = new List<RelationalItem>();
            foreach (RelationalItem item in listToCopy)
            {
                newList.Add(new RelationalItem(item.RelationalOperator, item.FirstValue, item.SecondValue));
            }

            return newList;
        }
    }
}
