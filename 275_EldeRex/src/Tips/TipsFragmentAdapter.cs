/*
 * Feeds the tips ViewPager: each page is a new TipsFragment built from the tip at its position and
 * the shared mode flag, and a null list gives zero pages.
 */
namespace EldeRex.Tips
{
    using Android.Support.V4.App;
    using System.Collections.Generic;

    public class TipsFragmentAdapter : FragmentStatePagerAdapter
    {
        private bool _newInstallOrUpdate;
        private List<TipsData> _tips;

        public override int Count { get { return _tips?.Count ?? 0; } }

        public TipsFragmentAdapter(FragmentManager fm, bool newInstallOrUpdate, List<TipsData> tips) : base(fm)
        {
            _newInstallOrUpdate = newInstallOrUpdate;
            _tips = tips;
        }

        /// <summary>
        /// The pager may discard and rebuild pages, so any position can be requested again and gets
        /// a fresh fragment.
        /// </summary>
        public override Fragment GetItem(int position)
        {
            return TipsFragment.NewInstance(_newInstallOrUpdate, _tips?[position]);
        }
    }
}
