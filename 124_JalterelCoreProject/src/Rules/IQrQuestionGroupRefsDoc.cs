using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Rules
{
    /// <summary>
    /// The qr question group ref list of the document.
    /// </summary>
    public interface IQrQuestionGroupRefsDoc : ICollectionDoc<IQrQuestionGroupRefDoc>
    {
    }
}
