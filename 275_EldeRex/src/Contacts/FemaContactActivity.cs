/*
 * Hosts one contact screen chosen by extras on its launching intent. The static Populate methods
 * write a starting fragment tag and a title, and OnCreate reads them to set the toolbar title and
 * add the matching mortgagee or loss-payee editor or list. The edit variants also copy the
 * contact's position, name and loan number, which GetArgumentsForEdit moves from the intent into
 * the editor fragment's arguments.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Shared.Project.Personnel;
using Shared.Res;

namespace EldeRex.Contacts
{
	[Activity(Label = "FemaContactActivity")]
	public class FemaContactActivity : Android.Support.V7.App.AppCompatActivity
	{
		private const string StartingFragmentTagKey = "StartFragmentTag";
		private const string TitleKey = "Title";

		/// <summary>
		/// The empty variants write no index, so the editor later sees -1 and saves a new contact
		/// instead of replacing one.
		/// </summary>
		public static void PopulateIntentForEmptyMortgagee(Intent intent)
		{
			intent.PutExtra(StartingFragmentTagKey, MortgageeContactFragment.FragmentTag);
			intent.PutExtra(TitleKey, RS.MORTGAGEE);
		}

		public static void PopulateIntentForEmptyLossPayee(Intent intent)
		{
			intent.PutExtra(StartingFragmentTagKey, LossPayeeContactFragment.FragmentTag);
			intent.PutExtra(TitleKey, RS.LOSS_PAYEE);
		}

		public static void PopulateIntentForLossPayees(Intent intent)
		{
			intent.PutExtra(StartingFragmentTagKey, LossPayeeContactListFragment.FragmentTag);
			intent.PutExtra(TitleKey, RS.LOSS_PAYEES);
		}

		public static void PopulateIntentForMortgagees(Intent intent)
		{
			intent.PutExtra(StartingFragmentTagKey, MortgageeContactListFragment.FragmentTag);
			intent.PutExtra(TitleKey, RS.MORTGAGEES);
		}

		/// <summary>
		/// The index is the contact's position in the model's list; the editor passes it back to
		/// SaveContact to overwrite that entry.
		/// </summary>
		public static void PopulateIntentForEditMortgagee(Intent intent, int index, IFemaContact contact)
		{
			intent.PutExtra(StartingFragmentTagKey, MortgageeContactFragment.FragmentTag);
			intent.PutExtra(TitleKey, RS.MORTGAGEE);

			intent.PutExtra(FemaContactFragment.IndexKey, index);
			intent.PutExtra(FemaContactFragment.NameKey, contact.Name);
			intent.PutExtra(FemaContactFragment.LoanNumberKey, contact.LoanNumber);
		}

		public static void PopulateIntentForEditLossPayee(Intent intent, int index, IFemaContact contact)
		{
			intent.PutExtra(StartingFragmentTagKey, LossPayeeContactFragment.FragmentTag);
			intent.PutExtra(TitleKey, RS.LOSS_PAYEE);

			intent.PutExtra(FemaContactFragment.IndexKey, index);
			intent.PutExtra(FemaContactFragment.NameKey, contact.Name);
			intent.PutExtra(FemaContactFragment.LoanNumberKey, contact.LoanNumber);
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SetContentView(Resource.Layout.FemaContactActivity);
			var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
			toolbar.SetTitleTextAppearance(this, Resource.Style.EldeRex_TextAppearance_Title);
			SetSupportActionBar(toolbar);

			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			SupportActionBar.SetHomeButtonEnabled(true);

			SupportActionBar.Title = Intent.GetStringExtra(TitleKey);
			var startingFragment = Intent.GetStringExtra(StartingFragmentTagKey);

			// When the activity is recreated, the fragment manager already holds the fragment
			// under this tag, so this check keeps a second copy from being added. A tag that
			// matches none of the four branches leaves the container empty.
			if (SupportFragmentManager.FindFragmentByTag(startingFragment) == null)
			{
				if (startingFragment == MortgageeContactFragment.FragmentTag)
				{
					var fragment = new MortgageeContactFragment();
					fragment.Arguments = GetArgumentsForEdit();

					SupportFragmentManager.BeginTransaction()
						.Replace(Resource.Id.container, fragment, startingFragment)
						.Commit();

					// Editors show a close icon in place of the back arrow; selecting it finishes
					// the activity through the Home item.
					SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.Icon_Close);
				}

				if (startingFragment == LossPayeeContactFragment.FragmentTag)
				{
					var fragment = new LossPayeeContactFragment();
					fragment.Arguments = GetArgumentsForEdit();

					SupportFragmentManager.BeginTransaction()
						.Replace(Resource.Id.container, fragment, startingFragment)
						.Commit();

					SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.Icon_Close);
				}

				// List fragments get their arguments from Create, which sets the entry limit,
				// instead of from the edit extras.
				if (startingFragment == MortgageeContactListFragment.FragmentTag)
				{
					var fragment = MortgageeContactListFragment.Create();
					SupportFragmentManager.BeginTransaction()
						.Replace(Resource.Id.container, fragment, startingFragment)
						.Commit();
				}

				if (startingFragment == LossPayeeContactListFragment.FragmentTag)
				{
					var fragment = LossPayeeContactListFragment.Create();
					SupportFragmentManager.BeginTransaction()
						.Replace(Resource.Id.container, fragment, startingFragment)
						.Commit();
				}
			}
		}

		private Bundle GetArgumentsForEdit()
		{
			var bundle = new Bundle();
			// -1 is the value FemaContactFragment treats as a new contact, so an intent without an
			// index produces an add rather than an edit.
			bundle.PutInt(FemaContactFragment.IndexKey, Intent.GetIntExtra(FemaContactFragment.IndexKey, -1));
			bundle.PutString(FemaContactFragment.NameKey, Intent.GetStringExtra(FemaContactFragment.NameKey));
			bundle.PutString(FemaContactFragment.LoanNumberKey, Intent.GetStringExtra(FemaContactFragment.LoanNumberKey));
			return bundle;
		}
	}
}
