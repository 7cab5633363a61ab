/*
 * Lays out photo albums in a grid where every position flagged by the supplied header query spans
 * the full row, and every other item takes one column.
 */
using Android.Content;
using Android.Support.V7.Widget;

namespace EldeRex.Photos
{
    public class PhotosLayoutManager : GridLayoutManager
    {
        public delegate bool IsHeaderQuery(int position);

        private int _spanCount;

        public PhotosLayoutManager(Context context, int spanCount, IsHeaderQuery isHeader) : base(context, spanCount)
        {
            _spanCount = spanCount;
            InitSpanSizeLookup(isHeader);
        }

        private void InitSpanSizeLookup(IsHeaderQuery isHeader)
        {
            // The type check keeps an already installed lookup of this type from being replaced.
            if (!(GetSpanSizeLookup() is PhotosGridSpanSizeLookup))
            {
                SetSpanSizeLookup(new PhotosGridSpanSizeLookup(_spanCount, isHeader));
            }
        }

        private class PhotosGridSpanSizeLookup : SpanSizeLookup
        {
            private readonly int _spanCount;
            private readonly IsHeaderQuery _isHeader;

            public PhotosGridSpanSizeLookup(int spanCount, IsHeaderQuery isHeader)
            {
                _spanCount = spanCount;
                _isHeader = isHeader;
            }

            /// <summary>
            /// With a span count of 3, a header returns 3 and fills its row, while an ordinary cell
            /// returns 1.
            /// </summary>
            public override int GetSpanSize(int position)
            {
                if (_isHeader(position))
                {
                    return _spanCount;
                }
                return 1;
            }
        }
    }
}
