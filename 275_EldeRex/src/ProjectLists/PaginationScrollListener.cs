/*
 * Asks a listener for the next page when a linear list is scrolled forward near its end and no
 * load is already running. The decision is made on each scroll from the first and last visible
 * positions.
 */
using Android.Support.V7.Widget;
using System;

namespace EldeRex.ProjectLists {
    public class PaginationScrollListener : RecyclerView.OnScrollListener {
        public const int DefaultNextPageThreshold = 5;

        public interface IOnNextPageThresholdHitListener {
            void OnNextPageThresholdHit();
        }

        readonly IOnNextPageThresholdHitListener _onNextPageThresholdHitListener;
        readonly Func<bool> _isServiceRunning;

        /// <summary>
        /// First visible position seen on the last handled scroll, compared with the current one to
        /// tell forward motion from backward motion.
        /// </summary>
        int _firstVisibleItem = 0;
        int _nextPageThreshold;

        public PaginationScrollListener(IOnNextPageThresholdHitListener onNextPageThresholdHitListener, Func<bool> isServiceRunning, int nextPageThreshold = DefaultNextPageThreshold) {
            _onNextPageThresholdHitListener = onNextPageThresholdHitListener;
            _isServiceRunning = isServiceRunning;
            _nextPageThreshold = nextPageThreshold;
        }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy) {
            base.OnScrolled(recyclerView, dx, dy);

            var layoutManager = recyclerView.GetLayoutManager() as LinearLayoutManager;
            var totalItemCount = layoutManager?.ItemCount ?? 0;

            // Layout managers that are not a LinearLayoutManager, and empty lists, never trigger a
            // page load.
            if (layoutManager == null || totalItemCount == 0) {
                return;
            }

            var currentFirstVisibleItem = layoutManager.FindFirstVisibleItemPosition();
            var lastVisibleItem = layoutManager.FindLastVisibleItemPosition();

            // For example, 50 items with position 46 last visible gives 4, which is within the
            // default threshold of 5.
            var remainingItems = totalItemCount - lastVisibleItem;

            // Scrolls that leave the first visible row unchanged are ignored, so small moves
            // within one row do not fire the listener again.
            if (remainingItems <= 0 || _firstVisibleItem == currentFirstVisibleItem) {
                return;
            }

            var isScrollingForward = currentFirstVisibleItem > _firstVisibleItem;
            _firstVisibleItem = currentFirstVisibleItem;

            // The isServiceRunning callback blocks a second request while a page is still loading.
            if (!_isServiceRunning() && isScrollingForward && remainingItems <= _nextPageThreshold) {
                 _onNextPageThresholdHitListener.OnNextPageThresholdHit();
            }
        }

        public override void OnScrollStateChanged(RecyclerView recyclerView, int newState) {
            base.OnScrollStateChanged(recyclerView, newState);
        }
    }
}
