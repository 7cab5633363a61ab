/*
 * Tag report layout: number range, starting row and column, a decimal top margin and report date.
 */
using System;

namespace Jalterel.Core.Project.ClaimDoc {
  public interface ITagRptDoc {
    int EndNumber { get; set; }

    decimal TopMargin { get; set; }

    DateTime ReportDate { get; set; }

    int StartColumn { get; set; }

    int StartNumber { get; set; }

    int StartRow { get; set; }
  }
}
