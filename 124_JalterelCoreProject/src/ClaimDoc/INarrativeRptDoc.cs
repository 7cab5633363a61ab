/*
 * Defines a narrative report: heading, addressing and opening text as strings, a non-nullable
 * ReportDate, and get-only enclosures, items and sections reached through their own interfaces.
 */
using System;

namespace Jalterel.Core.Project.ClaimDoc {
  public interface INarrativeRptDoc {
    string AdjusterName { get; set; }

    string CC { get; set; }

    IEnclosuresDoc Enclosures { get; }

    INarrItemsDoc Items { get; }

    string Notes { get; set; }

    string OpeningStatement { get; set; }

    DateTime ReportDate { get; set; }

    string ReportHeading { get; set; }

    string Title { get; set; }

    string Attention { get; set; }

    INarrSectionsDoc Sections { get; }
  }
}
