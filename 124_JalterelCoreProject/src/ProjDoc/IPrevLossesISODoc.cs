using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The prev lossiso list of the document.
    /// </summary>
    public interface IPrevLossesISODoc : ICollectionDoc<IPrevLossISODoc>
    {
    }
}
