/*
 * Serves bundled placeholder image and sound resources as streams or as cached byte arrays.
 * Loading goes through a delegate that must be supplied once through SetGetResourceStream; until
 * then every stream is empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace Core.Busi
{
    public static class ResourceCache
    {
        private static readonly Dictionary<string, byte[]> _byteCache = new Dictionary<string, byte[]>();

        public const string NO_IMAGE_AVAILABLE_URI = "/Core.Busi;component/Resources/NoImageAvailable.png";
        public const string NO_IMAGE_AVAILABLE_URI_WIFI = "/Core.Busi;component/Resources/ic_signal_wifi_off_black_48dp_2x.png";
        public const string NO_SOUND_URI = "/Core.Busi;component/Resources/NoSound.mp3";
        private static Func<Uri, Stream> GetResourceStream = null;

        public static Stream GetNoImageAvailableStream()
        {
            // Picks the normal placeholder when a preferred connection exists and the no-wifi icon
            // otherwise; the stream is not cached.
            return GetStream(InternetConnection.Current.HasPreferredConnection ? NO_IMAGE_AVAILABLE_URI : NO_IMAGE_AVAILABLE_URI_WIFI);
        }

        public static byte[] GetNoImageAvailableBytes()
        {
            var noImageAvailableURI = InternetConnection.Current.HasPreferredConnection ? NO_IMAGE_AVAILABLE_URI : NO_IMAGE_AVAILABLE_URI_WIFI;
            return GetBytes(noImageAvailableURI);
        }

        public static byte[] GetNoSoundBytes()
        {
            return GetBytes(NO_SOUND_URI);
        }

        /// <summary>
        /// A second call throws, so the loader stays fixed for the life of the process.
        /// </summary>
        public static void SetGetResourceStream(Func<Uri, Stream> getResourceStream)
        {
            if (GetResourceStream == null)
            {
                GetResourceStream = getResourceStream;
            }
            else
            {
                throw new Exception("GetResourceStream can only be set once");
            }
        }

        private static Stream GetStream(string uri)
        {
            if (GetResourceStream == null)
            {
                // An empty stream is returned when no loader has been supplied.
                return new MemoryStream(new byte[0]);
            }
            return GetResourceStream(new Uri(uri, UriKind.Relative));
        }

        /// <summary>
        /// Caches bytes per URI on first read and never refreshes them, so a URI read before the
        /// loader was set stays an empty array. A null stream also caches an empty array.
        /// </summary>
        private static byte[] GetBytes(string uri)
        {
            byte[] cached;
            if (!_byteCache.TryGetValue(uri, out cached))
            {
                var stream = GetStream(uri);
                if (stream != null)
                {
                    using (var ms = new MemoryStream())
                    {
                        stream.CopyTo(ms);
                        _byteCache[uri] = ms.ToArray();
                    }
                }
                else
                {
                    _byteCache[uri] = new byte[0];
                }
            }

            return _byteCache[uri];
        }
    }
}
