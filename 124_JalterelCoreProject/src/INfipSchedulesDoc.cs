using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project
{
    /// <summary>
    /// The nfip schedule list of the document.
    /// </summary>
    public interface INfipSchedulesDoc : ICollectionDoc<INfipScheduleDoc>
    {
    }
}
