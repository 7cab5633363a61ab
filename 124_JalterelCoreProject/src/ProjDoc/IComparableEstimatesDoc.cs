using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The comparable estimate list of the document.
    /// </summary>
    public interface IComparableEstimatesDoc : ICollectionDoc<IComparableEstimateDoc>
    {
    }
}
