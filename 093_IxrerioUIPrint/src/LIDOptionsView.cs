/*
 * A view whose Initialize binds the presenter as its data context and then calls Initialized on
 * it, skipping that call when the presenter is null.
 */
using System.Windows;
using System.Windows.Controls;
using Ixrerio.MP.Print.Model;
using Ixrerio.MP.Print.Presenter;
using Core.Sys.Windows;

namespace Ixrerio.UI.Print
{
	/// <summary>
	/// Interaction logic for LIDOptionsView.xaml
	/// </summary>
	public partial class LIDOptionsView : IViewControl<LIDOptionsPresenter, LIDOptionsModel>
	{
		public LIDOptionsView()
		{
			InitializeComponent();
		}

		public void Initialize(LIDOptionsPresenter presenter)
		{
			DataContext = presenter;
			presenter?.Initialized();
		}
	}
}
