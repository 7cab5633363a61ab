using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The qr data question list of the document.
    /// </summary>
    public interface IQrDataQuestionsDoc : ICollectionDoc<IQrDataQuestionDoc>
    {
    }
}
