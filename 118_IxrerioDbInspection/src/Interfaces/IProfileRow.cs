/*
 * Per-profile settings of a rule: the launch modes it runs under, as read by the manager's
 * ShouldRun, and the ErrorType severity of its violations.
 */
using System;

namespace Ixrerio.Db.Inspection.Interfaces
{
    public interface IProfileRow
    {
        string RuleId { get; set; }
        string ProfileId { get; set; }
        Boolean RunOnComplete { get; set; }
        Boolean RunOnPrint { get; set; }
        Boolean RunOnCalculation { get; set; }
        Boolean RunOnAdvancePayment { get; set; }
        Boolean RunSilent { get; set; }
        Boolean RunAuto { get; set; }
        ErrorType Type { get; set; }
        Boolean RunOnMenuClick { get; set; }
    }
}
