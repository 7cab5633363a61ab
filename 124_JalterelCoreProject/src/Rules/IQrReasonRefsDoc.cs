using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Rules
{
    /// <summary>
    /// The qr reason ref list of the document.
    /// </summary>
    public interface IQrReasonRefsDoc : ICollectionDoc<IQrReasonRefDoc>
    {
    }
}
