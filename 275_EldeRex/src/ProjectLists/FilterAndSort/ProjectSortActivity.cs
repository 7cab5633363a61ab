/*
 * Hosts two tabs, sort and view, for one project list, with the list type taken from the launching
 * intent or from saved state. The pager adapter writes that type into a bundle under ListTypeKey
 * and passes it to both tab fragments as their arguments. The adapter also keeps its own list of
 * the fragment instances. On back, and on the Up arrow, every tab that implements
 * IBackButtonListener is notified first so it can write its choices to the list model. Only then
 * does the activity close.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Shared.Data;
using Shared.Logging;
using Shared.Models;
using Shared.Res;
using EldeRex.AndroidShared.Utilities;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Interfaces;
using Fragment = Android.Support.V4.App.Fragment;
using FragmentManager = Android.Support.V4.App.FragmentManager;

namespace EldeRex.ProjectLists.FilterAndSort
{
    [Activity(Label = "ProjectSortActivity")]
    public class ProjectSortActivity : AppCompatActivity
    {
        /// <summary>
        /// Prefix for the intent extra and bundle key below.
        /// </summary>
        private const string ActivityPackage = "com.fendanex.jalterel.ProjectSortActivity";
        /// <summary>
        /// Key used in three places: the intent extra, this activity's saved state and each tab
        /// fragment's arguments.
        /// </summary>
        public const string ListTypeKey = ActivityPackage + ".ListType";

        private SelectedListTypeIndex _listType;
        private ViewPager _viewPager;
        private ProjectSortPagerAdapter _viewPagerAdapter;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ProjectSortActivity);

            // On a fresh launch the type comes from the intent and defaults to LocalList if the
            // extra is absent. After recreation it comes from the value written in
            // OnSaveInstanceState.
            if (savedInstanceState == null)
                _listType = (SelectedListTypeIndex) Intent.GetIntExtra(ListTypeKey, (int) SelectedListTypeIndex.LocalList);
            else
                _listType = (SelectedListTypeIndex) savedInstanceState.GetInt(ListTypeKey);

            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            toolbar.SetTitleTextAppearance(this, Resource.Style.ToolbarTitlePrimaryFont);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);    // to display left direction arrow
            SupportActionBar.SetHomeButtonEnabled(true);
            SupportActionBar.Title = RS.SORT_AND_VIEW;

            // The adapter creates new fragment instances each time OnCreate runs. InstantiateItem
            // later swaps in any fragments the FragmentManager restored.
            _viewPagerAdapter = new ProjectSortPagerAdapter(SupportFragmentManager, _listType);
            _viewPager = FindViewById<ViewPager>(Resource.Id.viewpager);
            _viewPager.Adapter = _viewPagerAdapter;

            var tabs = FindViewById<TabLayout>(Resource.Id.tabs);
            // TabLayout takes its tab labels from the adapter's GetPageTitleFormatted.
            tabs.SetupWithViewPager(_viewPager);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            // Read back by the else branch in OnCreate when the activity is recreated.
            outState.PutInt(ListTypeKey, (int) _listType);
            base.OnSaveInstanceState(outState);
        }

        public override void OnBackPressed()
        {
            // Each tab gets the chance to save before the activity finishes. The bool returned by
            // OnBackButton is not checked, so back always proceeds.
            for (int i = 0; i < _viewPagerAdapter.Count; ++i)
                (_viewPagerAdapter.GetFragment(i) as IBackButtonListener)?.OnBackButton();

            base.OnBackPressed();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch(item.ItemId)
            {
            // Home is the Up arrow enabled in OnCreate. Routing it through OnBackPressed makes the
            // tabs save exactly as they do on a hardware back.
            case global::Android.Resource.Id.Home:    // Up button was tapped, so go back
                OnBackPressed();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
        /// <summary>
        /// Pager over a fixed list of two fragments, sort then view. Tab positions are the list
        /// indexes, matching the two constants.
        /// </summary>
        public class ProjectSortPagerAdapter : FragmentPagerAdapter
        {
            private const int SortTabPosition = 0;
            private const int ViewTabPosition = 1;

            private readonly List<Fragment> _fragments;
            private readonly SelectedListTypeIndex _listType;

            public ProjectSortPagerAdapter(FragmentManager fm, SelectedListTypeIndex listType)
                : base(fm)
            {
                _listType = listType;

                // A single Bundle instance is shared as Arguments by both fragments, and each
                // reads the list type from it in OnCreatePreferences.
                var bundle = new Bundle();
                bundle.PutInt(ProjectSortActivity.ListTypeKey, ((int)_listType));
                // The order here fixes the positions: index 0 is the sort tab and index 1 is the
                // view tab.
                _fragments = new List<Fragment>
                {
                    new ProjectSortFragment {Arguments = bundle},
                    new ProjectViewFragment {Arguments = bundle}
                };

            }

            /// <summary>
            /// Returns the instance the pager is showing (or the one made in the constructor before
            /// the pager has placed it), letting the activity reach each tab for back handling.
            /// </summary>
            public Fragment GetFragment(int position)
            {
                return _fragments[position];
            }

            public override int Count => _fragments.Count;

            /// <summary>
            /// FragmentPagerAdapter calls this only when the manager has no fragment for the
            /// position yet. In that case the pre-made instance is handed over.
            /// </summary>
            public override Fragment GetItem(int position)
            {
                return _fragments[position];
            }

            public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
            {
                // After recreation the base can return a fragment the FragmentManager restored
                // rather than the one from the constructor. Storing it means GetFragment returns
                // the fragment actually on screen.
                var item = base.InstantiateItem(container, position);
                var fragment = item as Fragment;
                if (fragment != null)
                    _fragments[position] = fragment;
                return item;
            }

            public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
            {
                // Any position other than 0 gets the view title.
                switch (position)
                {
                    case SortTabPosition:
                        return new Java.Lang.String(RS.SORT);

                    case ViewTabPosition:
                    default:
                        return new Java.Lang.String(RS.VIEW);
                }
            }
        }
    }
}
