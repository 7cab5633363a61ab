/*
 * Shows one fragment full screen under a toolbar, like a dialog, and returns its outcome to the
 * caller as an activity result. The fragment is picked by a tag string, read from saved state
 * first and from the launching intent second. The same tag names the fragment in the fragment
 * manager. If the fragment implements ISaveCancelHandler, the Save menu item and Back or Up go to
 * it first. A false answer lets the activity finish, with Ok and the bundle the fragment filled,
 * or with Canceled.
 */
using System;
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using System.Runtime;
using Android.Content;
using Shared.Res;
using EldeRex.AndroidShared.Interfaces;
using EldeRex;
using EldeRex.ClaimInfo.Coverages;
using EldeRex.ProjectLists.CreateProject;

namespace EldeRex.AndroidShared.Activities
{
    [Activity(Label = "Activity")]
    public class FullscreenDialogActivity : AppCompatActivity, ISetActionBarTitle
    {
        public const string FragmentTagKey = "FullscreenDialogActivity.FragmentTag";
        /// <summary>
        /// Layout passed to SetContentView. Subclasses can swap it, but the new layout still needs
        /// the toolbar and fullscreenDialogFragmentContainer ids that OnCreate looks up.
        /// </summary>
        protected virtual int ContentView => Resource.Layout.ActivityFullscreenDialog;

        private string _fragmentTag;
        private ISaveCancelHandler _saveCancelHandler;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Saved state wins, so the tag survives recreation. With neither source present no
            // fragment can be chosen, and the activity throws.
            _fragmentTag = savedInstanceState?.GetString(FragmentTagKey) ?? Intent?.GetStringExtra(FragmentTagKey);
            if (_fragmentTag == null)
                throw new ArgumentException(_fragmentTag);

            SetContentView(this.ContentView);
            
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            toolbar.SetTitleTextAppearance(this, Resource.Style.XactActionBarTitleAppearance);
            SetSupportActionBar(toolbar);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);

            // After recreation the fragment manager has already restored the fragment under this
            // tag, so a new one is built and added only on first creation. Replacing it again
            // would discard the restored instance and its state.
            var fragment = SupportFragmentManager.FindFragmentByTag(_fragmentTag);
            if (fragment == null)
            {
                fragment = CreateFragmentFromTag(_fragmentTag);

                var fragmentTransaction = SupportFragmentManager.BeginTransaction();
                fragmentTransaction.Replace(Resource.Id.fullscreenDialogFragmentContainer, fragment, _fragmentTag);
                fragmentTransaction.Commit();
            }

            _saveCancelHandler = fragment as ISaveCancelHandler;
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            outState.PutString(FragmentTagKey, _fragmentTag);
        }

        private Android.Support.V4.App.Fragment CreateFragmentFromTag(string tag)
        {
            switch (tag)
            {
                case "EldeRex.CoverageLoss.DeductibleCalculatorFragment":
                    return new DeductibleCalculatorFragment();
                case "EldeRex.ProjectLists.CreateProjectFragment":
                    return new CreateProjectFragment();
            }

            throw new ArgumentException(tag);
        }

        public override void OnBackPressed()
        {
            // False from the handler means the activity should close as cancelled. A missing
            // handler yields null, which does not equal false, so nothing happens.
            if (_saveCancelHandler?.OnCancelled() == false)
            {
                SetResult(Result.Canceled);
                Finish();
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.FullscreenDialogMenu, menu);

            menu.FindItem(Resource.Id.saveMenuItem).SetTitle(RS.SAVE);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Up is handled exactly like Back, so it goes through the same cancel check.
                case Android.Resource.Id.Home:
                    OnBackPressed();
                    return true;
                case Resource.Id.saveMenuItem:
                    var bundle = new Bundle();
                    // The fragment writes its output into the bundle. False means close now, and
                    // the bundle becomes the extras of the result intent.
                    if (_saveCancelHandler?.OnSaved(bundle) == false)
                    {
                        var resultIntent = new Intent();
                        resultIntent.PutExtras(bundle);

                        SetResult(Result.Ok, resultIntent);
                        Finish();
                    }
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public void SetActionBarTitle(string title)
        {
            SupportActionBar.Title = title;
        }
    }
}
