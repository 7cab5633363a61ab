using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc.PackageForXn
{
    /// <summary>
    /// The xn package external file list of the document.
    /// </summary>
    public interface IXnPackageExternalFilesDoc : ICollectionDoc<IXnPackageExternalFileDoc>
    {
    }
}
