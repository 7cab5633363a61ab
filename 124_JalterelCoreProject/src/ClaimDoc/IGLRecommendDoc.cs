/*
 * The recommendation section: type, amount and amount type, free text, payee, a day count and a
 * reserve amount.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IGLRecommendDoc
    {
        string RecommendType { get; set; }
        double RecommendAmount { get; set; }
        string AmountType { get; set; }
        string Other { get; set; }
        string Recommend { get; set; }
        string PaymentTo { get; set; }
        int Days { get; set; }
        double Reserve { get; set; }
    }
}
