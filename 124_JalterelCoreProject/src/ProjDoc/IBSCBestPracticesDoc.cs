using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The bsc best practice list of the document.
    /// </summary>
    public interface IBSCBestPracticesDoc : ICollectionDoc<IBSCBestPracticeDoc>
    {
    }
}
