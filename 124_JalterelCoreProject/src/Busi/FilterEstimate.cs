/*
 * Marks groups and items of an estimate as excluded by its filter, based on the filter's lists of
 * categories, users and group IDs. A FilterEstimate is bound to one estimate and sets that
 * estimate's filter type on construction; CreateFilterEstimate first copies the filter settings
 * from another estimate. ApplyFilterNoUI builds a FilterCache from the filter strings when none is
 * passed. It then walks the group tree recursively to set FilterExcluded flags, regenerates the
 * estimate's quick lookup and marks the estimate changed.
 */
using System.Collections.Generic;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using ProjDocs = Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Busi
{
    public class FilterEstimate
    {
        private EstDataBase _estData;

        public FilterEstimate(EstDataBase estData, EstFilterType filterType)
        {
            _estData = estData;
            // The constructor writes into the estimate's filter, so merely creating the object
            // changes that estimate's settings.
            _estData.Estimate.EstFilter.FilterType = filterType;
        }

        public static FilterEstimate CreateFilterEstimate(EstDataBase sourceEstData, EstDataBase destEstData,
            EstFilterType filterType)
        {
            // The copy runs before construction, so the filter type passed in is applied
            // afterwards and is not overwritten by the copy.
            sourceEstData.Estimate.EstFilter.CopyTo(destEstData.Estimate.EstFilter);
            return new FilterEstimate(destEstData, filterType);
        }

        public void ApplyFilterNoUI(FilterCache cache = null)
        {
            if (cache == null)
            {
                // A caller can pass one prepared cache to reuse the parsed lists instead of
                // re-reading the filter strings.
                cache = CreateFilterCache(_estData);
            }

            ApplyFilterFlagOnGroups(_estData.Estimate.RootGroup, _estData.Estimate, cache);
            // Runs after every flag has been set, so the lookup is rebuilt from the final
            // exclusion state.
            _estData.GenerateQuickLookup();
            _estData.Changed = true;
        }

        private static FilterCache CreateFilterCache(EstDataBase ed)
        {
            // Active is set to true only while the three lists are read, then restored from this
            // saved value, so building the cache leaves the filter's Active state as it was.
            bool saveState = ed.Estimate.EstFilter.Active;

            // Insert the list of categories, users, groups to a hash so they can be used in the lookup
            ed.Estimate.EstFilter.Active = true;

            FilterCache cache = new FilterCache();
            cache.Categories =
                new HashSet<string>(EstimateFilterUtils.StringToStringList(ed.Estimate.EstFilter.Categories));
            cache.Users = new HashSet<string>(EstimateFilterUtils.StringToStringList(ed.Estimate.EstFilter.Users));
            cache.GroupIDs = new HashSet<int>(EstimateFilterUtils.StringToIntList(ed.Estimate.EstFilter.GroupIDs));
            ed.Estimate.EstFilter.Active = saveState;
            return cache;
        }

        public void ApplyFilterFlagOnGroups(IGroupingDoc group, IEstimateDoc estDoc,
            FilterCache cache)
        {
            // A group's own flag depends only on its ID and is not inherited. A child of an
            // excluded group is excluded only if its own ID is listed.
            group.FilterExcluded = cache.GroupIDs.Contains(group.ID);
            ApplyFilterFlagOnGroupItems(group, estDoc, cache);

            foreach (IGroupingDoc g in group.GroupingItems)
            {
                ApplyFilterFlagOnGroups(g, estDoc, cache);
            }
        }

        private void ApplyFilterFlagOnGroupItems(IGroupingDoc group, IEstimateDoc estDoc,
            FilterCache cache)
        {
            bool attachFilter = false;

            if (group.Items.Items.Count == 0)
            {
                return;
            }

            // Items are walked in order. Each SummaryRef item decides its own exclusion, and that
            // decision carries over to the attached items that follow it until the next
            // SummaryRef. Example: an excluded SummaryRef, then two attached items, then a
            // non-attached item: both attached items become excluded, and the non-attached item's
            // flag is left untouched.
            foreach (IItemDoc i in group.Items.Items)
            {
                if (i.Type == ItemDocType.SummaryRef)
                {
                    bool shouldFilter = ShouldFilterItem(i, group, estDoc, cache);

                    if (i.FilterExcluded != shouldFilter)
                    {
                        i.FilterExcluded = shouldFilter;
                    }

                    attachFilter = shouldFilter;
                }
                else
                {
                    // Attached items that come before any SummaryRef in the group are set to not
                    // excluded, because attachFilter starts false.
                    if (i.Attached)
                    {
                        if (i.FilterExcluded != attachFilter)
                            i.FilterExcluded = attachFilter;
                    }
                }
            }
        }

        private bool ShouldFilterItem(IItemDoc item, IGroupingDoc group, IEstimateDoc estDoc, FilterCache cache)
        {
            // An item is excluded when its group's ID, its summary category or its last-modifying
            // user is in the cache; any one match is enough.
            return cache.GroupIDs.Contains(group.ID) ||
                   cache.Categories.Contains(GetCategoryFromItemDoc(item, estDoc)) ||
                   cache.Users.Contains(item.GetLastModifiedUser());
        }

        public static string GetCategoryFromItemDoc(IItemDoc doc, IEstimateDoc estDoc)
        {
            IItemSummaryRefDoc iirdoc;
            ISumItemDoc summaryItemDoc;
            // Returns an empty string when the item has no summary reference or the reference does
            // not resolve in the estimate.
            if (doc.GetSummaryRef(out iirdoc) && estDoc.Get(iirdoc.SumRef, out summaryItemDoc))
            {
                return summaryItemDoc.Cat;
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
