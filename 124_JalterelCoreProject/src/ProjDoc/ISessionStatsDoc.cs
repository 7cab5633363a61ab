using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The editing sessions of the estimate.
    /// </summary>
    public interface ISessionStatsDoc : ICollectionDoc<ISessionDoc>
    {
    }
}
