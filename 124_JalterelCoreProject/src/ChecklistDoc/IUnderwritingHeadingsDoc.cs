using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ChecklistDoc
{
    /// <summary>
    /// The underwriting heading list of the document.
    /// </summary>
    public interface IUnderwritingHeadingsDoc : ICollectionDoc<IUnderwritingHeadingDoc>
    {
    }
}
