/*
 * Sums reserve amounts for the coverage lines a progress report has checked, and copies a report's
 * check flags, day count and inspection contact to another report.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class ProgressRptDocExtensions
    {
        /// <summary>
        /// Each checked flag adds one reserve: other structures adds APS, UPP adds Contents, and
        /// loss of use adds ALE. For example, Building at 10000 and UPP at 2500 checked give 12500,
        /// and nothing checked gives 0.
        /// </summary>
        public static double GetTotalEstimatedLoss(this IProgressRptDoc doc, IAmountsExDoc reserves)
        {
            double value = 0.0;
            if (doc.BuildingChecked)
                value += reserves.Building;
            if (doc.OtherStructChecked)
                value += reserves.APS;
            if (doc.UPPChecked)
                value += reserves.Contents;
            if (doc.LossOfUseChecked)
                value += reserves.ALE;
            if (doc.FRVChecked)
                value += reserves.FRV;
            if (doc.OtherChecked)
                value += reserves.Other;

            return value;
        }

        public static void CopyTo(this IProgressRptDoc source, IProgressRptDoc dest)
        {
            dest.BuildingChecked = source.BuildingChecked;
            dest.ContactInspection = source.ContactInspection;
            dest.FRVChecked = source.FRVChecked;
            dest.LossOfUseChecked = source.LossOfUseChecked;
            dest.NumDays = source.NumDays;
            dest.OtherChecked = source.OtherChecked;
            dest.OtherStructChecked = source.OtherStructChecked;
            dest.UPPChecked = source.UPPChecked;
        }
    }
}
