using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The stored custom forms of the estimate.
    /// </summary>
    public interface IFormsDoc : ICollectionDoc<IFormDoc>
    {
    }
}
