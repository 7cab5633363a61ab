using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Rules
{
    /// <summary>
    /// The question lists of the carriers, one a carrier.
    /// </summary>
    public interface IQrCarrierQuestionsDoc : ICollectionDoc<IQrQuestionsDoc>
    {
    }
}
