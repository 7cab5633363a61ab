/*
 * A control that makes SPSelectPresenter its data context and then notifies the presenter through
 * Initialized.
 */
using Ixrerio.MP.Proj.Presenter.DataTransfer;
using Ixrerio.MP.DataTransfer.Model;
using Core.Sys;
using Core.UI;

namespace Ixrerio.UI.DataTransfer
{
	public partial class SPSelectView : ControlBase, IViewControl<SPSelectPresenter, SPSelectModel>
	{
		public SPSelectView()
		{
			InitializeComponent();
		}

		#region IViewControl Members

		public void Initialize(SPSelectPresenter presenter)
		{
			DataContext = presenter;
			presenter.Initialized();
		}

		#endregion
	}
}
