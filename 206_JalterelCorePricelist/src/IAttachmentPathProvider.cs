/*
 * Single-method contract that returns the path where attachments are found.
 */
namespace Jalterel.Core.Pricelist
{
    public interface IAttachmentPathProvider
    {
        string GetAttachmentPath();
    }
}
