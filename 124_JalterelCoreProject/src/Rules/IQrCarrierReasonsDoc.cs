using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Rules
{
    /// <summary>
    /// The reason lists of the carriers, one a carrier.
    /// </summary>
    public interface IQrCarrierReasonsDoc : ICollectionDoc<IQrReasonsDoc>
    {
    }
}
