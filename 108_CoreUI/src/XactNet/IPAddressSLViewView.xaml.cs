using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Core.Data;
using Core.Sys;
using Core.MP.XactNet.Model;
using Core.MP.XactNet.Presenter;

namespace Core.UI.XactNet
{
	public class IPAddressSLViewWindowWrapper : WindowBase<IPAddressSLPresenter, IPAddressSLModel>
	{
	}

	[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
	public partial class IPAddressSLView : IPAddressSLViewWindowWrapper
	{
		public IPAddressSLView()
			: base()
		{
			InitializeComponent();
		}

		protected override void OnInitialize([NotNull] IPAddressSLPresenter presenter)
		{
			_smartListView.Initialize(presenter.SLPresenter);
			_presenter.ShowIPAddressDialog += new IPAddressSLPresenter.ShowIPAddressDialogDelegate(_presenter_ShowIPAddressDialog);
		}

		// Handles a dialog request from presenter
		void _presenter_ShowIPAddressDialog(List<string> ExistingIPs, bool edit)
		{
			var model = new IPAddressModel(ExistingIPs);
			SmartListRow selected = null;
			if (edit)
			{
				selected = _presenter.GetSelectedRows[0];
				if (selected != null)
				{					
					var row = selected as IPAddressSLRow;
					model.Address = row.Address;
					model.Port = row.Port;
				}
			}
			var presenter = new IPAddressPresenter(model);
			var addr = new IPAddressView();
			addr.SetOwner<IPAddressSLPresenter, IPAddressSLModel>(this);
			addr.Initialize(presenter);
			addr.ShowDialog();
			if (presenter.DialogResult == true)
			{
				if (edit)
				{
					_presenter.ListData.Remove(selected);
				}
				var newrow = new IPAddressSLRow(presenter.Address, presenter.Port);
				_presenter.ListData.Add(newrow);
			}
			presenter.CleanUpMemory();
		}
	}
}
