/*
 * Copies a narrative report: scalar header fields such as adjuster, dates, heading and notes by
 * assignment, and its enclosures, items and sections through their own CopyTo helpers, each called
 * with the source part as receiver and dest's part as argument.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc {
    public static class NarrativeRptDocExtensions {
        public static void CopyTo(this INarrativeRptDoc source, INarrativeRptDoc dest) {
            dest.AdjusterName = source.AdjusterName;
            dest.CC = source.CC;
            source.Enclosures.CopyTo(dest.Enclosures);
            source.Items.CopyTo(dest.Items);
            dest.Notes = source.Notes;
            dest.OpeningStatement = source.OpeningStatement;
            dest.ReportDate = source.ReportDate;
            dest.ReportHeading = source.ReportHeading;
            dest.Title = source.Title;
            dest.Attention = source.Attention;
            source.Sections.CopyTo(dest.Sections);
        }
    }
}
