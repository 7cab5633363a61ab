/*
 * Exposes the admin info tab of a purchase order screen as read-only properties over its model:
 * contractor, claim number, client name and client address. The only editable value is the
 * selected client address type. Setting it stores the value and raises its own change. It then has
 * the model update its address data and raises an argument-free change so the view reads the
 * address fields again.
 */
namespace Ixrerio.MP.Print.Presenter
{
	using System.Collections.ObjectModel;
	using Ixrerio.MP.Print.Model;
	using Core.Sys.Windows;
	using Jalterel.Core.Project.Report;

	public class SFPurchaseOrderAdminInfoPresenter : Presenter<SFPurchaseOrderAdminInfoModel>, ISFPurchaseOrderTabPresenter
	{
		public SFPurchaseOrderTab Tab { get { return SFPurchaseOrderTab.AdminInfo; } }

		public string HeaderContent { get { return "Admin Info"; } }

		public string ContractorName { get { return _model.ContractorName; } }
		public string ContractorInformation { get { return _model.ContractorInformation; } }

		public string ClaimNumber { get { return _model.ClaimNumber; } }

		public string ClientName { get { return _model.ClientName; } }

		public ObservableCollection<string> ClientAddressTypes { get { return _model.ClientAddressTypes; } }
		public string SelectedClientAddressType
		{
			get { return _model.SelectedClientAddressType; }
			// Order matters here: the model must update the address before the argument-free
			// OnChange, or the view would read the old address, city, state and zip.
			set { _model.SelectedClientAddressType = value; OnChange(() => SelectedClientAddressType); SelectedClientAddressTypeChanged(); }
		}

		public string ClientAddress { get { return _model.ClientAddress; } }
		public string ClientCity { get { return _model.ClientCity; } }
		public string ClientState { get { return _model.ClientState; } }
		public string ClientZip { get { return _model.ClientZip; } }

		public SFPurchaseOrderAdminInfoPresenter(
			SFPurchaseOrderAdminInfoModel model)
			: base(model)
		{
		}

		public override void Initialized()
		{
		}

		private void SelectedClientAddressTypeChanged()
		{
			_model.SelectedClientAddressTypeChanged();
			OnChange();
		}
		
	}
}
