using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The warranties of the project's info.
    /// </summary>
    public interface VelroFenInfoWarrantiesDoc : ICollectionDoc<VelroFenInfoWarrantyDoc>
    {
    }
}
