using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project
{
    /// <summary>
    /// The nfip schedule line list of the document.
    /// </summary>
    public interface INfipScheduleLinesDoc : ICollectionDoc<INfipScheduleLineDoc>
    {
    }
}
