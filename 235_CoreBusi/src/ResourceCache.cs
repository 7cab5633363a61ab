/*
 * Loads resource files as byte arrays by relative URI and keeps each array in a static dictionary
 * keyed by URI, so later requests for the same URI return the cached array.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Core.Busi
{
    public static class ResourceCache
    {
        // ReSharper disable once InconsistentNaming
        private static Func<Uri, Stream> GetResourceStream = null;

        private static readonly Dictionary<String, byte[]> _byteCache = new Dictionary<string, byte[]>();

        public static byte[] GetNoImageAvailableBytes()
        {

            // Picks the placeholder image by connection state: NoImageAvailable.png when a
            // preferred connection exists, otherwise ic_signal_wifi_off_black_48dp_2x.png.
            if (((INetworkState)InternetConnection.Current).HasPreferredConnection)
            {
                return GetBytes("/Core.Busi;component/Resources/NoImageAvailable.png");
            }
            return GetBytes("/Core.Busi;component/Resources/ic_signal_wifi_off_black_48dp_2x.png");
        }

        public static byte[] GetNoSoundBytes()
        {

            return GetBytes("/Core.Busi;component/Resources/NoSound.mp3");
        }


        private static Stream GetStream(string uri)
        {
            if (GetResourceStream == null)
            {
                return new MemoryStream(new byte[0]);
            }
            return GetResourceStream(new Uri(uri, UriKind.Relative));
        }

        private static byte[] GetBytes(string uri)
        {
            byte[] bytes;
            // A null stream caches an empty array, so that URI is not looked up again. Every
            // caller gets the same cached array instance.
            if (!_byteCache.TryGetValue(uri, out bytes))
            {
                // load from resource and save in cache
                Stream stream = GetStream(uri);
                if (stream != null)
                {
                    using (var memoryStream = new MemoryStream())
                    {
                        stream.CopyTo(memoryStream);
                        // MemoryStream.ToArray returns only the bytes written, not the whole
                        // internal buffer.
                        _byteCache[uri] = memoryStream.ToArray();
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
