/*
 * Shows tips as swipeable pages in a ViewPager, in one of two modes chosen by the
 * NewInstallOrUpdateKey intent extra. In that mode only tips newer than the last viewed tips
 * version are shown, the toolbar is hidden, and a done button reads Skip until the last page is
 * reached. Leaving that mode restarts the task at the project list and stores the highest tip
 * version. Otherwise every tip is shown under an up button and back behaves normally. Whether the
 * last page was reached survives recreation through the saved instance state.
 */
using Shared.Res;

namespace EldeRex.Tips
{
    using Android.App;
    using Android.Content;
    using Android.Graphics;
    using Android.OS;
    using Android.Support.Design.Widget;
    using Android.Support.V4.View;
    using Android.Support.V7.App;
    using Android.Support.V7.Widget;
    using Android.Views;
    using Android.Widget;
    using AndroidShared;
    using Shared.Logging;
    using Toolbar = Android.Support.V7.Widget.Toolbar;

    [Activity(Label = "TipsActivity")]
    public class TipsActivity : AppCompatActivity, View.IOnClickListener, ViewPager.IOnPageChangeListener
    {
        public const string NewInstallOrUpdateKey = "new_update_or_install";
        public const string ViewedAllTipsKey = "viewed_all_tips";
        bool _newInstallOrUpdate;
        ViewPager _viewPager;
        TabLayout _pageIndicator;
        Button _doneButton;
        TipsFragmentAdapter _adapter;
        bool _viewedAllTips;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.act_tips);

            _newInstallOrUpdate = Intent.GetBooleanExtra(NewInstallOrUpdateKey, false);
            // Restored so that after recreation the button keeps OK and no skip is logged once
            // every tip was seen.
            _viewedAllTips = savedInstanceState?.GetBoolean(ViewedAllTipsKey, false) ?? false;

            InitViews();
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            outState.PutBoolean(ViewedAllTipsKey, _viewedAllTips);
        }

        protected override void OnStart()
        {
            base.OnStart();
            NavigationLogger.EnteredPage(NavigationPage.Tips);
        }

        protected override void OnStop()
        {
            base.OnStop();
            NavigationLogger.LeftPage(NavigationPage.Tips);
        }

        void InitViews()
        {
            _viewPager = FindViewById<ViewPager>(Resource.Id.tips_viewpager);
            _pageIndicator = FindViewById<TabLayout>(Resource.Id.page_indicator);
            _doneButton = FindViewById<Button>(Resource.Id.done_button);
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);

            var tipModel = new TipsModel();
            // Example: with LastViewedTipsVersionCode 2, only the tips of versions 3 and 4 are
            // shown.
            var tipDatas = _newInstallOrUpdate ? tipModel.GetTipsFromLastViewed(Preferences.Instance.LastViewedTipsVersionCode) :
                                                 tipModel.GetAllTips();

            _adapter = new TipsFragmentAdapter(SupportFragmentManager, _newInstallOrUpdate, tipDatas);
            _viewPager.Adapter = _adapter;
            _viewPager.AddOnPageChangeListener(this);

            // The dot indicator appears only when there is more than one page to swipe between.
            if (tipDatas.Count > 1)
            {
                _pageIndicator.SetupWithViewPager(_viewPager, true);
            }
            else
            {
                _pageIndicator.Visibility = ViewStates.Gone;
            }

            if (_newInstallOrUpdate)
            {
                toolbar.Visibility = ViewStates.Gone;
                // OK when all tips were already seen or there is at most one tip, since then there
                // is nothing left to skip.
                _doneButton.Text = _viewedAllTips || tipDatas.Count < 2 ? RS.OK : RS.SKIP;
                _doneButton.SetOnClickListener(this);
            }
            else
            {
                toolbar.SetBackgroundColor(Color.Transparent);

                SetSupportActionBar(toolbar);

                toolbar.SetTitleTextAppearance(this, Resource.Style.TranslucentTextAppearanceBody);

                SupportActionBar.Title = string.Empty;
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetHomeButtonEnabled(true);

                _doneButton.Visibility = ViewStates.Gone;
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                OnBackPressed();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public override void OnBackPressed()
        {
            if (_newInstallOrUpdate)
            {
                if (!_viewedAllTips)
                {
                    TipsLogger.TipsSkipped();
                }

                var intent = new Intent(this, typeof(ProjectLists.ProjectListActivity));
                // NewTask plus ClearTask makes the project list the only activity in a fresh task,
                // so back from it does not return here.
                intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
                StartActivity(intent);
                // Stored on both Skip and OK, so these tips count as seen and a later run in this
                // mode only shows newer versions.
                Preferences.Instance.LastViewedTipsVersionCode = TipsModel.HighestTipVersion;
            }
            else
            {
                base.OnBackPressed();
            }
        }

        public void OnClick(View v)
        {
            if (v.Id == Resource.Id.done_button)
            {
                OnBackPressed();
            }
        }

        public void OnPageScrollStateChanged(int state)
        {
        }

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
        }

        public void OnPageSelected(int position)
        {
            // Reaching the last page counts as having viewed all tips; the flag is never reset, so
            // swiping back keeps the OK label.
            if (position == _adapter.Count - 1)
            {
                _viewedAllTips = true;
                _doneButton.Text = RS.OK;
            }
        }
    }
}
