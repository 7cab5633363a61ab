/*
 * Hosts an address editor fragment under a toolbar and hands its outcome back to the calling
 * activity. OnCreate sets up the toolbar, then attaches the fragment with the incoming bundle as
 * its arguments. It keeps the fragment as an ISaveCancelHandler, if it is one. The Done item asks
 * that handler to fill a result bundle before finishing with Ok, while Back and Home take the
 * cancel path. Permission results are passed on as a local broadcast.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using System;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Permissions;

namespace EldeRex.Contacts
{
    [Activity(Label = "AddressEditorActivity")]
    public class AddressEditorActivity : AppCompatActivity, IPermissionHost
    {
        #region Private Data Members

        const string ActivityPackage = "com.fendanex.jalterel.AddressEditorActivity";
        /// <summary>
        /// The same key reads the caller's argument bundle from the launching Intent and stores the
        /// result bundle in the returned Intent.
        /// </summary>
        public const string BundleKey = ActivityPackage + ".Bundle";
        public const int RequestCode = 111;
        public const int ProjectHeadlessFragmentIdentifier = 1;
        /// <summary>
        /// Set in AddAddressEditorFragment; stays null if the fragment does not implement
        /// ISaveCancelHandler, in which case saving returns an empty bundle.
        /// </summary>
        ISaveCancelHandler _savedCancelHandler = null;
        #endregion

        #region Activity Overrides
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_photo_info);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);

            toolbar.SetTitleTextAppearance(this, Resource.Style.TextAppearance_Xact_Headline_Inverse);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
            SupportActionBar.Title = Shared.Res.RS.ADDRESS;
            AddAddressEditorFragment();
        }

        /// <summary>
        /// Base is not called, so the activity closes only through ValidateAndSendResult's Finish.
        /// </summary>
        public override void OnBackPressed()
        {
            ValidateAndSendResult(false);
        }
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_done, menu);
            menu.FindItem(Resource.Id.action_done).SetTitle(Shared.Res.RS.SAVE);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // The toolbar up arrow goes down the same cancel path as the hardware Back button.
                case Android.Resource.Id.Home:
                    OnBackPressed();
                    return true;
                case Resource.Id.action_done:
                    ValidateAndSendResult(true);
                    return true;
            }
            
            return base.OnOptionsItemSelected(item);
        }
        private void ValidateAndSendResult(bool saving)
        {
            if (saving)
            {
                var results = new Bundle();
                // A true return from the handler leaves the activity open with no result set;
                // false, or no handler, continues to Ok and Finish.
                if(_savedCancelHandler?.OnSaved(results) ?? false)
                {
                    return;
                }
                var data = new Intent();
                data.PutExtra(BundleKey, results);
                SetResult(Result.Ok, data);
            }
            else
            {
                // The handler is told before the Canceled result is set and the activity finishes.
                _savedCancelHandler?.OnCancelled();
                SetResult(Result.Canceled);
            }
            
            Finish();
        }

        /// <summary>
        /// Wraps the permission callback in an Intent and sends it through LocalBroadcastManager,
        /// so in-process receivers can react without a reference to this activity.
        /// </summary>
        void BroadcastResults(int requestCode, string[] permissions, Permission[] grantResults)
        {
            XactPermissionResults results = new XactPermissionResults(requestCode, permissions, grantResults);
            LocalBroadcastManager.GetInstance(this).SendBroadcast(results.ToIntent());
        }

        void AddAddressEditorFragment()
        {
            // After recreation the fragment manager has already restored the tagged fragment, so a
            // second copy is not added and its Arguments are not replaced.
            Android.Support.V4.App.Fragment fragment = SupportFragmentManager.FindFragmentByTag("AddressEditorFragment");
            if (fragment == null)
            {
                fragment = new AddressEditorFragment();
                fragment.Arguments = Intent.GetBundleExtra(BundleKey);
                SupportFragmentManager.BeginTransaction().Replace(Resource.Id.frm_location_selection_container, fragment, "AddressEditorFragment").Commit();
            }
            // Runs on both paths so a restored fragment is picked up again as the handler.
            _savedCancelHandler = fragment as ISaveCancelHandler;
        }
        #endregion

        #region IPermissionHost Implementation
        public AppCompatActivity GetHostActivity()
        {
            return this;
        }
        public void PermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            BroadcastResults(requestCode, permissions, grantResults);
        }
        #endregion
    }
}
