using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project
{
    /// <summary>
    /// The postal time zone list of the document.
    /// </summary>
    public interface IPostalTimeZonesDoc : ICollectionDoc<IPostalTimeZoneDoc>
    {
    }
}
