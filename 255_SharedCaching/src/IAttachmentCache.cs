/*
 * Extends the file cache contract with an asynchronous download reporting success as bool.
 */
using System.IO.Abstractions;
using System.Threading.Tasks;
namespace Shared.Caching
{
    public interface IAttachmentCache : IFileCache
    {
        Task<bool> Download(string projectGUID, string attachmentGUID);
    }
}
