using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Rules
{
    /// <summary>
    /// The qr question ref list of the document.
    /// </summary>
    public interface IQrQuestionRefsDoc : ICollectionDoc<IQrQuestionRefDoc>
    {
    }
}
