using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc.PackageForXn
{
    /// <summary>
    /// The xn package list of the document.
    /// </summary>
    public interface IXnPackagesDoc : ICollectionDoc<IXnPackageDoc>
    {
    }
}
