/*
 * One sub-limit: feature name, single and aggregate amounts, ID, two flags and a settings link ID
 * string.
 */
namespace Jalterel.Core.Project.ProjDoc
{
    public interface ISubLimitDoc
    {
        string Feature { get; set; }
        double SingleAmount { get; set; }
        double AggregateAmount { get; set; }
        int ID { get; set; }
        bool AbsorbDeductible { get; set; }
        bool IsAdditionalAmountLimit { get; set; }
        string ProjectSettingsSubLimitID { get; set; }
    }
}
