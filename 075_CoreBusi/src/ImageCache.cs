/*
 * Builds WPF bitmaps from URLs and keeps recent ones in an LRU cache keyed by the URL string. It
 * returns a placeholder image for empty, malformed or failing URLs. The placeholder is built once
 * and reused, and which picture it shows depends on the connection state when it is built.
 * Downloaded images freeze themselves on completion so other threads can read them.
 */
using System;
using System.Windows.Media.Imaging;

namespace Core.Busi
{
    public static class ImageCache
    {
        private static readonly Data.LRUCache<string, BitmapImage> Cache = new Data.LRUCache<string, BitmapImage>(100);

        private static BitmapImage _noImageAvailable;

        public static BitmapImage GetNoImageAvailableBitMap()
        {
            // Rebuilt only when missing or not accessible from the calling thread, so a later
            // change in connection state does not swap the picture.
            if (_noImageAvailable == null || _noImageAvailable.CheckAccess() == false)
            {
                // if the user has wifi connections available let them know the connection to XC has failed as opposed to having no wifi connection        
                var resource = InternetConnection.Current.HasPreferredConnection 
                    ? "/Core.Busi;component/Resources/NoImageAvailable.png"
                    : "/Core.Busi;component/Resources/ic_signal_wifi_off_black_48dp_2x.png";
                _noImageAvailable = new BitmapImage(new Uri(resource, UriKind.Relative));
            }
            return _noImageAvailable;
        }

        public static BitmapImage GetImage(string url, bool useCache = true)
        {
            BitmapImage returnValue;
            if (string.IsNullOrEmpty(url))
            {
                return GetNoImageAvailableBitMap();
            }

            // A leading slash marks a relative resource path such as a component pack URI;
            // anything else must be a full absolute URI.
            var uriKind = url.StartsWith("/") ? UriKind.Relative : UriKind.Absolute;

            if (!Uri.IsWellFormedUriString(url, uriKind))
            {
                return GetNoImageAvailableBitMap();
            }

            if (useCache && Cache.TryGetValue(url, out returnValue))
            {
                // An unfrozen image owned by another thread fails CheckAccess and is recreated
                // below instead of being returned.
                if (returnValue.CheckAccess())
                {
                    return returnValue;
                }
            }

            try
            {
                returnValue = new BitmapImage();
                Uri bitmapSource = new Uri(url, uriKind);
                returnValue.DownloadCompleted += ImageOnDownloadCompleted;
                returnValue.BeginInit();
                returnValue.UriSource = bitmapSource;
                returnValue.CacheOption = BitmapCacheOption.OnLoad;
                returnValue.CreateOptions = BitmapCreateOptions.IgnoreColorProfile;
                returnValue.EndInit();

                if (useCache)
                {
                    Cache.Add(url, returnValue);
                }
            }
            catch (Exception) // this coalesces System.ArgumentException and  System.ArgumentNullException
            {
                // Invalid Image URL
                return GetNoImageAvailableBitMap();
            }

            return returnValue;
        }

        /// <summary>
        /// Unhooks itself and freezes the finished image, making it immutable and usable from any
        /// thread.
        /// </summary>
        private static void ImageOnDownloadCompleted(object sender, EventArgs eventArgs)
        {
            BitmapImage image = (BitmapImage)sender;
            image.DownloadCompleted -= ImageOnDownloadCompleted;
            image.Freeze();
        }
    }
}
