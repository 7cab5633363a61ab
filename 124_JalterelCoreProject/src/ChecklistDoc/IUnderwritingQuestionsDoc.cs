using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ChecklistDoc
{
    /// <summary>
    /// The underwriting question list of the document.
    /// </summary>
    public interface IUnderwritingQuestionsDoc : ICollectionDoc<IUnderwritingQuestionDoc>
    {
    }
}
