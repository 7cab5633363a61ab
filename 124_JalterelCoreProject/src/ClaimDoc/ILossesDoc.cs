using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// The loss list of the document.
    /// </summary>
    public interface ILossesDoc : ICollectionDoc<ILossDoc>
    {
    }
}
