/*
 * Builds the add/edit company window from two child views, a name view stacked above a details
 * view, each initialized with its own presenter from the window's presenter. While the presenter
 * reports busy, the window is disabled and a busy indicator shows. The name input gets focus.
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
	public class AddEditCompanyViewWrapper : WindowBase<AddEditPresenter, Ixrerio.MP.Contact.Model.AddEditModel>
	{
	}

	public partial class AddEditCompany
	{
		public AddEditCompany()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Busy and enabled are always opposite: false shows the indicator and disables the window
		/// so no input arrives mid-operation; the default true undoes both.
		/// </summary>
		private void EnableControl(bool enabled = true)
		{
			_busyIndicator.IsBusy = !enabled;
			IsEnabled = enabled;
		}

		protected override void OnInitialize(AddEditPresenter presenter)
		{
			presenter.EventSetBusy += delegate
			{
				EnableControl(false);
			};

			presenter.EventSetNotBusy += delegate
			{
				EnableControl();
			};

			//Name
			var companyName = new CompanyNameView();
			companyName.Initialize(_presenter.CompanyNamePres);

			//Details
			var companyDetails = new CompanyDetailsView();
			companyDetails.Initialize(_presenter.CompanyDetailsPres);

			// Adding order is the on-screen order: name first, details below.
			_companyStackPanel.Children.Add(companyName);
			_companyStackPanel.Children.Add(companyDetails);
			companyName._inputName.Focus();
			// IsDefault makes Enter in the window trigger the OK button.
			_okButton.IsDefault = true;
		}
	}
}
