using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The sum activity list of the document.
    /// </summary>
    public interface ISumActivitiesDoc : ICollectionDoc<ISumActivityDoc>
    {
    }
}
