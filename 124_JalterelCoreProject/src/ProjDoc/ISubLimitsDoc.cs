using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The sub limit list of the document.
    /// </summary>
    public interface ISubLimitsDoc : ICollectionDoc<ISubLimitDoc>
    {
    }
}
