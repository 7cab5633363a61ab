using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The manual payments of a loss mortgagee payment.
    /// </summary>
    public interface ILMManualPayments : ICollectionDoc<ILMManualPayment>
    {
    }
}
