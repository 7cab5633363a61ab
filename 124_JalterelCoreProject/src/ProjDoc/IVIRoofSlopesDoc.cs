/*
 * A slope collection with an int total square footage that is set directly, not summed from the
 * slopes.
 */
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface IVIRoofSlopesDoc : ICollectionDoc<IVIRoofSlopeDoc>
    {
        int TotalSquareFootage { get; set; }
    }
}
