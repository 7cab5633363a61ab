/*
 * Debounces item lookups by component code. Each GetMatchingVendorItems call stores the newest
 * code and callback and restarts a 250 ms DispatcherTimer, so only the last call in a burst runs.
 * On the tick, the timer stops itself and a background task sets the thread culture, then calls
 * GetItemsByComponentCodeAsync with the profile given at construction.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Core.Busi;
using Core.Data;
using Core.Sys;

namespace Ixrerio.MP.EWD.Model.XactContents.Search
{
    public class MatchingVendorItemsSearch
    {
        private DispatcherTimer _matchingVendorItemsTimer;
        private string _componentCode;
        private Action<List<SearchResultItem>> _complete;
        private string _profile;

        public MatchingVendorItemsSearch(string profile)
        {
            _profile = profile;
            // A DispatcherTimer ticks on the dispatcher of the thread that created it, so
            // construct this object on a thread that has one.
            _matchingVendorItemsTimer = new DispatcherTimer { Interval = new TimeSpan(0, 0, 0, 0, 250) };
            _matchingVendorItemsTimer.Tick += _matchingVendorItemsTimer_Tick;
        }

        public void GetMatchingVendorItems([NotNull] string componentCode, [NotNull] Action<List<SearchResultItem>> complete)
        {
            _componentCode = componentCode;
            _complete = complete;

            // Stop followed by Start restarts the full interval. Example: calls at 0 ms and 100 ms
            // fire once, near 350 ms, using the second code and callback.
            _matchingVendorItemsTimer.Stop();
            _matchingVendorItemsTimer.Start();
        }

        private void _matchingVendorItemsTimer_Tick(object sender, EventArgs e)
        {
            _matchingVendorItemsTimer.Stop();

            Task.Factory.StartNew(() =>
            {
                // Thread-pool threads get their culture set here so the search runs under
                // Cultures.CurrentInfo.
                Thread.CurrentThread.CurrentCulture = Cultures.CurrentInfo;
                Thread.CurrentThread.CurrentUICulture = Cultures.CurrentInfo;

                GlobalXCMILSearch.MILSearch.GetItemsByComponentCodeAsync(_componentCode, "*", _profile, _complete);
            });
        }

        /// <summary>
        /// A second call does nothing because the timer is already null. After CleanUp,
        /// GetMatchingVendorItems must not be called.
        /// </summary>
        public void CleanUp()
        {
            if (_matchingVendorItemsTimer != null)
            {
                _matchingVendorItemsTimer.Stop();
                _matchingVendorItemsTimer.Tick -= _matchingVendorItemsTimer_Tick;
                _matchingVendorItemsTimer = null;
            }
        }
    }
}
