/*
 * Records one rule result; RuleId, BypassNote and IsResolved can be read back, while name,
 * version, max value, related string and GrandTotalBefore are write-only.
 */
namespace Jalterel.Core.Project.ProjDoc
{
    public interface IViolationHistoryResultDoc
    {
        string RuleId { get; set; }
        string RuleName { set; }
        int RuleVersion { set; }
        string BypassNote { get; set; }
        double MaxValue { set; }
        string RuleRelatedString { set; }
        bool IsResolved { get; set; }

        double GrandTotalBefore { set; }
        IInspectResolutionDoc InspectResolution { get; }
    }
}
