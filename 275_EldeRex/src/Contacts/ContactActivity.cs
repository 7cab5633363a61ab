// Written for this project: the contact editor host that XactContactControl starts
// (extras ContactType, ContactData, FragmentTag) and that ContactEditFragment/ContactManagerFragment
// reach through ContactEditInterface.
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Views;
using Ixrerio.Busi;
using Newtonsoft.Json;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Permissions;

namespace EldeRex.Contacts
{
    /// <summary>
    /// Shows the contact manager or the contact editor named by the FragmentTag extra; an edit
    /// opened from the manager returns to it, an edit opened directly closes the activity.
    /// </summary>
    [Activity(Label = "ContactActivity")]
    public class ContactActivity : AppCompatActivity, ContactEditInterface, IPermissionHost
    {
        public const string ContactTypeExtra = "ContactType";
        public const string ContactDataExtra = "ContactData";
        public const string FragmentTagExtra = "FragmentTag";

        AdminContactType _contactType;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_photo_info);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // The type falls back to the enum's zero value when the extra is missing. It is read
            // even on recreation, since edits opened later from the manager fall back to it.
            _contactType = (AdminContactType)Intent.GetIntExtra(ContactTypeExtra, 0);
            // On recreation the fragment manager restores the shown fragment and its back stack,
            // so adding them again would put a second fragment in the container.
            if (savedInstanceState != null)
                return;

            // Any other tag, or none at all, opens the editor directly with no back stack entry.
            if (Intent.GetStringExtra(FragmentTagExtra) == ContactManagerFragment.FragmentTag)
            {
                SupportFragmentManager.BeginTransaction()
                    .Replace(Resource.Id.frm_location_selection_container, ContactManagerFragment.Create(_contactType), ContactManagerFragment.FragmentTag)
                    .Commit();
            }
            else
            {
                var json = Intent.GetStringExtra(ContactDataExtra);
                // A missing ContactData extra leaves data null, which opens the editor in add
                // mode.
                ShowContactEdit(json == null ? null : JsonConvert.DeserializeObject<ContactData>(json), false);
            }
        }

        public void EditContact(ContactData data)
        {
            // Called from the manager. The edit is put on the back stack, so finishing or Back
            // returns to the list.
            ShowContactEdit(data, true);
        }

        public void ContactEditFinished()
        {
            // Ok is set even when only returning to the manager, so the caller sees a change once
            // the activity finally closes.
            SetResult(Result.Ok);
            // A back stack entry exists only when the editor was opened from the manager. Popping
            // returns to that list; otherwise the activity closes.
            if (SupportFragmentManager.BackStackEntryCount > 0)
                SupportFragmentManager.PopBackStack();
            else
                Finish();
        }

        public override void OnBackPressed()
        {
            // The editor may ask to discard changes first.
            var listener = SupportFragmentManager.FindFragmentByTag(ContactEditFragment.FragmentTag) as IBackButtonListener;
            // True means the editor took the press. A missing editor, as on the manager screen, or
            // a false answer falls through to the default Back, which pops the back stack or
            // finishes.
            if (listener?.OnBackButton() == true)
                return;
            base.OnBackPressed();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // Up goes through OnBackPressed, so the editor gets the same chance to stop it.
                OnBackPressed();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>No data opens the editor in add mode for the activity's contact type.</summary>
        void ShowContactEdit(ContactData data, bool fromManager)
        {
            // A null data flags add mode. With data, the contact's own type wins over the
            // activity's.
            var fragment = ContactEditFragment.NewInstance(data?.ContactType ?? _contactType, data?.QuickCode, data?.Contact, data == null);
            var transaction = SupportFragmentManager.BeginTransaction()
                .Replace(Resource.Id.frm_location_selection_container, fragment, ContactEditFragment.FragmentTag);
            if (fromManager)
                transaction.AddToBackStack(null);
            transaction.Commit();
        }

        #region IPermissionHost
        public AppCompatActivity GetHostActivity()
        {
            return this;
        }

        public void PermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            // Permission results are rebroadcast as a local intent for whichever receiver listens
            // for them, instead of being handed to a fragment.
            var results = new XactPermissionResults(requestCode, permissions, grantResults);
            LocalBroadcastManager.GetInstance(this).SendBroadcast(results.ToIntent());
        }
        #endregion
    }
}
