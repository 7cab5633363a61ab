/*
 * A services billing line that adds a fee type and a fee amount.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IBSNfipFeeScheduleDoc : IBSServicesDoc
    {
        NfipFeeType FeeType { get; set; }
        double Fee { get; set; }
    }
}
