using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Rules
{
    /// <summary>
    /// The qr option ref list of the document.
    /// </summary>
    public interface IQrOptionRefsDoc : ICollectionDoc<IQrOptionRefDoc>
    {
    }
}
