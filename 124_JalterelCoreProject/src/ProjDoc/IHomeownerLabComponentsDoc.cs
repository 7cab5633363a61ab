using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The homeowner labor components of the embedded price list.
    /// </summary>
    public interface IHomeownerLabComponentsDoc : ICollectionDoc<IHomeownerLabComponentDoc>
    {
    }
}
