using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The equipment components of the embedded price list.
    /// </summary>
    public interface IEquComponentsDoc : ICollectionDoc<IEquComponentDoc>
    {
    }
}
