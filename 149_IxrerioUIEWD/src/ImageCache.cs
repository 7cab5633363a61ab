/*
 * Keeps up to 20 URL-to-image pairs in a fixed ring and finds them by URL without regard to letter
 * case. AddImage writes at a moving index that wraps back to slot 0, so once all 20 slots are full
 * each new URL replaces the oldest pair and disposes it, image included. Lookups scan only the
 * first _count slots, which are the filled ones because slots fill in order from 0. The cache owns
 * the images it holds, and disposing it disposes every stored image.
 */
using System;
using System.Drawing;

namespace Ixrerio.UI.EWD
{
    public class ImageCache : IDisposable
    {
        private const int MAX = 20;

        private UrlImagePair[] _array = new UrlImagePair[MAX];
        /// <summary>
        /// _index is the slot the next add writes to; _count is how many slots hold a pair, capped
        /// at MAX.
        /// </summary>
        private int _index;
        private int _count;

        ~ImageCache()
        {
            // Pairs are released only when disposing is true, so the finalizer path frees nothing.
            this.Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                for (int i = 0; i < _array.Length; i++)
                {
                    if (_array[i] != null)
                    {
                        _array[i].Dispose();
                    }
                }
                _array = null;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void AddImage(string url, Image image)
        {
            // A URL already present, in any letter case, keeps its stored image, and the new image
            // is not stored.
            if (this.Contain(url))
            {
                return;
            }

            UrlImagePair item = new UrlImagePair();
            item.Url = url;
            item.Image = image;

            // Once the ring has wrapped, this slot holds the oldest pair, and disposing it also
            // disposes its image, so callers must not keep drawing an evicted image.
            if (_array[_index] != null)
            {
                _array[_index].Dispose();
            }
            _array[_index] = item;

            // With MAX 20, an add at slot 19 sets _index back to 0, so the 21st URL overwrites the
            // first.
            if (_index == MAX - 1)
            {
                _index = 0;
            }
            else
            {
                _index++;
            }

            if (_count < MAX)
            {
                _count++;
            }
        }

        public bool GetImage(string url, out Image image)
        {
            image = null;

            for (int i = 0; i < _count; i++)
            {
                if (_array[i].Url.Equals(url, System.StringComparison.OrdinalIgnoreCase))
                {
                    image = _array[i].Image;
                    return true;
                }
            }

            return false;
        }

        private bool Contain(string url)
        {
            for (int i = 0; i < _count; i++)
            {
                if (_array[i].Url.Equals(url, System.StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        private class UrlImagePair : IDisposable
        {
            public string Url { get; set; }
            public Image Image { get; set; }

            protected virtual void Dispose(bool disposing)
            {
                if (disposing)
                {
                    this.Url = null;
                    if (this.Image != null)
                    {
                        this.Image.Dispose();
                    }
                }
            }

            public void Dispose()
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }
        }
    }
}
