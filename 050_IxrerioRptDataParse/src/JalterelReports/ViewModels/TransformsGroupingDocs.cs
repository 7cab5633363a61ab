/*
 * Lists an estimate's groupings as GroupingData for the report. It reads the estimate document
 * from the bundle, appends the labor minimum grouping when the helper has one, and names each
 * grouping. A null bundle or a missing estimate document is logged and gives an empty array.
 */
namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels
{
    using System.Collections.Generic;
    using System.Linq;
    using Jalterel.Core.Project;
    using Jalterel.Core.Project.Busi;
    using Jalterel.Core.Project.Extensions.EstimateDoc;
    using Jalterel.Core.Project.ProjDoc;

    public class TransformsGroupingDocs
    {
        public static GroupingData[] GetGroupingData(EstimateBaggage estimateBaggage)
        {
            if (estimateBaggage == null)
            {
                Logging.LogNullArgument("GetGroupingData", nameof(estimateBaggage));
                return Enumerable.Empty<GroupingData>().ToArray();
            }


            // 194's EstimateDoc is no IEstimateDoc (see the project file): it reads here as a missing estimate document.
            IEstimateDoc estimateDoc = estimateBaggage.EstData?.EstimateDoc as IEstimateDoc;
            if (estimateDoc == null)
            {
                Logging.LogNullArgument("GetAllGroups", nameof(estimateDoc));
                return Enumerable.Empty<GroupingData>().ToArray();
            }

            // The labor minimum grouping, when present, comes last. GroupingHasItems looks only at
            // the grouping's own item list.
            return GetAllGroups(estimateBaggage.LaborMinimumVirtualizor, estimateDoc)
                .Select(grp => new GroupingData
                {
                    GroupingName = NameGrouping(estimateDoc, grp),
                    GroupingId = grp.ID,
                    GroupingHasItems = grp.Items.Items.Any()
                }).ToArray();
        }

        private static IEnumerable<IGroupingDoc> GetAllGroups(LaborMinimumVirtualizor laborMinHelper, IProjectDoc estimate)
        {
            // A null helper and a null group both mean that no extra grouping is added.
            var laborMinGroup = laborMinHelper?.LaborMinimumGroup;

            if (laborMinGroup != null)
            {
                return estimate.GetAllGroups().Concat(new[] { laborMinGroup });
            }

            return estimate.GetAllGroups();
        }

        private static string NameGrouping(IProjectDoc estimate, IGroupingDoc grouping)
        {
            // Same value as FirstHandlebarsContext.ROOT_GROUPING_ID, so the two constants must
            // change together. The root grouping is shown under the project code instead of its
            // description.
            const int RootGroupingId = 1;
            string estimateName = estimate.Info.ProjCode;
            if (grouping.ID != RootGroupingId)
            {
                return grouping.Desc;
            }

            return estimateName;
        }
    }
}
