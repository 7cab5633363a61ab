using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The attachment list of the document.
    /// </summary>
    public interface IAttachmentsDoc : ICollectionDoc<IAttachmentDoc>
    {
    }
}
