/*
 * An NFIP fee schedule starting on a date, with two flat fees and lines that each give an upper
 * limit, minimum fee and percent.
 */
using System;

namespace Jalterel.Core.Project
{
    public interface INfipScheduleDoc
    {
        DateTime StartDate { get; set; }
        double ErroneousAssignmentFee { get; set; }
        double ClosedWithoutPaymentFee { get; set; }

        INfipScheduleLinesDoc ScheduleLines { get; }
    }

    public interface INfipScheduleLineDoc 
    {
        double UpperLimit { get; set; }
        double MinimumFee { get; set; }
        double Percent { get; set; }
    }
}
