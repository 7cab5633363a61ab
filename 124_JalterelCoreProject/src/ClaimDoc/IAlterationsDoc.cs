using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// The alteration list of the document.
    /// </summary>
    public interface IAlterationsDoc : ICollectionDoc<IAlterationDoc>
    {
    }
}
