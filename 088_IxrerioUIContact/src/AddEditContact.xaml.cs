/*
 * Builds the add/edit contact window from a name view stacked above a details view, each bound to
 * a child presenter taken from the window presenter. While the presenter reports busy, the window
 * is disabled and shows a busy indicator.
 */
using System.Windows;

using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.Data.Contact;
using Ixrerio.MP.Contact.Presenter;

namespace Ixrerio.UI.Contact
{
	public class AddEditContactViewWrapper : WindowBase<AddEditPresenter, Ixrerio.MP.Contact.Model.AddEditModel>
	{
	}

	public partial class AddEditContact
	{
		public AddEditContact()
		{
			InitializeComponent();
		}

		private void EnableControl(bool enabled = true)
		{
			_busyIndicator.IsBusy = !enabled;
			IsEnabled = enabled;
		}

		protected override void OnInitialize(AddEditPresenter presenter)
		{
			// Stored first because the event hookups and child views below all read _presenter.
			_presenter = presenter;

			// The handlers stay attached for the presenter's lifetime; nothing here removes them.
			_presenter.EventSetBusy += delegate
			{
				EnableControl(false);
			};

			_presenter.EventSetNotBusy += delegate
			{
				EnableControl();
			};

			//Name
			var contactName = new ContactNameView();
			contactName.Initialize(_presenter.ContactNamePres);

			//Details
			var contactDetails = new ContactDetailsView();
			contactDetails.Initialize(_presenter.ContactDetailsPres);

			// Adding order is the display order, name above details.
			_contactStackPanel.Children.Add(contactName);
			_contactStackPanel.Children.Add(contactDetails);
		}
	}
}
