using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The deduct choice list of the document.
    /// </summary>
    public interface IDeductChoicesDoc : ICollectionDoc<IDeductChoiceDoc>
    {
    }
}
