/*
 * Contract for a name-keyed byte file store: check presence, read bytes or path, save and delete.
 */
using System.IO.Abstractions;
namespace Shared.Caching
{
    public interface IFileCache
    {
        bool IsCached(string fileName);
        byte[] BytesFor(string fileName);
        string PathFor(string fileName);
        void SaveToCache(string fileName, byte[] data);
        void Delete(string fileName);
    }
}
