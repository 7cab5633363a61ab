/*
 * Caches price-list item images under file names made by hashing the requested name, so any string
 * maps to a fixed-length hex file name. The overridden lookups and Download all hash in the same
 * way. A graphic downloaded here is therefore found again by IsCached, BytesFor and PathFor.
 */
namespace Shared.Caching
{
    using System;
    using System.IO.Abstractions;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading.Tasks;
    using Networking.Api;
    using Networking.Errors;
    using Ixrerio.Interface.ITables;

    public class PriceListItemImageCache : FileCache
    {
        public PriceListItemImageCache(IFileSystem fileSystem, string cachePath)
            : base(fileSystem, cachePath)
        {
        }

        /// <summary>
        /// Takes the MD5 digest of the UTF-8 bytes and writes each byte as two lowercase hex
        /// digits, so the 16-byte digest becomes a 32-character name.
        /// </summary>
        private static string HashFor(string fileName)
        {
            using (var hashProvider = MD5.Create())
            {
                var textToHash = Encoding.UTF8.GetBytes(fileName);
                byte[] hashedBytes = hashProvider.ComputeHash(textToHash);

                var outputHash = new StringBuilder();
                for (int i = 0; i < hashedBytes.Length; i++)
                {
                    outputHash.Append(hashedBytes[i].ToString("x2"));
                }

                return outputHash.ToString();
            }
        }

        private static bool IsPlaceholder(string definitionGraphic)
        {
            // XNOG is the placholder used to indicate there isn't an image yet.
            // Avoid reduntantly downloading it.
            return definitionGraphic == "XNOG";
        }

        /// <summary>
        /// The hashed name goes to the base check, which also requires the file to be non-empty.
        /// </summary>
        public override bool IsCached(string fileName)
        {
            var hashedFile = HashFor(fileName);
            return base.IsCached(hashedFile);
        }

        public override byte[] BytesFor(string fileName)
        {
            var hashedFile = HashFor(fileName);
            return base.BytesFor(hashedFile);
        }

        public override string PathFor(string fileName)
        {
            var hashedFile = HashFor(fileName);
            return base.PathFor(hashedFile);
        }

        /// <summary>
        /// Returns false for the placeholder, for an empty response or for a non-network error;
        /// network errors reach the caller.
        /// </summary>
        public async Task<bool> Download(string definitionGraphic, GraphicsInfo.TypeEnum type)
        {
            if (IsPlaceholder(definitionGraphic))
            {
                return false;
            }

            try
            {
                // The graphic type is sent as its integer value.
                var imageBytes = await NetworkApi.Resolve<IPriceListApi>().Execute(priceListApi => priceListApi.GetItemImage(definitionGraphic, (int)type));
                // An empty payload is not saved, so IsCached stays false for this graphic.
                if (imageBytes.Length == 0)
                {
                    return false;
                }

                // Stored under the hash of definitionGraphic, the same key the lookups compute.
                SaveToCache(HashFor(definitionGraphic), imageBytes);
                return true;
            }
            catch (NetworkTaskException ex)
            {
                throw ex;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
