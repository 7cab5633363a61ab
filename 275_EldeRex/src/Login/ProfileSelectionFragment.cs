/*
 * Lets the user pick one or more profiles from the valid profile codes and hands the chosen items
 * to the hosting login wizard. OnCreateView rebuilds the list from a ProfileHelper, sorts it and
 * marks any codes restored from saved state as selected. OnSaveInstanceState writes the selected
 * codes back under the same key, so a recreated fragment keeps the choice. The confirm button is
 * enabled from the restored selection at creation, and after that from the adapter on each profile
 * click. Confirm passes the selected items to the listener captured in OnAttach, or shows a toast
 * when none are selected.
 */
using System;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using Java.Lang;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Startup;
using Shared.Data;
using Shared.Res;
using Shared.Util;
using Ixrerio.Data;
using Android.Runtime;

namespace EldeRex.Login
{
    public class ProfileSelectionFragment : Android.Support.V4.App.Fragment, XactBottomButtonBar.VelroFenBottomButtonBarListener, IProfileClickedListener
    {
        /// <summary>
        /// Bundle key shared by OnSaveInstanceState and OnCreateView; both sides must use the same
        /// key or restored selections are lost.
        /// </summary>
        private const string SelectedProfilesKey = "SelectProfileCodes";
        private ListView _profileList;
        private ProfileSelectItemAdapter _adapter;
        private ILoginWizardChildListener _loginWizardChildListener;
        private XactBottomButtonBar _bottomBar;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.ProfileSelect, container, false);

            // Null on a fresh start, so nothing is preselected and confirm starts disabled.
            var selectedProfileCodes = savedInstanceState?.GetStringArray(SelectedProfilesKey);

            _profileList = view.FindViewById<ListView>(Resource.Id.profileList);
            _profileList.Adapter = _adapter = new ProfileSelectItemAdapter(Activity)
            {
                ProfileClickedListner = this
            };

            _bottomBar = view.FindViewById<XactBottomButtonBar>(Resource.Id.bottomBar);
            _bottomBar.ConfirmText = RS.SYNC_SELECTED;
            // An empty restored array also leaves confirm disabled.
            _bottomBar.ConfirmEnabled = selectedProfileCodes != null && selectedProfileCodes.Any();
            _bottomBar.SetListener(this);

            var pageHeader = view.FindViewById<XactPageHeader>(Resource.Id.pageHeader);
            pageHeader.ContentDescription = Resources.GetString(Resource.String.profile_selection_title);
            pageHeader.Title = RS.PROFILE_SYNC_TITLE;
            pageHeader.Instruction = RS.PROFILE_SYNC_DESCRIPTION;
            UpdateProfileListAdapter(selectedProfileCodes);
            return view;
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            // Only selected items are saved, and by profile code rather than list position,
            // because restoration matches codes, not indexes.
            var profileCodes = _adapter.Data.ToList().Where(profileSelectItem => profileSelectItem.Selected)
                .Select(profileSelectItem => profileSelectItem.Item.ProfileCode).ToArray();

            outState.PutStringArray(SelectedProfilesKey, profileCodes);
        }

        public override void OnAttach(Android.Content.Context context)
        {
            base.OnAttach(context);
            if (context is ILoginWizardChildListener loginWizardChildListener)
            {
                _loginWizardChildListener = loginWizardChildListener;
            }
        }

        public override void OnDetach()
        {
            base.OnDetach();
            _loginWizardChildListener = null;
        }

        public void OnConfirmButtonClicked()
        {
            var selectedProfiles = _adapter.Data.ToList()
               .Where(profileSelectIem => profileSelectIem.Selected)
               .Select(profileSelectItem => profileSelectItem.Item)
               .ToList();

            // Guards the empty case with a toast instead of calling the wizard with an empty list.
            if (!selectedProfiles.Any())
            {
                UiDisplayUtil.MakeCenteredToast(XactApplication.Instance, RS.ERROR_AT_LEAST_ONE_PROFILE, ToastLength.Long).Show();
                return;
            }

            // Does nothing if the host does not implement ILoginWizardChildListener or the
            // fragment has been detached.
            _loginWizardChildListener?.OnFinishProfileSelection(selectedProfiles);
        }

        public void OnCancelButtonClicked()
        {
            // no-op
        }

        private void UpdateProfileListAdapter(string[] selectedProfileCodes)
        {
            _adapter.Data.Clear();
            var profileHelper = new ProfileHelper(
                Preferences.Instance,
                GlobalXm8StateWrapper.Xm8State);

            // Each valid code becomes an item holding its translated name and the code, ordered by
            // Name; for example, items named Zeta and Alpha are listed as Alpha then Zeta.
            var profileItems = profileHelper.ValidProfileCodes
                .Select(profileCode => new ProfileSelectItem(new ProfileItemSel(
                    profileHelper.GetTranslatedProfileName(profileCode),
                    profileCode)))
                .OrderBy(profile => profile.Name)
                .ToList();

            if (selectedProfileCodes != null)
            {
                // Sets every item to true or false by exact code match against the restored array.
                profileItems.ForEach(profileSelectItem =>
                   profileSelectItem.Selected = selectedProfileCodes.Contains(profileSelectItem.Item.ProfileCode));
            }

            // Assigns a new Java list to the adapter rather than adding to the cleared one.
            _adapter.Data = new JavaList<ProfileSelectItem>(profileItems);
        }

        public void OnProfileClicked()
        {
            // Falls back to disabled if the adapter is null.
            _bottomBar.ConfirmEnabled = _adapter?.IsProfileSelected() ?? false;
        }
    }
}
