/*
 * Copies a whole general loss report in place. Each section, such as admin, coverage, enclosures,
 * notes, recommendation, statement and new enclosures, is delegated to its own CopyTo, and only
 * the ReportUpdated value is assigned directly.
 */
using System;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class GeneralLossRptDocExtensions
    {
        public static void CopyTo(this IGeneralLossRptDoc source, IGeneralLossRptDoc dest)
        {
            source.Admin.CopyTo(dest.Admin);
            source.Coverage.CopyTo(dest.Coverage);
            source.Enclosures.CopyTo(dest.Enclosures);
            // The notes section is rebuilt in dest, so its existing notes are discarded rather
            // than merged.
            source.Notes.CopyTo(dest.Notes);
            source.Recommend.CopyTo(dest.Recommend);
            source.Statement.CopyTo(dest.Statement);
            source.NewEnclosures.CopyTo(dest.NewEnclosures);
            dest.ReportUpdated = source.ReportUpdated;
        }
    }
}
