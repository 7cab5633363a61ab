/*
 * Shows the current project's contacts in a RecyclerView and passes edits to the hosting activity.
 * Create stores the contact type in the fragment arguments, OnCreate reads it back, and LoadData
 * tags every row with it. Both the add button and row taps end in the activity's EditContact.
 */
using System.Linq;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Shared.Logging;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Project;
using EldeRex.AndroidShared.Utilities;
using EldeRex.AndroidShared;
using DividerItemDecoration = EldeRex.AndroidShared.Utilities.DividerItemDecoration;
using Ixrerio.Busi;

namespace EldeRex.Contacts
{
	public class ContactManagerFragment : BaseEditProjectFragment, View.IOnClickListener, ContactsAdapter.IOnContactClickListener
	{
		public const string FragmentTag = "ContactManager";
		private const string BundleContactType = "ContactManager.ContactType";
		private const string BundlePreviousFragment = "ContactManager.PrevFragment";

		private AdminContactType _contactType;
		private RecyclerView _recyclerView;

		public override int ContentDescriptionResId => Resource.String.ContactManagerFragDesc;

		public override string Tag => FragmentTag;

		public override string Title => Shared.Res.RS.CONTACTS;

		public static ContactManagerFragment Create(AdminContactType contactType)
		{
			var fragment = new ContactManagerFragment();
			var bundle = new Bundle();
			bundle.PutInt(BundleContactType, (int) contactType);
			fragment.Arguments = bundle;
			return fragment;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// Falls back to -1 when the argument is missing, as when the fragment was not built
			// through Create; that value is cast to the enum unchanged.
			_contactType = (AdminContactType) Arguments.GetInt(BundleContactType, -1);
		}

		public override void OnStart()
		{
			base.OnStart();
			// Paired with LeftPage in OnStop, so each period in which the list is visible is
			// logged as one enter and one leave.
			NavigationLogger.EnteredPage(NavigationPage.ContactList);
		}

		public override void OnStop()
		{
			base.OnStop();
			NavigationLogger.LeftPage(NavigationPage.ContactList);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.ContactManagerFragment, container, false);
			_recyclerView = view.FindViewById<RecyclerView>(Resource.Id.contacts_list);
			_recyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
			_recyclerView.AddItemDecoration(new DividerItemDecoration(Activity));
			var fab = view.FindViewById<FloatingActionButton>(Resource.Id.fab);
			fab.SetOnClickListener(this);
			// Posted so the button adjusts only after the list has been laid out and has its final
			// size.
			_recyclerView.Post(() => fab.DontCoverBottomOfView(_recyclerView));
			return view;
		}

		public override void SaveData()
		{

		}

		protected override void LoadData()
		{
			// Each key/value pair becomes one row, with the key as QuickCode and the value as
			// Contact, and every row carries the type this fragment was created with.
			var adapter = new ContactsAdapter(ModelManager.CurrentProjectModel.ContactsDataSource.GetContacts()
				.Select(contact => new ContactData {ContactType = _contactType, QuickCode = contact.Key, Contact = contact.Value})
				.ToList(), this);

			_recyclerView.SetAdapter(adapter);
		}

		/// <summary>
		/// Passes null where a row click passes that row's data; nothing happens unless the
		/// activity implements ContactEditInterface.
		/// </summary>
		public void OnClick(View v)
		{
			(Activity as ContactEditInterface)?.EditContact(null);
		}

		public void OnContactClicked(ContactData data)
		{
			(Activity as ContactEditInterface)?.EditContact(data);
		}
	}
}
