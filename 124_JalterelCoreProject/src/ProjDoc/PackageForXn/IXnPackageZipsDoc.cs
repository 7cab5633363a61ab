using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc.PackageForXn
{
    /// <summary>
    /// The xn package zip list of the document.
    /// </summary>
    public interface IXnPackageZipsDoc : ICollectionDoc<IXnPackageZipDoc>
    {
    }
}
