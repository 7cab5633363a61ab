/*
 * Edits one mortgagee or loss-payee entry through a name field, a loan number field and a Save
 * menu item. Subclasses pick the model through GetContactModel. The fields start from saved state
 * or from arguments, and saving either replaces the entry at the argument index or adds a new one,
 * then closes the activity.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using Shared.Project.Personnel;
using Shared.Res;
using EldeRex.AndroidShared.Controls;

namespace EldeRex.Contacts
{
	public abstract class FemaContactFragment : Fragment
	{
		/// <summary>
		/// The same keys are used for the incoming arguments and for saved instance state, so
		/// OnCreateView can read either source.
		/// </summary>
		public static string NameKey = "OriginalName";
		public static string LoanNumberKey = "OriginalLoanNumber";
		public static string IndexKey = "Index";

		private XactEditText _name;
		private XactEditText _loanNumber;
		private IFemaContactsModel _contactsModel;

		protected abstract IFemaContactsModel GetContactModel();

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// Needed so OnCreateOptionsMenu is called and the Save item appears.
			HasOptionsMenu = true;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			_contactsModel = GetContactModel();

			var view = inflater.Inflate(Resource.Layout.FemaContactFragment, container, false);

			_name = view.FindViewById<XactEditText>(Resource.Id.name);
			_name.Title = RS.NAME;
			// Saved state takes priority, so text typed before a rotation survives; with neither
			// source, the field is set to null.
			_name.Text = savedInstanceState != null ? savedInstanceState.GetString(NameKey) : Arguments?.GetString(NameKey);

			_loanNumber = view.FindViewById<XactEditText>(Resource.Id.loan_number);
			_loanNumber.Title = RS.LOAN_NUMBER;
			_loanNumber.Text = savedInstanceState != null
				? savedInstanceState.GetString(LoanNumberKey)
				: Arguments?.GetString(LoanNumberKey);

			return view;
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			base.OnCreateOptionsMenu(menu, inflater);
			inflater.Inflate(Resource.Menu.menu_confirm, menu);
			menu.FindItem(Resource.Id.confirm).SetTitle(RS.SAVE);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Android.Resource.Id.Home:
					Activity.Finish();
					return true;
				case Resource.Id.confirm:
					SaveContact();
					return true;
			}

			return base.OnOptionsItemSelected(item);
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			outState.PutString(NameKey, _name.Text);
			outState.PutString(LoanNumberKey, _loanNumber.Text);
		}

		private void SaveContact()
		{
			// -1 marks a new contact; it is also used when the fragment has no arguments at all.
			var index = Arguments?.GetInt(IndexKey, -1) ?? -1;

			var name = _name.Text.Trim();
			// A blank or whitespace-only name keeps the screen open with an error and saves
			// nothing.
			if (string.IsNullOrEmpty(name))
			{
				_name.ShowError(RS.ENTER_NAME);
				return;
			}

			if (index != -1)
			{
				_contactsModel.SaveContact(index, name, _loanNumber.Text);
				Activity.Finish();
			}
			else
			{
				_contactsModel.SaveNewContact(name, _loanNumber.Text);
				Activity.Finish();
			}
		}
	}
}
