/*
 * LM payment payee details: int payee type, name, mortgage flag, account and loan numbers.
 */
namespace Jalterel.Core.Project.ProjDoc
{
    public interface ILMPayment
    {
        int PayeeType { get; set; }
        string PayeeName { get; set; }
        bool MortPayee { get; set; }
        string AccountNumber { get; set; }
        string LoanNumber { get; set; }
    }
}
