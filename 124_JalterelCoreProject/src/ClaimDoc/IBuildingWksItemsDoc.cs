using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// The lines of the building worksheet.
    /// </summary>
    public interface IBuildingWksItemsDoc : ICollectionDoc<IBuildingWksItemDoc>
    {
    }
}
