/*
 * A collection of mapped rooms plus a flag for whether the comparison is full.
 */
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface IQrDataMappedInfoDoc : ICollectionDoc<IQrDataMappedRoomDoc>
    {
        bool FullComparison { get; set; }
    }
}
