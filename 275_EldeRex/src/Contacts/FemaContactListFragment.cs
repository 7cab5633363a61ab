/*
 * Shows the current project's mortgagee or loss-payee list with a hide-from-report switch and an
 * add button. Subclasses supply the model and fill FemaContactActivity intents. OnResume rebuilds
 * one row per contact, so edits made in that activity appear on return. A row's position among the
 * container's children is used as the contact index, so the rows must stay in the model's order.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using System.Linq;
using Shared.Project.Personnel;
using Shared.Res;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Extensions;

namespace EldeRex.Contacts
{
	public abstract class FemaContactListFragment : Fragment, View.IOnClickListener, VelroFenTextViewWithOptionsListener,
		CompoundButton.IOnCheckedChangeListener
	{
		private const int Edit = 0;
		private const int Delete = 1;
		/// <summary>
		/// Applies only when the ShouldLimitEntriesKey argument is true: with 4 contacts the add
		/// button shows, and with 5 it hides.
		/// </summary>
		private const int MaxContacts = 5;
		protected const string ShouldLimitEntriesKey = "LimitEntries";

		private SwitchCompat _hideFromReport;
		private ViewGroup _contactContainer;
		private IFemaContactsModel _contacts;
		private FloatingActionButton _fab;

		protected abstract IFemaContactsModel GetContactModel();
		protected abstract void PopulateIntentForNewContact(Intent intent);
		protected abstract void PopulateIntentForEditContact(Intent intent, int index);

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			HasOptionsMenu = true;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.FemaContactListFragment, container, false);
			view.FindViewById<XactSectionHeader>(Resource.Id.section_header).Text = RS.VIEW;
			_hideFromReport = view.FindViewById<SwitchCompat>(Resource.Id.hidden_from_report);
			_hideFromReport.Text = RS.HIDE_FROM_REPORT;

			_fab = view.FindViewById<FloatingActionButton>(Resource.Id.fab);
			_fab.SetOnClickListener(this);
			_contactContainer = view.FindViewById<ViewGroup>(Resource.Id.contact_container);
			var fabSpacer = view.FindViewById(Resource.Id.fab_spacer);

			// A lot of stuff in this view is going to be changing. We need to wait until the entire view is layed out
			// before we perform our calculations
			view.Post(() =>
			{
				_fab.DontCoverBottomOfScrollView(fabSpacer);
				_fab.RequestLayout();
			});

			return view;
		}

		public override void OnResume()
		{
			base.OnResume();
			_contacts = GetContactModel();
			// Checked is assigned before the listener is attached, so on the first resume this
			// assignment does not call OnCheckedChanged and write back to the model.
			_hideFromReport.Checked = _contacts.HideFromReport;
			_hideFromReport.SetOnCheckedChangeListener(this);

			// Cleared first because OnResume runs again after returning from the editor; without
			// this, the rows would be duplicated.
			_contactContainer.RemoveAllViews();
			var inflater = LayoutInflater.From(Context);

			var isReadOnly = GetContactModel().IsReadOnly;

			foreach (var contact in _contacts.GetContactList())
			{
				var view = inflater.Inflate(Resource.Layout.XactTextViewWithOptions, null) as XactTextViewWithOptions;
				view.Title = contact.Name;
				view.Text = contact.LoanNumber;
				// Read-only rows are disabled, show no options and get no listener, so they cannot
				// be opened or deleted.
				if (isReadOnly)
				{
					view.Enabled = false;
					view.ShowOptions = false;
				}
				else
				{
					view.GetOptions().Add(Edit, RS.EDIT, Resource.Drawable.Icon_Edit);
					view.GetOptions().Add(Delete, RS.DELETE, Resource.Drawable.Icon_Delete);
					view.SetListener(this);
				}

				_contactContainer.AddView(view);
			}

			UpdateFabVisiblity();
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			if (item.ItemId == Android.Resource.Id.Home)
			{
				Activity.Finish();
				return true;
			}

			return base.OnOptionsItemSelected(item);
		}

		/// <summary>
		/// The add button opens the editor with no index, which the editor treats as a new contact.
		/// </summary>
		public void OnClick(View v)
		{
			var intent = new Intent(Activity, typeof(FemaContactActivity));
			PopulateIntentForNewContact(intent);
			StartActivity(intent);
		}

		public void OnClick(XactTextViewWithOptions entry)
		{
			var intent = new Intent(Activity, typeof(FemaContactActivity));
			// The row's child index is the contact's position, which the subclass looks up in
			// GetContactList.
			PopulateIntentForEditContact(intent, GetPosition(entry));
			StartActivity(intent);
		}

		public void OnOptionClick(XactTextViewWithOptions entry, int id)
		{
			switch (id)
			{
				case 0:
					OnClick(entry);
					break;
				case 1:
					// The model entry is deleted before the row is removed, so the positions of
					// the remaining rows still line up with the list. Rechecking the button lets
					// it reappear once the count drops below the limit.
					_contacts.DeleteContact(GetPosition(entry));
					_contactContainer.RemoveView(entry);
					UpdateFabVisiblity();
					break;
			}
		}

		private int GetPosition(XactTextViewWithOptions control)
		{
			return _contactContainer.IndexOfChild(control);
		}

		public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
		{
			_contacts.HideFromReport = isChecked;
		}

		private void UpdateFabVisiblity()
		{
			// Arguments must be set, as Create does; a missing key reads as false and leaves the
			// button unlimited.
			var shouldLimitData = Arguments.GetBoolean(ShouldLimitEntriesKey);
			if (GetContactModel().IsReadOnly)
			{
				_fab.Visibility = ViewStates.Gone;
			}
			else if (!shouldLimitData)
			{
				_fab.Visibility = ViewStates.Visible;
			}
			else
			{
				// Counts the model's current list, so the count reflects deletions already made.
				var numberOfContacts = _contacts.GetContactList().Count();
				_fab.SetVisibility(numberOfContacts < MaxContacts);
			}
		}
	}

	public class MortgageeContactListFragment : FemaContactListFragment
	{
		public static string FragmentTag = "EldeRex.InsuredInfo.MortgageeListContactFragment";

		public static MortgageeContactListFragment Create()
		{
			var fragment = new MortgageeContactListFragment();
			var bundle = new Bundle();
			// Mortgagees are capped except in JalterelOne; loss payees are always capped.
			bundle.PutBoolean(ShouldLimitEntriesKey, !Shared.Util.Constants.IsJalterelOne());
			fragment.Arguments = bundle;
			return fragment;
		}

		protected override IFemaContactsModel GetContactModel()
		{
			return EldeRex.AndroidShared.ModelManager.CurrentProjectModel.Personnel.Mortgagees;
		}

		protected override void PopulateIntentForNewContact(Intent intent)
		{
			FemaContactActivity.PopulateIntentForEmptyMortgagee(intent);
		}

		protected override void PopulateIntentForEditContact(Intent intent, int index)
		{
			// The contact at this index is copied into the intent, so the editor starts from its
			// current name and loan number.
			FemaContactActivity.PopulateIntentForEditMortgagee(intent, index,
				GetContactModel().GetContactList().ElementAt(index));
		}
	}

	public class LossPayeeContactListFragment : FemaContactListFragment
	{
		public static string FragmentTag = "EldeRex.InsuredInfo.LossPayeeListContactFragment";

		public static LossPayeeContactListFragment Create()
		{
			var fragment = new LossPayeeContactListFragment();
			var bundle = new Bundle();
			bundle.PutBoolean(ShouldLimitEntriesKey, true);
			fragment.Arguments = bundle;
			return fragment;
		}

		protected override IFemaContactsModel GetContactModel()
		{
			return EldeRex.AndroidShared.ModelManager.CurrentProjectModel.Personnel.LossPayees;
		}

		protected override void PopulateIntentForNewContact(Intent intent)
		{
			FemaContactActivity.PopulateIntentForEmptyLossPayee(intent);
		}

		protected override void PopulateIntentForEditContact(Intent intent, int index)
		{
			FemaContactActivity.PopulateIntentForEditLossPayee(intent, index,
				GetContactModel().GetContactList().ElementAt(index));
		}
	}
}
