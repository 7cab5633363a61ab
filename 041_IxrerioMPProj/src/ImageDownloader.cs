using System;
using System.IO;
using System.Threading.Tasks;
using Core.Data;
using Ixrerio.Interface.ITables;
using Shared.IoC;
using Shared.Caching;

namespace Ixrerio.MP.Proj
{
    /// <summary>
    /// Hands a price-list item picture to the callback, downloading it into the cache first when
    /// needed. Any failure ends in the placeholder, so the callback always receives either image
    /// bytes or the placeholder.
    /// </summary>
    public static class ImageDownloader
    {
        private const int MAX_ATTEMPTS = 2;
        private static byte[] _placeholderImage;

        public static byte[] PlaceholderImage
        {
            // The placeholder is created on first use as a one-byte array and then reused by every
            // later caller.
            get { return _placeholderImage ?? (_placeholderImage = new byte[1]); }
        }

        public static void DownloadGraphicOrDefaultAsync(GraphicsInfo.TypeEnum type, string name, Action<byte[]> onComplete)
        {
            // The default graphic name and "XCONT" never touch the cache. The callback gets the
            // placeholder at once, on the caller's thread.
            if (name == GraphicsInfo.DefaultPLGraphicName || name == "XCONT")
            {
                onComplete(PlaceholderImage);
                return;
            }

            // A user would only notice images downloading at the bottom of the take off window and on the labor and equipment window
            // Start download on a different thread as it has no effect on the user interface
            var cache = IoCContainer.Instance.Resolve<PriceListItemImageCache>();
            if (!cache.IsCached(name))
            {
                // On this uncached path the method returns before the download ends, and
                // onComplete runs on a background thread. Callbacks that touch the UI must
                // dispatch to it themselves.
                var downloadTask = new Task(async () =>
                {
                    bool downloadSuccessful;
                    try
                    {
                        downloadSuccessful = await cache.Download(name, type);
                    }
                    catch (Exception)
                    {
                        // A thrown download and a false result are treated the same way: the
                        // caller gets the placeholder.
                        onComplete(PlaceholderImage);
                        return;
                    }
                    
                    if (!downloadSuccessful)
                    {
                        onComplete(PlaceholderImage);
                        return;
                    }

                    if(!TryUsingCachedImage(onComplete, cache, name))
                    {
                        onComplete(PlaceholderImage);
                    }
                });
                downloadTask.Start();
                return;
            }

            // Image is already cached, use it
            if(!TryUsingCachedImage(onComplete, cache, name))
            {
                onComplete(PlaceholderImage);
            }
        }

        /// <summary>
        /// Tries reading from the cached image for up to MAX_ATTEMPTS. This is meant to fix the situation where
        /// the image is stored in the database but commit has not been called on the first write, causing the 
        /// file to be not found.
        /// </summary>
        /// <param name="onComplete">Callback to invoke when the image has been read</param>
        /// <param name="cache">Cache object for the prices list</param>
        /// <param name="name">Name of the image</param>
        /// <returns>True if the image was found, false otherwise</returns>
        private static bool TryUsingCachedImage(Action<byte[]> onComplete, PriceListItemImageCache cache, string name)
        {
            // With MAX_ATTEMPTS of 2, a failed read is tried once more straight away, with no
            // delay between attempts.
            for (var i = 0; i < MAX_ATTEMPTS; i++)
            {
                try
                {
                    onComplete(cache.BytesFor(name));
                    return true;
                }
                catch (IOException e)
                {
                    // Only an IOException is logged and retried. Any other exception from BytesFor
                    // or from onComplete goes to the caller.
                    var logString = $"In Ixrerio.MP.Proj.ImageDownloader.TryUsingCachedImage(): {e.Message}";
                    Log.WriteLog(LogLevel.Warning, logString);
                }
            }
            return false;
        }
    }
}
