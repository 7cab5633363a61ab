/*
 * Adapts a fixed list of ContactData to RecyclerView rows that show each contact's name and report
 * taps. The adapter passes its listener to every view holder it creates. Binding sets the holder's
 * ContactData, and a tap on the row hands that same object back through IOnContactClickListener.
 */
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Shared;

namespace EldeRex.Contacts
{
	public class ContactsAdapter : RecyclerView.Adapter
	{
		private List<ContactData> _contacts;
		private IOnContactClickListener _contactClickListener;

		public ContactsAdapter(List<ContactData> contacts, IOnContactClickListener contactClickListener)
		{
			_contacts = contacts;
			_contactClickListener = contactClickListener;
		}

		public override int ItemCount => _contacts.Count;

		/// <summary>
		/// Assumes every holder came from OnCreateViewHolder, so the cast to ContactViewHolder
		/// succeeds.
		/// </summary>
		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			(holder as ContactViewHolder).ContactData = _contacts[position];
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			return new ContactViewHolder(LayoutInflater.FromContext(parent.Context)
				.Inflate(Resource.Layout.ContactsManagerRow, parent, false), _contactClickListener);
		}

		public class ContactViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
		{
		    private TextView _contactName;
			private IOnContactClickListener _contactClickListener;
			private ContactData _contact;

            public ContactViewHolder(View v, IOnContactClickListener contactClick)
                : base(v)
			{
				_contactName = v.FindViewById<TextView>(Resource.Id.contactName);
				v.SetOnClickListener(this);
				_contactClickListener = contactClick;
			}

		    public ContactData ContactData
			{
				get => _contact;
			    // Setting the data also refreshes the name text, so a recycled holder shows the
			    // newly bound contact.
			    set
				{
					_contact = value;
					_contactName.Text = _contact.Contact.Name;
				}
			}

			public void OnClick(View v)
			{
				// Reports whichever contact was bound last; nothing is sent when no listener was
				// given.
				_contactClickListener?.OnContactClicked(_contact);
			}
		}

		public interface IOnContactClickListener
		{
			void OnContactClicked(ContactData contact);
		}
	}
}
