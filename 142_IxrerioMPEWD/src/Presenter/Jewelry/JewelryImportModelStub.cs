using Core.Sys;

namespace Ixrerio.MP.EWD.Presenter.Jewelry
{
    /// <summary>
    /// Provides the interface for the return of information
    /// about the Import Jewelry from Estimate process.
    /// </summary>
    public class JewelryImportModelStub : IModel
    {
    }
}
