using Shared.Networking.Api;
using System;
using System.IO.Abstractions;
using System.Text;
using System.Threading.Tasks;
using Ixrerio.Interface.ITables;

namespace Shared.Caching
{
    /// <summary>
    /// Stores pictures under the hex MD5 of their name, giving a uniform 32-character file name,
    /// for example "abc" maps to a 32-digit lowercase hex string.
    /// </summary>
    public class PriceListItemImageCache : FileCache
    {
        public PriceListItemImageCache(IFileSystem fileSystem, string cachePath) : base(fileSystem, cachePath) { }

        private static string HashFor(string fileName)
        {
            // MD5: Ok here given that this is a cache file name for handling images and not protecting any data
            // The md5 hash generated is more than few bytes lengthy, in most cases, the file name of the
            // artifact cannot be used due to the complexities of destructuring the file name successfully AND 
            // due to the maximum filename length of ext2/3 filesystems -> 256
            //
            // Consequences of not using hashes means the
            // ... cache will most likely contain very large filenames due to the information stored and 
            // ... the possibility of creating / using directories can add to the size of the file name way 
            // ... exceeding the 256 length 
            //
            // A Hash is compact with most hashes being 32 bytes long
            // A Hash is easier to query as the file names are compacted and uniform
            // HAsh generation for a known file name is trivial -> provide bytes for the filename and compute
            //
            // Details of why md5 in this context see-> https://thisdata.com/blog/why-we-pick-md5-for-non-secrets/

            var unicodeText = Encoding.UTF8.GetBytes(fileName);
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                var hash = md5.ComputeHash(unicodeText);
                var builder = new StringBuilder();
                for (int i = 0; i < hash.Length; i++)
                {
                    // Two lowercase hex digits per byte, so the 16-byte hash gives exactly 32
                    // characters.
                    builder.Append(hash[i].ToString("x2"));
                }
                return builder.ToString();
            }
        }

        /// <summary>
        /// This marker means the item has no picture, so it is never downloaded.
        /// </summary>
        private static bool IsPlaceholder(string definitionGraphic)
        {
            return definitionGraphic == "XNOG";
        }

        /// <summary>
        /// All lookups hash the incoming name first; callers always pass the raw name, never the
        /// hash.
        /// </summary>
        public override bool IsCached(string fileName)
        {
            var hash = HashFor(fileName);
            return base.IsCached(hash);
        }

        public override byte[] BytesFor(string fileName)
        {
            var hash = HashFor(fileName);
            return base.BytesFor(hash);
        }

        public override string PathFor(string fileName)
        {
            var hash = HashFor(fileName);
            return base.PathFor(hash);
        }

        /// <summary>
        /// Returns false for the placeholder, an empty image or any error other than a network task
        /// error, which is rethrown.
        /// </summary>
        public async Task<bool> Download(string definitionGraphic, GraphicsInfo.TypeEnum type)
        {
            if (IsPlaceholder(definitionGraphic))
            {
                return false;
            }
            try
            {
                var bytes = await NetworkApi.Resolve<IPriceListApi>().Execute(priceListApi => priceListApi.GetItemImage(definitionGraphic, (int)type));
                if (bytes.Length == 0)
                {
                    return false;
                }
                // The name is hashed here and SaveToCache is not overridden, so passing an already
                // hashed name elsewhere would hash it a second time.
                SaveToCache(HashFor(definitionGraphic), bytes);
                return true;
            }
            catch( Networking.Errors.NetworkTaskException exception)
            {
                throw exception;
            }
            catch
            {
                return false;
            }
        }
    }
}
