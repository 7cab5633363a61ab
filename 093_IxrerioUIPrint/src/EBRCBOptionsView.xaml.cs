/*
 * Sets the presenter as the data context for bindings, then calls Initialized only if a presenter
 * was given, after DataContext is already set.
 */
using System.Windows;
using System.Windows.Controls;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Core.UI;
using Ixrerio.MP.Print.Model;
using Ixrerio.MP.Print.Presenter;

namespace Ixrerio.UI.Print
{
	public partial class EBRCBOptionsView : UserControl, IViewControl<EBRCBOptionsPresenter, EBRCBOptionsModel>
	{
		public EBRCBOptionsView()
		{
			InitializeComponent();
		}

		public void Initialize(EBRCBOptionsPresenter presenter)
		{
			this.DataContext = presenter;

			if (presenter != null)
				presenter.Initialized();
		}
	}
}
