using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The qr data question group list of the document.
    /// </summary>
    public interface IQrDataQuestionGroupsDoc : ICollectionDoc<IQrDataQuestionGroupDoc>
    {
    }
}
